using UnityEngine;
using System.Collections;

public class Example : MonoBehaviour
{
	public enum lang
	{
		ENGLISH,
		FRENCH,
		GERMAN,
		ITALIAN,
		PORTUGUESE,
		RUSSIAN,
		SPANISH
	}

	// Supported languages map directly; any other language falls back to English, as in Main.
	public static lang GetLanguageEnum()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.French:
				return lang.FRENCH;
			case SystemLanguage.German:
				return lang.GERMAN;
			case SystemLanguage.Italian:
				return lang.ITALIAN;
			case SystemLanguage.Portuguese:
				return lang.PORTUGUESE;
			case SystemLanguage.Russian:
				return lang.RUSSIAN;
			case SystemLanguage.Spanish:
				return lang.SPANISH;
		}
		return lang.ENGLISH;
	}
}
