using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Manipula os textos para que eles ganhem tradução automática e em tempo real, id do texto é contido na string key
public class LocalizedText : MonoBehaviour {
	public string key;
	
	protected Text text;
	
	// Use this for initialization
	private IEnumerator Start () {
		
		// Recebe texto da gameobject atual
		text = GetComponent<Text>();
		
		// Waits a single frame only. The subscription happens after it.
		if(LocalizationManager.instance == null || text == null){
			yield return null;
		}
		
		//Inscreve essa gameobject para atualizar caso o usuário troque de idioma
		LocalizationManager.instance.AtualizaIdioma += UpdateText;
		// Also covers FaqEntry setting key before this Start runs, because UpdateText is a no-op
		// while text is null.
		UpdateText();
	}
	
	//Quando encerra a cena, remove se do aplicador de localização para otimização
	private void OnDestroy(){
		// Without this the manager keeps invoking a destroyed object on every language change.
		LocalizationManager.instance.AtualizaIdioma -= UpdateText;
	}
	
	//Sinônimo de Text.text = "texto", mas com tradução automática, idioma escolhido deve estar em LocalizationManager
	public void UpdateText(){
		if(text != null){
			text.text = LocalizationManager.instance.Text(key);
		}
	}
}
