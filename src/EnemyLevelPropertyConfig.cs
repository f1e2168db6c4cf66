/*
 * Loads enemy stat rows from the enemy property table and indexes them twice: propertyDic by type,
 * and sceneMap by scene type as lists. Rows are parsed like the other tables, with header names
 * from the second line and values set through the trimming setValue. GetConfig reads only
 * propertyDic and returns null for unknown types.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

public class EnemyLevelPropertyConfig : ConfigBaseData {

	public int ID;
	public string name;
	public int nameTranslateID;
	public int scenetype;
	public int type;
	public int level;
	public long hp;
	public int atk;
	public int mag;
	public int def;
	public int mag_def;
	public int crt;
	public int cost;
	public int isMagic;
	public float speed;
	public string icon;
	public string charactericon;
	public string path;
	public string dead_audio;

	/// <summary>
	/// Holds one row per type, the first one read.
	/// </summary>
	public static Dictionary<int, EnemyLevelPropertyConfig> propertyDic = new Dictionary<int, EnemyLevelPropertyConfig>();
	/// <summary>
	/// Lists every row of a scene type in file order, including rows whose type repeats.
	/// </summary>
	public static Dictionary<int, List<EnemyLevelPropertyConfig>> sceneMap = new Dictionary<int, List<EnemyLevelPropertyConfig>>();

	public EnemyLevelPropertyConfig()
	{
	}

	/// <summary>
	/// Trims key and value so padded header names or numbers still match fields and parse.
	/// </summary>
	public override bool setValue(string key, string value)
	{
		key = key.Trim();
		value = value.Trim();
		return base.setValue(key.Trim(), value);
	}

	public static EnemyLevelPropertyConfig GetConfig(int type)
	{
		if (propertyDic.ContainsKey(type))
		{
			return propertyDic[type];
		}
		return null;
	}
}

public class EnemyLevelProperyConfigLoader {
	public EnemyLevelProperyConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/enemy_property";
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		// Neither map is cleared before parsing, so rows are added to whatever the maps already
		// hold from an earlier call.
		if (textAsset != null) {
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
				Debug.LogWarning("EnemyLevelPropertyConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("EnemyLevelPropertyConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			EnemyLevelPropertyConfig info = null;
			try {
				info = (EnemyLevelPropertyConfig)Activator.CreateInstance(typeof(EnemyLevelPropertyConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			if (info == null) break;
			info.initObject(classStr, data);
			// Example: two rows with type 7 in scene 1 both go into sceneMap[1], but
			// propertyDic[7] keeps only the first.
			if (!EnemyLevelPropertyConfig.propertyDic.ContainsKey(info.type)) {
				EnemyLevelPropertyConfig.propertyDic.Add(info.type, info);
			}
			if (!EnemyLevelPropertyConfig.sceneMap.ContainsKey(info.scenetype))
			{
				EnemyLevelPropertyConfig.sceneMap.Add(info.scenetype, new List<EnemyLevelPropertyConfig>());
			}
			var list = EnemyLevelPropertyConfig.sceneMap[info.scenetype];
			list.Add(info);
		}
	}
}
