/*
 * Button for choosing a party. Select runs the optional select callback, stores the species in
 * ResourcesManager, and destroys both the area panel's parent and this button's grandparent.
 * Cancel sets the area action state, runs cancel and destroys the grandparent.
 */
using UnityEngine;

public class PartySelectButton : MonoBehaviour
{
    public Character.Species species;
    public GameObject panelArea;
    public System.Action cancel;
    public System.Action select;

    public void Select()
    {
        if (select != null) select();
        ResourcesManager.instance.SetParty(species);
        Destroy(panelArea.transform.parent.gameObject);
        Destroy(transform.parent.parent.gameObject);
    }

    public void Cancel()
    {
        // Cancelling always returns to the area action state, whatever the state was before.
        GameManager.instance.SetState(GameManager.MAP_ACTION_STATE);
        if (cancel != null) cancel();
        Destroy(transform.parent.parent.gameObject);
    }
}
