using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Script que realiza fade nas imagens do pop-up de eventos, os tonando visíveis
public class Fader : MonoBehaviour {
	
	private Graphic[] graphics;
	
	public float speed;
	
	// Use this for initialization
	void Start () {
		// Collected once at Start, so FadeIn must run after it, and graphics added later are not
		// faded.
		graphics = GetComponentsInChildren<Graphic>();
	}
	
	public void FadeIn(){
		StartCoroutine(FadeTo(Color.white));
	}
	
	private IEnumerator FadeTo(Color color) {
        int done = 0;
		while(done < graphics.Length){
			// The loop ends only when every graphic has settled in the same pass.
			done = 0;
			foreach(Graphic g in graphics){
				g.color = Color.Lerp(g.color, color, Time.deltaTime * speed);
				// Compares RGBA together. Fading to white also brings alpha to 1.
				if(Vector4.SqrMagnitude(g.color - color) < 0.0005){
					g.color = color;
					done++;
				}
			}
			yield return null;
		}
	}
}
