using UnityEngine;
using UnityEngine.UI;

//Classe responsável por instanciar os textos do FAQ, como a classe LocalizedText não resolvia, criei essa classe
public class FaqEntry : MonoBehaviour {

	public string nameKey, contentKey;
	public Image arrow;
	public GameObject panel;

	//Coloca nos botões texto de mesma key
	public void Start () {
		// true includes inactive children, so the text in the hidden panel also gets its key.
		LocalizedText[] t = GetComponentsInChildren<LocalizedText>(true);
		foreach (LocalizedText l in t) {
			// Only FaqButton-tagged texts get the title key. Every other text gets the content
			// key.
			if (l.gameObject.CompareTag("FaqButton")) {
				l.key = nameKey;
			}
			else {
				l.key = contentKey;
			}

			l.UpdateText();
		}

	}
	
	//Mostra ou oculta o painel da entrada
	public void TogglePanel () {
		// With an inactive parent the panel counts as closed. The arrow turns 90 degrees each way
		// to stay paired with the panel.
		if (panel.activeInHierarchy) {
			panel.SetActive(false);
			arrow.GetComponent<RectTransform>().Rotate(new Vector3(0,0,90));
		}
		else {
			panel.SetActive(true);
			arrow.GetComponent<RectTransform>().Rotate(new Vector3(0,0,-90));
		}
	}
}
