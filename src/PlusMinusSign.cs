/*
 * A floating sign that drifts 100 units up or down from its start while fading to clear, and then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusMinusSign : MonoBehaviour
{
    public float lerpSpeed;
    public Vector2 posFinal;
    public bool up;

    // Use this for initialization
    void Start()
    {
        posFinal = gameObject.GetComponent<RectTransform>().anchoredPosition;
        if (up)
        {
            posFinal.y += 100.0f;
        }
        else
        {
            posFinal.y -= 100.0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame covers the lerpSpeed fraction of the remaining distance, so the motion slows
        // near the end; with 0.1 it moves 10% per frame. The colour fades at half that rate.
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.LerpUnclamped(gameObject.GetComponent<RectTransform>().anchoredPosition, posFinal, lerpSpeed);
        gameObject.GetComponent<Image>().color = Color.Lerp(gameObject.GetComponent<Image>().color, Color.clear, lerpSpeed / 2);
        // The object is removed once it is within 0.01 units of the target.
        if (Vector2.Distance(gameObject.GetComponent<RectTransform>().anchoredPosition, posFinal) <= 0.01f)
        {
            Destroy(gameObject);
        }
    }
}
