/*
 * On each enable, counts tempo seconds of frame time down past zero, then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Faz o objeto desaparecer gradativamente
public class AutoFader : MonoBehaviour {
	public float tempo;

	private void OnEnable() {
		StartCoroutine(Fade());
	}

	private IEnumerator Fade() {
		float t = tempo;

		while (t >= 0) {
			t -= Time.deltaTime;
			yield return null;
		}

		gameObject.SetActive(false);
	}
}
