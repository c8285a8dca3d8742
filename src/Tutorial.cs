/*
 * Each tutorial page advances through Next, which spawns the following page under the same parent
 * and records whichever progress flags this page carries in GameManager. It saves after each flag
 * and then destroys the current page. The other public methods first perform the in-game action
 * the page points at, then call Next.
 */
using UnityEngine;

//Classe responsável por instanciar a proxima página do tutorial e guardar do progresso
public class Tutorial : MonoBehaviour {
	
	public GameObject nextPage;
	public bool lastWelcome;
	public bool lastReset;
	public bool resetIntro;

	//Instancia proxima página, determina progresso do tutorial deacordo com marcadores
	public void Next(){
		// Without nextPage the sequence ends here, but flags are still saved and this page is
		// still destroyed.
		if(nextPage != null){
			GameObject g = GameObject.Instantiate(nextPage);
			g.transform.SetParent(transform.parent, false);
		}
		
		if(lastWelcome){
			GameManager.instance.watchedWelcome = true;
			GameManager.instance.Save();
		}
		if(lastReset){
			GameManager.instance.watchedResetTutorial = true;
			GameManager.instance.Save();
		}
		if(resetIntro){
			GameManager.instance.watchedThisIterationResetIntro = true;
			GameManager.instance.Save();
		}
		
		GameObject.Destroy(gameObject);
	}
	
	public void OpenForest(){
		ForestArea.instance.OpenOptions();
		
		Next();
	}
	
	public void ClickExplore(){
		GameObject g = GameObject.FindWithTag("ExploreButton");
		g.GetComponentInChildren<AreaButton>().Explore();
		
		Next();
	}
	
	public void SelectMonkeys(){
		GameObject g = GameObject.FindWithTag("CharButton");
		g.GetComponentInChildren<PartySelectButton>().Select();
		
		Next();
	}
	
	public void GoToEvents(){
		GameManager.instance.SetState(GameManager.EVENT_STATE);
		Next();
	}
	
	public void GoToMap(){
		GameManager.instance.SetState(GameManager.MAP_STATE);
		Next();
	}
}
