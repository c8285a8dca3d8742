using UnityEngine;

//Controla a rolagem vertical do faq de acordo com o valor da bool na GameManager
public class AutoScroller : MonoBehaviour {

	private RectTransform contentRect;
	private RectTransform scrollRect;

	public RectTransform firstFaq, otherFaq;
	
	private void Start () {
		contentRect = gameObject.GetComponent<RectTransform>();
		scrollRect = transform.parent.gameObject.GetComponent<RectTransform>();

		//Se valor booleano no GM for verdadeiro, o scrola até a seção de felicidade
		if (GameManager.instance.OpenHappyFaq) {
			SnapTo(firstFaq);
			firstFaq.GetComponent<FaqEntry>().TogglePanel();
			otherFaq.GetComponent<FaqEntry>().TogglePanel();
		}
		else {
			// Snapping to the content itself gives a zero offset, which means the top.
			SnapTo(contentRect);
		}

	}
	
	//Ira ajustar a posição do description (de FAQ)
	public void SnapTo(RectTransform target)
    {
        // Layout must be rebuilt first, or the positions read below are stale.
        Canvas.ForceUpdateCanvases();

        Vector2 vAux = (Vector2)scrollRect.transform.InverseTransformPoint(contentRect.position)
                     - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);

        // Only vertical scrolling is applied.
        vAux.x = 0f;

        contentRect.anchoredPosition = vAux;
    }
}
