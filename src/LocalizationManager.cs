/*
 * Loads a flat key/value table for one language from a JSON file in StreamingAssets and answers
 * text lookups from it. The language comes from the saved preference, or from the system language
 * when none is saved; its position in idiomas is kept in idioma. NextIdioma and PrevIdioma cycle
 * through idiomas, reload at once and remember the language in use before browsing. Commit saves
 * the choice to PlayerPrefs, and Rollback returns to the remembered language. AtualizaIdioma
 * listeners run after every load.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

[Serializable]
public class LocalizationData
{
	public LocalizationItem[] items;
}

[Serializable]
public class LocalizationItem
{
	public string key;
	public string value;
}

public class LocalizationManager : MonoBehaviour
{
	public static LocalizationManager instance;
    private Dictionary<string, string> localizedText;

    /// <summary>
    /// Awake appends the file name and whether it loaded, and Text appends the missing key.
    /// </summary>
    private string missingTextString = "Localized text not found";
	private bool isReady = false;
    public int idioma;
    /// <summary>
    /// A value of -1 means no language browsing is in progress.
    /// </summary>
    private int idiomaAnterior = -1;
    public List<string> idiomas;
    public System.Action AtualizaIdioma;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        string language = PlayerPrefs.GetString("language");
        Debug.LogWarning("FILE NAME: " + language);
        if (language == null ||
            language.Length == 0)
        {
            language = "en_us";
            if(Application.systemLanguage.Equals(SystemLanguage.Portuguese))
            {
                language = "pt_br";
            }
        }
        // IndexOf gives -1 when the language is not listed in idiomas.
        idioma = idiomas.IndexOf(language);
        LoadLocalizedText(language);
        missingTextString += " " + language + ".json " + (isReady ? " was loaded. " : " was not found. ");
    }

    public void LoadLocalizedText(string fileName)
	{
        fileName += ".json";
		localizedText = new Dictionary<string, string>();
		string dataAsJson = ReadJson(fileName);

		if (dataAsJson != null)
		{
			LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);
			for (int i = 0; i < loadedData.items.Length; i++)
			{
				// A duplicate key keeps its first value.
				if (!localizedText.ContainsKey(loadedData.items[i].key))
				{
					localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
				}
			}

			isReady = true;
		}
		else
		{
			Debug.LogError("Cannot find file! " + Path.Combine(Application.streamingAssetsPath, fileName));
		}

        if (AtualizaIdioma != null)
            AtualizaIdioma();
	}

    private string ReadJson(string fileName)
    {
        string path = Path.Combine(Application.streamingAssetsPath, fileName);

        string dataAsJson = null;
        // Where streamingAssetsPath is a URL, as on Android, the file is read through WWW,
        // blocking until the read completes; otherwise it is read from disk.
        if (path.Contains("://"))
        {
            WWW www = new WWW(path);
            while (!www.isDone) { }
            dataAsJson = www.text;
        }
        else
        {
            dataAsJson = File.ReadAllText(path);
        }

        return dataAsJson;
    }

    /// <summary>
    /// An unknown key returns the missing-text message followed by the key, never null.
    /// </summary>
    public string Text(string key)
	{
		string result = missingTextString + " " + key;
		if (localizedText.ContainsKey(key))
		{
			result = localizedText[key];
		}

		return result;
	}

	public bool GetIsReady()
	{
		return isReady;
	}
	
	public void NextIdioma()
	{
        if (idiomaAnterior < 0)
            idiomaAnterior = idioma;
        // Wraps past the end: with three languages, index 2 moves to 0.
        idioma = Mathf.Abs((idioma+1) % idiomas.Count);
        LoadLocalizedText(idiomas[idioma]);
	}

    public void PrevIdioma()
    {
        if (idiomaAnterior < 0)
            idiomaAnterior = idioma;
        // Adding Count before the modulo keeps the index non-negative: with three languages, index
        // 0 moves to 2.
        idioma = Mathf.Abs((idioma - 1 + idiomas.Count) % idiomas.Count);
        Debug.Log("carregando idioma indice " + idioma);
        LoadLocalizedText(idiomas[idioma]);
    }

    public void Commit()
    {
        // Clears the remembered language, so a later Rollback does nothing.
        idiomaAnterior = -1;
        PlayerPrefs.SetString("language", idiomas[idioma]);
    }

    public void Rollback()
    {
        if(idiomaAnterior >= 0)
        {
            idioma = idiomaAnterior;
            LoadLocalizedText(idiomas[idioma]);
        }
    }
}
