/*
 * Fades a Text in or out depending on how much of its RectTransform the camera sees. visible is 2
 * when fully on screen, 1 when partly and 0 when not. Start fades in if the text is on screen and
 * not already white. Update reacts only when the level becomes 1. The fadingIn and fadingOut flags
 * make each fade wait for the other to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextFader : MonoBehaviour
{
    public float speed;
    public Camera cam;
    private bool fadingIn, fadingOut;
    private Text text;
    private RectTransform rTrans;
    private int visible;

    // Use this for initialization
    void Start ()
    {
        text = GetComponent<Text>();
        rTrans = gameObject.GetComponent<RectTransform>();
        visible = rTrans.IsFullyVisibleFrom(cam) ? 2 : (rTrans.IsVisibleFrom(cam) ? 1 : 0);
        if (visible > 0)
        {
            if(!text.color.Equals(Color.white))
                StartCoroutine(FadeIn());
        }
    }

    void Update()
    {
        int lastVisible = visible;
        visible = rTrans.IsFullyVisibleFrom(cam) ? 2 : (rTrans.IsVisibleFrom(cam) ? 1 : 0);
        if (visible == 1)
        {
            // Moving from hidden to partly visible (0 to 1) fades in; moving from fully to partly
            // visible (2 to 1) fades out.
            if (visible > lastVisible)
            {
                StartCoroutine(FadeIn());
            }
            else if (visible < lastVisible)
            {
                StartCoroutine(FadeOut());
            }
        }
    }

    IEnumerator FadeIn()
    {
        while (fadingOut)
        {
            yield return null;
        }
        fadingIn = true;
        // Lerp only approaches its target, so the loop stops at alpha 0.95 instead of 1. FadeOut
        // works the same way at half speed and stops below 0.05.
        while (text.color.a < 0.95)
        {
            text.color = Color.Lerp(text.color, Color.white, Time.deltaTime * speed);
            yield return null;
        }
        fadingIn = false;
    }

    IEnumerator FadeOut()
    {
        while (fadingIn)
        {
            yield return null;
        }
        fadingOut = true;
        while (text.color.a > 0.05)
        {
            text.color = Color.Lerp(text.color, Color.clear, Time.deltaTime * speed / 2);
            yield return null;
        }
        fadingOut = false;
    }
}
