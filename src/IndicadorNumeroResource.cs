/*
 * Writes one resource's value, selected by recurso, into the Text on this object. Start waits a
 * frame if ResourcesManager is missing, then draws once. While enabled, each
 * GameManager.AtualizaResources broadcast redraws it, and its bool argument is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Script que controla mudança de itens exibidos, como comida, energia elétrica, pdt, etc
public class IndicadorNumeroResource : MonoBehaviour {
	public ResourcesManager.Tipo recurso;
	
	private Text text;
	
	// Use this for initialization
	private IEnumerator Start () {
		if(ResourcesManager.instance == null){
			yield return null;
		}
		
		text = GetComponent<Text>();
		
		AtualizaNumero(true);
	}
	
	private void OnEnable(){
		GameManager.AtualizaResources += AtualizaNumero;
	}
	
	private void OnDisable(){
		GameManager.AtualizaResources -= AtualizaNumero;
	}

	//Atualiza valor conforme seja modificado de recurso pra recurso
	private void AtualizaNumero(bool ignored){
		// OnEnable subscribes before Start runs, so a broadcast can arrive before text was
		// fetched.
		if(text == null){
			text = GetComponent<Text>();
		}
		
		switch(recurso){
			case (ResourcesManager.Tipo.Food) :
				text.text = "" + ResourcesManager.instance.food;
				break;
				
			case (ResourcesManager.Tipo.Scrap) :
				text.text = "" + ResourcesManager.instance.scrap;
				break;

			case (ResourcesManager.Tipo.Science) :
				text.text = "" + ResourcesManager.instance.science;
				break;
				
			case (ResourcesManager.Tipo.Bananas) :
				text.text = "" + ResourcesManager.instance.bananens;
				break;
			
			case (ResourcesManager.Tipo.People) :
				int people = ResourcesManager.instance.GetTotalIdle();
				// Shows idle people over the total, e.g. 3 idle of 12 gives "3/12".
				text.text = people + "/" + ResourcesManager.instance.peopleCount;
				break;
				
			case (ResourcesManager.Tipo.Happiness) :
				// RoundToInt sends halves to the even integer, so 72.5 shows as "72%".
				text.text = Mathf.RoundToInt(ResourcesManager.instance.happinessAvg) + "%";
				break;
		}
	}
}
