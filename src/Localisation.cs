/*
 * The current language, loaded from the "Language" pref when it is not loaded yet.
 */
using UnityEngine;

public class Localisation
{
	public static bool LanguageLoaded = false;
	private static Languages currentLanguage;

	public static Languages CurrentLanguage
	{
		get { return GetCurrentLanguage(); }
	}

	public static Languages GetCurrentLanguage()
	{
		if (!LanguageLoaded)
		{
			currentLanguage = (Languages)PlayerPrefs.GetInt("Language", (int)Languages.Russian);
			LanguageLoaded = true;
		}
		return currentLanguage;
	}
}
