using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Script que controla o texto que aparece no centro do lingão, aparece sempre que entra na tela de falas
public class FalaText : MonoBehaviour {
	
	private IEnumerator Start() {
		
		//Aguarda instância da gamemanager
		if(GameManager.instance == null){
			// Waits a single frame only.
			yield return null;
		}
		
		//Seta o texto de acordo com o que tiver no arquivo de localização
		Event ev = GameManager.instance.GetEvent();
		// Start shows the current event. The subscription only catches later changes.
		if(ev != null){
			AtualizaTexto(ev);
		}
	}
	
	private void OnEnable(){
		GameManager.OnUpdateEvento += AtualizaTexto;
	}
	
	private void OnDisable(){
		GameManager.OnUpdateEvento -= AtualizaTexto;
	}
	
	//Atualiza o texto, caso possuia parametros, faz a troca antes de settar o texto
	private void AtualizaTexto(Event evento){
		if(evento.parametros != null && evento.parametros.Length > 0){
			string s = LocalizationManager.instance.Text(evento.text);
			for(int i = 0; i < evento.parametros.Length; i++){
				// Replaces {0}, {1}… in order. A parameter value that contains a later placeholder
				// gets replaced as well.
				s = s.Replace("{" + i + "}", evento.parametros[i]);
			}
			
			GetComponentInChildren<Text>().text = s;
		}else{
			GetComponentInChildren<Text>().text = LocalizationManager.instance.Text(evento.text);
		}
	}
}
