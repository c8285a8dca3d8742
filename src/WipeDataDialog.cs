/*
 * WipeData opens the confirm dialog prefab under parent when parent is set. WipeDataConfirm, on
 * that dialog, calls SaveLoad.Wipe and closes the dialog.
 */
using UnityEngine;

public class WipeDataDialog : MonoBehaviour
{
    public Transform parent;
    public void WipeDataConfirm()
    {
        SaveLoad.Wipe();
        Destroy(gameObject);
    }

    public void WipeData()
    {
        if(parent != null)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("WipeDataDialog"));
            go.transform.SetParent(parent, false);
        }
    }
}
