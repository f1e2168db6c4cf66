/*
 * Loads a tab-separated character table from the Resources folder into CharacterInfoConfig rows
 * and indexes them by type in a static map. The loader splits the text into lines and takes the
 * second line as field names. Each later line goes to the inherited initObject, which fills fields
 * by reflection through setValue. loadConfigData clears the map before parsing, so it must run
 * before GetCharacterInfoConfig can return anything.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using Horizon.Model;
using Valsania.Entity;

public class CharacterInfoConfig : ConfigBaseData {
	public int type;
	public string name;
	public int nameTranslateID;
	public int realnNameTranslateID;
	public int contentTranslateID;


	public int specialSkill;
	public int skill1;
	public int skill2;
	public int cost;

	public bool isDefault;
	public int unlockLevel;
	public string attackSpeed;
	public int attackSpeedTranslateID;
	public string fighticon;
	public string skillicon;
	public string icon;
	public string charactericon;
	public string bigimage;
	public string xunzhangicon;
	public string path;
	public string dead_audio;

	public CharacterInfoConfig() {
	}

	/// <summary>
	/// Any key containing isDefault is handled here because the base bool.Parse accepts only
	/// true/false words. The flag becomes true only for the trimmed text "1", so "0", "true" or an
	/// empty cell all give false. Other keys are trimmed and passed to the base reflection setter.
	/// </summary>
	public override bool setValue(string key, string value) {
		key = key.Trim();
		value = value.Trim();
		if (key.Contains("isDefault")) {
			isDefault = string.Equals(value, "1");
			return true;
		} else {
			return base.setValue(key.Trim(), value);
		}
	}

	/// <summary>
	/// Returns the row loaded for this type, or null when no row had that type.
	/// </summary>
	public static CharacterInfoConfig GetCharacterInfoConfig(int type)
	{
		if (characterInfoMap.ContainsKey(type))
		{
			return characterInfoMap[type];
		}
		return null;
	}

	public static Dictionary<int, CharacterInfoConfig> characterInfoMap = new Dictionary<int, CharacterInfoConfig>();
}

public class CharacterInfoConfigLoader {
	public CharacterInfoConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/character_info";
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		if (textAsset != null) {
			// Clearing first means a reload replaces earlier rows instead of mixing with them.
			CharacterInfoConfig.characterInfoMap.Clear();
			initObjects(textAsset.text);
			return true;
		}
		return false;
	}

	public void initObjects(string s) {
		String delimStr = "\n";
		string[] str_line = Regex.Split(s, delimStr);
		str_line = str_line.Select(e => e.Replace("\r", String.Empty)).ToArray();
		// Index 1 holds the column names used as field names, so the text needs at least two
		// lines. The first line is never read.
		String[] classStr = str_line[1].Split('\t');
		for (int i = 2; i < str_line.Length; i++) {
			if (str_line[i].Length < 1 && i < str_line.Length - 1) {
				Debug.LogWarning("CharacterInfoConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("CharacterInfoConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			CharacterInfoConfig info = null;
			try {
				info = (CharacterInfoConfig)Activator.CreateInstance(typeof(CharacterInfoConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			if (info == null) break;
			info.initObject(classStr, data);
			// When two rows share a type, the first one read stays.
			if (!CharacterInfoConfig.characterInfoMap.ContainsKey(info.type)) {
				CharacterInfoConfig.characterInfoMap.Add(info.type, info);
			}
		}
	}
}
