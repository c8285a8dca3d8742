/*
 * Title bar for the current event, refreshed on GameManager.OnUpdateEvento while enabled and from
 * the current event in Start. An event with an area shows the localized area name in black on
 * white graphics. An area of None clears every graphic and empties the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TituloEvento : MonoBehaviour
{
    public Text txt;
    private Graphic[] graphics;

	// Use this for initialization
	IEnumerator Start ()
    {
        txt = GetComponentInChildren<Text>();
        // These are cached once and include the Text itself, which is why the colour loop checks
        // each graphic's type.
        graphics = GetComponentsInChildren<Graphic>();

        if (GameManager.instance == null)
        {
            yield return null;
        }

        Event ev = GameManager.instance.GetEvent();
        if (ev != null)
        {
            AtualizaTexto(ev);
        }
    }

    void OnEnable()
    {
        GameManager.OnUpdateEvento += AtualizaTexto;
    }

    void OnDisable()
    {
        GameManager.OnUpdateEvento -= AtualizaTexto;
    }

    void AtualizaTexto(Event evento)
    {
        if (!evento.areaName.Equals(Area.Name.None))
        {
            foreach (Graphic g in graphics)
            {
                g.color = g.GetType().Equals(typeof(Text)) ? Color.black : Color.white;
            }

            txt.text = LocalizationManager.instance.Text(evento.areaName.ToString());
        }
        else
        {
            foreach (Graphic g in graphics)
            {
                g.color = Color.clear;
            }
            txt.text = string.Empty;
        }
    }
}
