using UnityEngine;

public class PanelBackdrop : MonoBehaviour
{

    public void ClosePanel()
    {
        // Closing steps the state back one level, party selection to area action and area action
        // to map; other states stay as they are.
        if (GameManager.instance.state == GameManager.PARTY_SELECTION_STATE)
        {
            GameManager.instance.SetState(GameManager.MAP_ACTION_STATE);
        }
        else if (GameManager.instance.state == GameManager.MAP_ACTION_STATE)
        {
            GameManager.instance.SetState(GameManager.MAP_STATE);
        }
        Destroy(transform.parent.gameObject);
    }

    public void CloseDialog()
    {
        Destroy(transform.parent.gameObject);
    }

}
