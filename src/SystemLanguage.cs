/*
 * Resolves the language code used to read the localization tables. A code saved under
 * "app_language" in PlayerPrefs wins; otherwise a fixed choice is mapped through languageMapping,
 * which the static constructor builds once.
 */
using UnityEngine;
using System.Collections.Generic;


public class SystemLanguage
{
	public const string APP_LANG = "app_language";


	public static Dictionary<string,string> languageMapping;


	//从系统中获取语言
	public static string GetSystemLanuage()
	{
		// With the mapping built below, "zh" resolves to "zh_CN". The "en" fallback is reached
		// only if languageMapping was replaced by one without "zh".
		var lang = "zh";

		if (languageMapping.ContainsKey (lang)) {
			return languageMapping[lang];
		}

		return languageMapping["en"];
	}


    //获取App语言
    public static string GetAppLanguage()
    {
        string lang = PlayerPrefs.GetString(APP_LANG, string.Empty);
        if (string.IsNullOrEmpty(lang))
        {
            return GetSystemLanuage();
        }
        // A saved value is returned unmapped, so it must already be a table key such as "zt".
        return lang;
    }

	static SystemLanguage()
	{
		var dic = new Dictionary<string,string>();
		dic.Add("en","en");
		dic.Add("fr","fr");
		dic.Add("it","it");
		dic.Add("de","de");

		dic.Add("es", "es");
		dic.Add("ja", "ja");
		dic.Add("tr", "tr");
		dic.Add("ru", "ru");
		dic.Add("pt", "pt");
		dic.Add("pt-PT", "pt");

		dic.Add("zh", "zh_CN");
		dic.Add("zh-Hans", "zs");
		dic.Add("tw", "zt");
		dic.Add("zh-Hant", "zt");
		
		dic.Add("ko", "ko");

		languageMapping = dic;
	}
}
