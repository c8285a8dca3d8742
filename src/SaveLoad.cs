/*
 * Stores GameManager state as one binary file in the persistent data folder, and resets the game
 * to its starting state. The static saving and loading flags keep a save and a load from
 * overlapping. Each flag is set before the file is touched and cleared in a finally block. Load
 * hands the data to GameManager before returning it, and Wipe deletes the file and then calls
 * RestartGame.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

//Classe responsavel por salvar e carregar as informações das variaveis da GameManager
public class SaveLoad{

	/// <summary>
	/// Static, so these flags are shared by every caller.
	/// </summary>
	private static bool saving = false;
	private static bool loading;
	
	private const string filename = "kongerorsv.dat";
	
	public static void Save(){
		
		//Usuario ainda não terminou o tutorial, nada deve ser salvo!
		if(!GameManager.instance.watchedWelcome){
			// Until the tutorial is watched nothing is written, so a later Load finds either an
			// older file or none.
			Debug.Log("--Not able to save, still havent watched tutorial.");
			return;
		}
		
		if(saving || loading){
			Debug.Log("--Not able to save, still " + (saving ? "saving" : "") + " " + (loading ? "loading" : ""));
			return;
		}
		
		// Set only after both guards pass, so a rejected call never leaves the flag on.
		saving = true;
		
		GameManagerData data = GameManager.instance.GetGameData();

		FileStream file = File.Open(Path.Combine(Application.persistentDataPath, filename), FileMode.OpenOrCreate);
		
		//Uma falha ao gravar não impede os próximos saves
		try{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(file, data);
		}finally{
			file.Close();
			saving = false;
		}
	}
	
	public static GameManagerData Load(){

		if(saving || loading){
			Debug.Log("Carregamento abortado.");
			return null;
		}

		loading = true;

		Debug.LogWarning("READING FROM " + Path.Combine(Application.persistentDataPath + "/", SaveLoad.filename));
		if(File.Exists(Path.Combine(Application.persistentDataPath, SaveLoad.filename))){
			// Cleared before reading, so it stays false even if deserialising then fails.
			ResourcesManager.instance.inicial = false;
		
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Path.Combine(Application.persistentDataPath + "/", SaveLoad.filename), FileMode.Open);
			//Um save corrompido ou de outra versão não impede os próximos saves e carregamentos
			try{
				// A failure here propagates to the caller, but the finally block still closes the
				// file and clears loading.
				GameManagerData data = (GameManagerData) bf.Deserialize(file);
			
				GameManager.instance.SetGameData(data);
				Debug.Log("Jogo carregado. ");
				
				return data;
			}finally{
				file.Close();
				loading = false;
			}
		}

		// Reached only when no file exists; it clears the flag set above.
		loading = false;
		Debug.Log("Jogo não existia. ");
		return null;
	}
	
	//Apaga e em seguida reinicia
	public static void Wipe(){
		if(File.Exists(Path.Combine(Application.persistentDataPath + "/", filename))){
			File.Delete(Path.Combine(Application.persistentDataPath + "/", filename));
		}
		
		RestartGame(false);
	}
	
	//Reinicia o jogo ao estado inicial
	public static void RestartGame(bool win = false){
		
		ResourcesManager.instance.Initiate(win);
		
		GameManager.instance.EmptyEvents();
		
		
		// The day counters are zeroed after resources are reinitialised and events are emptied,
		// before each area restarts.
		GameManager.instance.dia = 0;
		GameManager.instance.ultimoDiaConsumo = 0;

		GameManager.instance.watchedThisIterationResetIntro = false;

		ForestArea.instance.Restart();
		FarmArea.instance.Restart();
		ResidentialArea.instance.Restart();
		HospitalArea.instance.Restart();
		MallArea.instance.Restart();
		LibraryArea.instance.Restart();
		RocketBayArea.instance.Restart();
	}
}
