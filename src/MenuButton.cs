using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

//Controla os botões do canto superior direito, é a listener de alguns deles
public class MenuButton : MonoBehaviour {

	private GameManager gm;
	
	private void Start () {
		gm = GameManager.instance;
		
	}
	
	//Libera todas as áreas e preenche os recursos
	public void MarketClick () {
		
		//Abre as áreas
		ForestArea.instance.accessible = true;
		// Makes every area accessible, scouted and colonized, at level 10.
		FarmArea.instance.accessible = true;
		ResidentialArea.instance.accessible = true;
		HospitalArea.instance.accessible = true;
		MallArea.instance.accessible = true;
		LibraryArea.instance.accessible = true;
		RocketBayArea.instance.accessible = true;
		
		ForestArea.instance.scouted = true;
		FarmArea.instance.scouted = true;
		ResidentialArea.instance.scouted = true;
		HospitalArea.instance.scouted = true;
		MallArea.instance.scouted = true;
		LibraryArea.instance.scouted = true;
		RocketBayArea.instance.scouted = true;
		
		ForestArea.instance.colonized = true;
		FarmArea.instance.colonized = true;
		ResidentialArea.instance.colonized = true;
		HospitalArea.instance.colonized = true;
		MallArea.instance.colonized = true;
		LibraryArea.instance.colonized = true;
		RocketBayArea.instance.colonized = true;
		
		ForestArea.instance.level = 10;
		FarmArea.instance.level = 10;
		ResidentialArea.instance.level = 10;
		HospitalArea.instance.level = 10;
		MallArea.instance.level = 10;
		LibraryArea.instance.level = 10;
		RocketBayArea.instance.level = 10;
		
		// Sets each stock to 1000 directly, without notifying listeners until the end.
		ResourcesManager.instance.food = 1000;
		ResourcesManager.instance.scrap = 1000;
		ResourcesManager.instance.science = 1000;
		ResourcesManager.instance.bananens = 1000;
		
		// AddCharacter must raise peopleCount, or this loop never ends.
		while(ResourcesManager.instance.peopleCount < 35){
			ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(100));
		}
		
		ResourcesManager.instance.ChangeHappiness(100);
		// The delegate is null when nothing is subscribed, hence the check.
		if(GameManager.AtualizaResources != null) {
			GameManager.AtualizaResources(false);
		}
	}
	
	//Carrega cena de configurações
	public void SettingsClick () {
		SceneManager.LoadScene("Settings");
	}
	
	//Alça o usuário de acordo com o estado atual do jogo, seja no mapa ou nos eventos presentes naquela rodada
	public void MapEventClick () {
		// Toggles between map and events. Any other state is left unchanged.
		if(gm.state == GameManager.MAP_STATE){
			gm.SetState(GameManager.EVENT_STATE);
		}else if(gm.state == GameManager.EVENT_STATE){
			gm.SetState(GameManager.MAP_STATE);
		}
	}
	
	//Retira as traduções feitas, bota o idioma inicial de volta
	public void SettingsBack(){
		// Back discards the language choice, while Ok keeps it. Both return to MainScreen.
		LocalizationManager.instance.Rollback();
		SceneManager.LoadScene("MainScreen");
	}
	
	//Confirmação da localização escolhida
	public void SettingsOk(){
		LocalizationManager.instance.Commit();
		SceneManager.LoadScene("MainScreen");
	}
	
	//Simplesmente altera estado das áreas de acesso aos poderes, essa classe é a responsável pelos botões de acesso, a ordem é a exibida em jogo
	public void SetAreasActive(bool active){
		// Order matches the in-game order of the area buttons.
		ForestArea.instance.gameObject.SetActive(active);
		ResidentialArea.instance.gameObject.SetActive(active);
		FarmArea.instance.gameObject.SetActive(active);
		HospitalArea.instance.gameObject.SetActive(active);
		MallArea.instance.gameObject.SetActive(active);
		LibraryArea.instance.gameObject.SetActive(active);
		RocketBayArea.instance.gameObject.SetActive(active);
	}
	
}
