/*
 * Writes GameManager.score into {0} of the localized "score" text, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    Text txt;

	// Use this for initialization
	void Start ()
    {
        txt = GetComponent<Text>();
        string oldText = LocalizationManager.instance.Text("score");
        txt.text = oldText.Replace("{0}", GameManager.instance.score.ToString());
    }
}
