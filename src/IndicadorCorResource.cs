using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Classe responsável por fazer os ícones de cada recurso mudarem de cor, conforme seu valor
public class IndicadorCorResource : MonoBehaviour {
	public ResourcesManager.Tipo recurso;
	
	private Image image;
	
	// Use this for initialization
	private IEnumerator Start () {
		if(ResourcesManager.instance == null){
			yield return null;
		}
		
		image = GetComponent<Image>();
		
		// The argument is ignored. It exists only to match the AtualizaResources signature.
		AtualizaCor(true);
	}
	
	private void OnEnable(){
		GameManager.AtualizaResources += AtualizaCor;
	}
	
	private void OnDisable(){
		GameManager.AtualizaResources -= AtualizaCor;
	}
	
	//Executado sempre que valor de algum recurso seja modificado
	private void AtualizaCor(bool ignored){

		// The event can fire before Start has fetched the Image.
		if(image == null){
			image = GetComponent<Image>();
		}
		
		switch(recurso){
			
			//Para comida, observa se pessoas estão com fome e age em consequência
			case (ResourcesManager.Tipo.Food) :
				// Float division. For 12 food and 10 people, 1.2 gives a full bar and green. 8
				// food gives yellow, and below 5 gives red.
				float frac = ((float) ResourcesManager.instance.food / ResourcesManager.instance.peopleCount);
				image.fillAmount = Mathf.Clamp01(frac);
				if(frac >= 1f){
					image.color = Color.green;
				}
				else{
					if (ResourcesManager.instance.food >= 5) {
						image.color = Color.yellow;
					} else {
						image.color = Color.red;
					}
				}
				break;
			
			//Em caso de sucata, excepcionalmente, para mostrar de forma visual os robôs supercomputadores restantes, é utilizado o valor da sucata
			case (ResourcesManager.Tipo.Scrap) :
				// Measured out of 100. 80 or more is green, 5 to 79 is yellow, and below 5 is red.
				frac = (ResourcesManager.instance.scrap / 100f);
				image.fillAmount = Mathf.Clamp01(frac);
				if (frac >= 0.8) {
					image.color = Color.green;
				}
				else {
					if (ResourcesManager.instance.scrap >= 5) {
						image.color = Color.yellow;
					} else {
						image.color = Color.red;
					}
				}
				break;

			case (ResourcesManager.Tipo.Science) :
				frac = (ResourcesManager.instance.science / 100f);
				image.fillAmount = Mathf.Clamp01(frac);
				if (frac >= 0.8) {
					image.color = Color.green;
				}
				else {
					if (ResourcesManager.instance.science >= 5) {
						image.color = Color.yellow;
					} else {
						image.color = Color.red;
					}
				}
				break;

			default :
				//Caso necessário, código para outros recursos
				
				if(recurso == ResourcesManager.Tipo.Bananas){
					if(ResourcesManager.instance.bananens < 5){
						image.color = Color.red;
					}else{
						image.color = Color.black;
					}
				}
				
				if(recurso == ResourcesManager.Tipo.People){
					if(ResourcesManager.instance.peopleCount < 5){
						image.color = Color.red;
					}else{
						image.color = Color.black;
					}
				}
				
				if(recurso == ResourcesManager.Tipo.Happiness){
					// Based on the happiness average. 80 or more is green, above 50 is yellow, and
					// otherwise red.
					frac = ResourcesManager.instance.happinessAvg / 100f;
					image.fillAmount = Mathf.Clamp01(frac);
					if(frac >= 0.8){
						image.color = Color.green;
					}else if(frac > 0.5){
						image.color = Color.yellow;
					}else{
						image.color = Color.red;
					}
				}
				
				break;
		}
	}
}
