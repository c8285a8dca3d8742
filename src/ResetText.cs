/*
 * Shows a localized line about the attempt count in ResourcesManager.reset. From 4 upward it uses
 * a fixed key through UpdateText. Below 4 it puts the count into {0} of the try message, so a
 * reset of 2 writes "2" there.
 */
using System.Collections;
using UnityEngine;

public class ResetText : LocalizedText
{
    public int reset;

    // Use this for initialization
    IEnumerator Start()
    {
        text = GetComponent<UnityEngine.UI.Text>();
        if(LocalizationManager.instance == null || text == null)
        {
            yield return null;
        }

        reset = ResourcesManager.instance.reset;

        if(reset >= 4)
        {
            key = "rst.we_are_getting_good";
            UpdateText();
        }
        else
        {
            key = "rst.this_is_our_x_try";
            string oldText = LocalizationManager.instance.Text(key);
            text.text = oldText.Replace("{0}", reset.ToString());
        }
    }
}
