using UnityEngine;
using UnityEngine.UI;

//Essa classe troca o ícone do botão do mapa de eventos
public class ImageButtonAutoChanger : MonoBehaviour {

	public Sprite imageQuestion, imageMap;
	public Image image;

	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
		
		// Covers the state at load, since the event only reports later changes.
		AtualizaImagem();
	}
	
	private void OnEnable(){
		GameManager.AtualizaState += AtualizaImagem;
	}
	
	private void OnDisable(){
		GameManager.AtualizaState -= AtualizaImagem;
	}

	//Adequa o ícone de acordo com estado atual do MapEvent
	private void AtualizaImagem() {
		
		// The icon points to the other screen. Map is shown during events and the question mark is
		// shown on the map. Other states leave the sprite unchanged.
		if(GameManager.instance.state == GameManager.EVENT_STATE){
			image.sprite = imageMap;
		}
		
		if(GameManager.instance.state == GameManager.MAP_STATE){
			image.sprite = imageQuestion;
		}
	}
}
