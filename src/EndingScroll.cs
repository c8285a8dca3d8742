/*
 * Slides the attached RectTransform each frame toward a local position offset along x by the
 * amount its width exceeds its parent's width. Once it is near the end, it fades in the score
 * panel. Only then does Restart spawn the RestartScreen prefab under CanvasGeral, and only one
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Classe responsável por controlar algumas funções da tela de renascimento
public class EndingScroll : MonoBehaviour {

	public Vector3 posInicial, posFinal;
	public float speed;

	private float distancia;
	private GameObject canvas;
	private bool isRestarting;

	public GameObject panel;
	private bool seenScore;

	// Use this for initialization
	void Start () {
		RectTransform canvasRect = transform.parent.gameObject.GetComponent<RectTransform>();
		RectTransform rect = GetComponent<RectTransform>();

		Debug.Log("RectWidth = " + rect.rect.width 
			+ "\nCanvas.width = " + canvasRect.rect.width
			+ "\nPosFinal = " + (rect.rect.width - canvasRect.rect.width));

		posInicial = rect.localPosition;
		// Example: a width of 3000 inside a 1080-wide parent gives a target 1920 units along x
		// from the start.
		posFinal = rect.localPosition + new Vector3(rect.rect.width - canvasRect.rect.width, 0, 0);
		distancia = Vector3.SqrMagnitude(posInicial - posFinal);

		isRestarting = false;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, posFinal, Time.deltaTime * speed);
		// A squared distance of 3 means about 1.7 units; seenScore makes FadeIn run only once.
		if (Vector3.SqrMagnitude(transform.localPosition - posFinal) <= 3.0f && panel != null && !seenScore) {
			seenScore = true;
			panel.GetComponent<Fader>().FadeIn();
		}
	}
	
	//Após fim da animação, há opção de restart
	public void Restart() {
		
		if(isRestarting){
			return;
		}
		
		// The squared threshold of 1 requires the scroll to be within one unit of the end, which
		// is tighter than the fade check.
		if (Vector3.SqrMagnitude(transform.localPosition - posFinal) <= 1.0f) {
			isRestarting = true;
			
			GameObject cg = GameObject.FindGameObjectWithTag("CanvasGeral");
			GameObject g = (GameObject) GameObject.Instantiate(Resources.Load("RestartScreen"));
			g.transform.SetParent(cg.transform, false);
		}
	}
}
