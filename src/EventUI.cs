using UnityEngine;

//Controla o posicionamento da parte "Output" de cada Evento
public class EventUI : MonoBehaviour {

	//Estados de cada evento
	public const short CLOSED = 0;
	public const short OPENING = 1;
	public const short OPEN = 2;
	public const short CLOSING = 3;
	/// <summary>
	/// Starts at 0, which is CLOSED.
	/// </summary>
	private short state;
	
	public Vector2 posOpen, posClosed;
	public RectTransform retangulo;	
	private float t;
	public float lerpSpeed = 0.5f;
	
	private void Start () {
		retangulo = gameObject.GetComponent<RectTransform>();
		if(retangulo == null){
			Debug.LogError("No RectTransform found on component " + gameObject.transform.name);
			Destroy(gameObject);
		}
		
		Debug.Log(transform.name
			+ "\n\tAnchored = " + retangulo.anchoredPosition
			+ "\n\tLocal = " + retangulo.localPosition
			+ "\n\tPosition = " + retangulo.position
			+ "\n\tRectangle = " + retangulo.rect);
	}

	private void Update () {

		switch (state) {

			//Oscila do fechado para aberto
			case OPENING:
				// Moves a fixed fraction of the remaining gap each frame, so the speed depends on
				// frame rate. With 0.5 the gap halves every frame.
				retangulo.anchoredPosition = Vector2.Lerp(retangulo.anchoredPosition, posOpen, lerpSpeed);
				// Lerp never reaches the target exactly, so it snaps once within 0.01.
				if (Vector2.Distance(retangulo.anchoredPosition, posOpen) <= 0.01f) {
					retangulo.anchoredPosition = posOpen;
					state = OPEN;
				}
				break;

			//Fechando
			case CLOSING:
				retangulo.anchoredPosition = Vector3.Lerp(retangulo.anchoredPosition, posClosed, lerpSpeed);
				if (Vector2.Distance(retangulo.anchoredPosition, posClosed) <= 0.01f) {
					retangulo.anchoredPosition = posClosed;
					state = CLOSED;
				}
				break;

		}
	}
	
	//Abre evento caso fechado, caso já aberto, não faz nada
	public void Open() {
		// Calling Open while CLOSING reverses from the current position.
		if (state != OPEN && state != OPENING) {
			state = OPENING;
		}
	}
	
	//Fecha evento caso aberto, caso já fechado, não faz nada
	public void Close() {
		if (state != CLOSED && state != CLOSING) {
			state = CLOSING;
		}
	}

	//Booleana de estado do evento
	public bool isOpen() {
		// Stays false while the panel is still moving.
		return state == OPEN;
	}

}
