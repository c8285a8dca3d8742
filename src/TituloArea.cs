/*
 * Waits until area is assigned, then writes the title. It uses the not-scouted message, or the
 * level message with the level in {1}, and both get the localized area name in {0}.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TituloArea : MonoBehaviour
{
    public Text text;
    public Area area;

    // Use this for initialization
    IEnumerator Start()
    {
        while (area == null)
        {
            yield return null;
        }

        string txt;
        if (!area.scouted)
        {
            txt = LocalizationManager.instance.Text("area_not_scouted");
        }
        else
        {
            txt = LocalizationManager.instance.Text("area_nivel");
            txt = txt.Replace("{1}", area.level.ToString());
        }
        txt = txt.Replace("{0}", LocalizationManager.instance.Text(area.areaName.ToString()));
        text.text = txt;
    }
}
