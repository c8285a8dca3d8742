using UnityEngine;
using UnityEngine.UI;

//Simples script para atualizar textos para o próximo idioma
public class LanguageSelector : MonoBehaviour {
	
	/// <summary>
	/// Each method only forwards to LocalizationManager, which picks the language.
	/// </summary>
	public void NextIdioma(){
		LocalizationManager.instance.NextIdioma();
	}
	
	public void PrevIdioma(){
		LocalizationManager.instance.PrevIdioma();
	}
}
