/*
 * A fill bar driven by RocketBayArea.instance.AtualizaFillable. Start subscribes and finds the
 * Image. Each update sets the fill amount while MallArea.instance.colonized is true and sets zero
 * otherwise. A rising fill with show set also spawns a PlusSignUp prefab and flashes back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RoadFill : MonoBehaviour
{
    private Image image;
    public Image back;
    private float duration = 0.125f;

    // Use this for initialization
    IEnumerator Start()
    {
        if(RocketBayArea.instance == null)
        {
            yield return null;
        }

        RocketBayArea.instance.AtualizaFillable += AtualizaFillable;
        // GetComponentInChildren checks this object itself before its children.
        image = GetComponentInChildren<Image>();
    }

    void OnDestroy()
    {
        RocketBayArea.instance.AtualizaFillable -= AtualizaFillable;
    }

    void AtualizaFillable(float fill, bool show)
    {
        if (MallArea.instance.colonized)
        {
            // Only an increase spawns a sign; a decrease just sets the new amount.
            if (image.fillAmount < fill && show)
            {
                GameObject plus = (GameObject)Instantiate(Resources.Load("PlusSignUp"));
                plus.transform.SetParent(transform.parent, false);
                plus.transform.localPosition = transform.localPosition;
                StartCoroutine(Flash());
            }
            image.fillAmount = fill;
        }
        else
        {
            image.fillAmount = 0.0f;
        }
    }

    IEnumerator Flash()
    {
        // Each half lasts about duration (0.125 s) of frames. Because Lerp starts from the current
        // colour and t grows, the colour closes in faster toward the end. t is reset before the
        // fade back to clear.
        float t = Time.deltaTime / duration;
        while (t < 1.0f)
        {
            back.color = Color.Lerp(back.color, Color.white, t);
            t += Time.deltaTime / duration;
            yield return null;
        }
        t = Time.deltaTime / duration;
        while (t < 1.0f)
        {
            back.color = Color.Lerp(back.color, Color.clear, t);
            t += Time.deltaTime / duration;
            yield return null;
        }
    }
}
