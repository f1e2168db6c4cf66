/*
 * Holds one translation row with a string per language and lets callers fetch text for the current
 * language by id from a static map. InitValue must run after the fields are filled, because
 * GetLValue reads languageMap, not the fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valsania.Manager;

public class TranslateConfig : ConfigBaseData
{
    public static Dictionary<int, TranslateConfig> dataMap = new Dictionary<int, TranslateConfig>();

    /// <summary>
    /// Filled by InitValue from the per-language fields.
    /// </summary>
    public Dictionary<LanguageType, string> languageMap = new Dictionary<LanguageType, string>();

    public int ID;
    /// <summary>
    /// Defaults to empty, so a missing column still puts an empty string in languageMap.
    /// </summary>
    public string chinese = string.Empty;
    public string english = string.Empty;
    public string fanwen = string.Empty;
    public string japanese = string.Empty;
    public string germany = string.Empty;
    public string korea = string.Empty;
    public string italy = string.Empty;
    public string russian = string.Empty;
    public string portuguese = string.Empty;
    public string france = string.Empty;
    public string spanish = string.Empty;

    public string introduction;

    public TranslateConfig()
    {
    }

    /// <summary>
    /// Copies the field values as they are now, so later field changes don't reach languageMap. A
    /// second call throws, because Dictionary.Add rejects existing keys.
    /// </summary>
    public void InitValue()
    {
        languageMap.Add(LanguageType.chinese, chinese);
        languageMap.Add(LanguageType.english, english);
        languageMap.Add(LanguageType.fanwen, fanwen);
        languageMap.Add(LanguageType.japanese, japanese);
        languageMap.Add(LanguageType.germany, germany);
        languageMap.Add(LanguageType.korea, korea);
        languageMap.Add(LanguageType.italy, italy);
        languageMap.Add(LanguageType.russian, russian);
        languageMap.Add(LanguageType.portuguese, portuguese);
        languageMap.Add(LanguageType.france, france);
        languageMap.Add(LanguageType.spanish, spanish);
    }

    /// <summary>
    /// Returns string.Empty for an unknown id. For a known id, the row's languageMap must hold the
    /// current language.
    /// </summary>
    public static string GetLValue(int translateId)
    {
        if (dataMap.ContainsKey(translateId))
        {
            return dataMap[translateId].languageMap[LanguageManager.Language];
        }
        return string.Empty;
    }

    /// <summary>
    /// Trims key and value before the reflection setter, so padded cells still match fields.
    /// </summary>
    public override bool setValue(string key, string value)
    {
        key = key.Trim();
        value = value.Trim();
        return base.setValue(key.Trim(), value.Trim());
    }
}
