/*
 * Loads per-level character stats from the tab-separated property table into a two-level static
 * map, keyed first by character type and then by level. Parsing follows the same steps as the
 * other loaders: header names come from the second line, one object is made per later line, and
 * fields are set by reflection. GetConfig reads the map and yields null when either key is absent,
 * so loadConfigData must have run first.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
public class CharacterLevelPropertyConfig : ConfigBaseData {

	public int ID;
	public string name;
	public int type;
	public int level;
	public int isMagic;
	public long hp;
	public int atk;
	public int mag;
	public int def;
	public int mag_def;
	public int crt;
	public int cost;
	public float speed;
	public int limit;
	public int cost_card;

	public CharacterLevelPropertyConfig()
	{
	}

	/// <summary>
	/// Trims key and value before the base reflection setter, so stray spaces around a header name
	/// or a number don't cause a failed field lookup or parse.
	/// </summary>
	public override bool setValue(string key, string value)
	{
		key = key.Trim();
		value = value.Trim();
		return base.setValue(key.Trim(), value);
	}

	/// <summary>
	/// Example: with rows (type 3, level 1) and (type 3, level 2), GetConfig(3, 2) returns the
	/// second row, while GetConfig(3, 5) or GetConfig(4, 1) returns null.
	/// </summary>
	public static CharacterLevelPropertyConfig GetConfig(int type, int level)
	{
		if (characterPropertyDic.ContainsKey(type))
		{
			Dictionary<int, CharacterLevelPropertyConfig> configs = characterPropertyDic[type];
			if (configs.ContainsKey(level))
			{
				return configs[level];
			}
		}
		return null;
	}

	public static Dictionary<int, Dictionary<int, CharacterLevelPropertyConfig>> characterPropertyDic = new Dictionary<int, Dictionary<int, CharacterLevelPropertyConfig>>();
}

public class CharacterPropertyConfigLoader {
	public CharacterPropertyConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/property";
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		if (textAsset != null) {
			CharacterLevelPropertyConfig.characterPropertyDic.Clear();
			initObjects(textAsset.text);
			return true;
		}
		return false;
	}

	public void initObjects(string s) {
		String delimStr = "\n";
		string[] str_line = Regex.Split(s, delimStr);
		str_line = str_line.Select(e => e.Replace("\r", String.Empty)).ToArray();
		String[] classStr = str_line[1].Split('\t');
		for (int i = 2; i < str_line.Length; i++) {
			if (str_line[i].Length < 1 && i < str_line.Length - 1) {
				Debug.LogWarning("CharacterPropertyConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("CharacterPropertyConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			CharacterLevelPropertyConfig info = null;
			try {
				info = (CharacterLevelPropertyConfig)Activator.CreateInstance(typeof(CharacterLevelPropertyConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			// A failed instance creation ends the whole parse, leaving only the rows read so far.
			if (info == null) break;
			info.initObject(classStr, data);
			// The inner map for a type is created on the first row of that type. A repeated (type,
			// level) pair keeps the first row.
			if (!CharacterLevelPropertyConfig.characterPropertyDic.ContainsKey(info.type)) {
				CharacterLevelPropertyConfig.characterPropertyDic.Add(info.type, new Dictionary<int, CharacterLevelPropertyConfig>());
			}
			Dictionary<int, CharacterLevelPropertyConfig> info2 = CharacterLevelPropertyConfig.characterPropertyDic[info.type];
			if (!info2.ContainsKey(info.level))
			{
				info2.Add(info.level, info);
			}
		}
	}
}
