/*
 * Gates an area action button and forwards its click to the linked Area. Start works out the cost
 * once, then leaves the button interactable only if it already was, the idle resources cover the
 * cost, and the action fits the area's current state. Each click handler passes that stored cost
 * to the matching Area method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Classe responsável pelos botões de acesso as areas, sendo eles de explorar, colonizar, cancelar, etc
public class AreaButton : MonoBehaviour {

	/// <summary>
	/// These flags pick which cost is fetched and which availability check applies; isUpgrade only
	/// affects the interactable check, not the cost.
	/// </summary>
	public bool isColonize, isUnique, isUpgrade;
	public Area area;
	/// <summary>
	/// Stays at its Inspector value unless isColonize or isUnique is set, so Scout, Explore and
	/// Upgrade pass whatever was assigned there.
	/// </summary>
	public int cost;
	
	//Inicialmente a classe é responsável por fazer o calculo de custos, em sequencia verifica se o botão pode ser pressionado
	private IEnumerator Start() {

		//Aguarda instância da classe area, irá acessar ela logo depois
		if(area == null) {
			// Waits a single frame so area can be assigned before it is read below; it does not
			// wait again.
			yield return null;
		}

		//Obtem custo para cada botão em suas respectivas funções
		if (isColonize) {
			// If both flags are set, isColonize wins and the unique cost is never fetched.
			cost = area.GetCustoColonize();
		}
		else if (isUnique) {
			cost = area.GetCustoUnique();
		}

		//Conjunto de variáveis que irão afirmar se o botão pode ser usado, elas esperam qual a ação do botão e se condiz com ela. Ex.: pode colonizar? Tem recurso suficiente? Está 
		//interagível?
		Button button = GetComponent<Button>();
		// Combined with the button's current state, this can only switch the button off. For
		// example, a cost of 5 with 3 idle gives false whatever the flags are, and a colonize
		// button stays off while area.colonizing is true.
		button.interactable = button.interactable && cost <= ResourcesManager.instance.GetTotalIdle() && !((isColonize && area.colonizing) ||
			(isUnique && !area.IsUniqueAvailable()) || (isUpgrade && !area.IsUpgradeable()));
	}
	
	//Chama a função Scout() de Area, que ira realizar os procedimentos de exploração
	public void Scout(){
		if(area != null){
			area.Scout(cost);
		}else{
			Debug.LogError("Button can't access its option");
		}
	}
	
	//Chama a função Explore() de Area
	public void Explore(){
		if(area != null){
			area.Explore(cost);
		}else{
			Debug.LogError("Button can't access its option");
		}
	}
	
	//Chama a função Colonize() de Area, que irá abrir a opção de colonização
	public void Colonize(){
		if(area != null){
			area.Colonize(cost);
		}else{
			Debug.LogError("Button can't access its option");
		}
	}
	
	//Chama a função Upgrade() de Area, que irá abrir opção de upgrade, caso condição atingida
	public void Upgrade(){
		if(area != null){
			area.Upgrade(cost);
		}else{
			Debug.LogError("Button can't access its option");
		}
	}
	
	//Chama a função Unique() de Area, que irá realizar a abertura das opções únicas, caso condições atingidas
	public void Unique(){
		if(area != null){
			area.Unique(cost);
		}else{
			Debug.LogError("Button can't access its option");
		}
	}
	
	//Chama a função Cancel() de Area, que irá cancelar a participação deste área para a próxima rodada de exploração
	public void Cancel(){
		if(area != null){
			// Cancel is the only action that passes no cost.
			area.Cancel();
		}else{
			Debug.LogError("Button can't access its option");
		}
	}
}
