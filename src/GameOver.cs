/*
 * Fades this object's Image to black, restarts the game through SaveLoad, then fades back to clear
 * and destroys itself. A loss sets ResourcesManager.reset to zero and shows a video ad, waiting
 * about one second at most for it to be ready, with Reopen as the ad's result callback. A win
 * increments reset, keeps this object alive while MainScreen loads, and calls Reopen itself.
 * Reopen restarts, saves and starts ReturnColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public float speed;
    public bool win;

    private Image image;
    private bool fadein = true;
    private bool restart = false;
    private bool fadeout = false;

    private void Start()
    {
        image = GetComponent<Image>();
        if(!Advertisement.isInitialized)
        {
            Debug.LogWarning("ADS NOT INITIALIZED!!");
        }

        if(win)
            StartCoroutine(RestartWin());
        else
            StartCoroutine(RestartAd());
    }

    private System.Collections.IEnumerator RestartAd()
    {
        ResourcesManager.instance.reset = 0;
        // Lerp covers a fraction speed of the remaining distance each frame and would only
        // approach black. Snapping to black once alpha passes 0.95 ends the loop.
        while(!image.color.Equals(Color.black))
        {
            image.color = Color.Lerp(image.color, Color.black, speed);
            if(image.color.a > .95f)
            {
                fadein = false;
                restart = true;
                image.color = Color.black;
            }
            yield return null;
        }
        restart = false;
        fadeout = true;

        // After this wait the ad is shown whether or not it became ready.
        float maxWait = 1;
        while(!Advertisement.IsReady() && maxWait > 0)
        {
            maxWait -= Time.deltaTime;
            yield return null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = Reopen;
        Advertisement.Show("video", options);
    }

    private IEnumerator RestartWin()
    {
        ResourcesManager.instance.reset++;
        while (!image.color.Equals(Color.black))
        {
            image.color = Color.Lerp(image.color, Color.black, speed);
            if (image.color.a > .95f)
            {
                fadein = false;
                restart = true;
                image.color = Color.black;
            }
            yield return null;
        }
        restart = false;
        fadeout = true;

        // Without this, loading MainScreen would destroy the object before ReturnColor could fade
        // it out.
        DontDestroyOnLoad(this.gameObject);
        SceneManager.LoadScene("MainScreen");
        Reopen(ShowResult.Finished);
    }

    void Reopen(ShowResult result)
    {
        SaveLoad.RestartGame(win);
        SaveLoad.Save();
        StartCoroutine(ReturnColor());
    }

    private IEnumerator ReturnColor()
    {
        // Snapping to clear below 0.05 alpha ends the fade, and the object is destroyed at that
        // point.
        while (!image.color.Equals(Color.clear))
        {
            image.color = Color.Lerp(image.color, Color.clear, speed);
            if (image.color.a < .05f)
            {
                image.color = Color.clear;
                Destroy(gameObject);
            }
            yield return null;
        }
    }
}
