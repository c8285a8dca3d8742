using UnityEngine;
using UnityEngine.UI;

//Classe que controla o número de pessoas idle
public class IndicadorIdles : MonoBehaviour {

	private int idles;
	private Text text;
	
	// Use this for initialization
	void Start () {
		text = GetComponentInChildren<Text>();
		AtualizaIdles();
	}
	
	private void OnEnable(){
		GameManager.AtualizaResources += AtualizaIdles;
		GameManager.AtualizaState += AtualizaIdles;
	}
	
	private void OnDisable(){
		GameManager.AtualizaResources -= AtualizaIdles;
		GameManager.AtualizaState -= AtualizaIdles;
	}
	
	//Executa função sem argumento quando requerido
	private void AtualizaIdles(){
		AtualizaIdles(false);
	}

	//Ajusta aparência de acordo com mudanças globais
	private void AtualizaIdles(bool ignored = false) {

		idles = ResourcesManager.instance.GetTotalIdle();
		if (text != null) {
			// Capped for display, so 150 shows "99+".
			text.text = (idles > 99) ? "99+" : idles.ToString();
		}

		// Visible only in the event screen with at least one idle person.
		if (idles > 0 && GameManager.instance.state.Equals(GameManager.EVENT_STATE)) {
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else {
			// Hidden by scaling to zero instead of deactivating, so OnDisable doesn't drop the
			// event subscriptions.
			transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}
}
