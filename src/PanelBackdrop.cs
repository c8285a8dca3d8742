using UnityEngine;

public class PanelBackdrop : MonoBehaviour
{

    public void ClosePanel()
    {
        // Closing steps the state back one level, 3 to 2 and 2 to 0; other states stay as they
        // are.
        if (GameManager.instance.state == 3)
        {
            GameManager.instance.SetState(2);
        }
        else if (GameManager.instance.state == 2)
        {
            GameManager.instance.SetState(0);
        }
        Destroy(transform.parent.gameObject);
    }

    public void CloseDialog()
    {
        Destroy(transform.parent.gameObject);
    }

}
