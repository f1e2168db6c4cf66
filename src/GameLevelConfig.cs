/*
 * Reads the game level table and builds a static map from each scene number to the list of level
 * numbers given for it; the row objects themselves are not kept. The map is cleared before each
 * load. Fields are set by the base reflection setter without trimming, so header names must match
 * scene and level exactly.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

public class GameLevelConfig : ConfigBaseData {

	//	<c-attribute attributes="1.2.field">name="scene" var_type="int" desc="场景" des="场景"</c-attribute>
	public int scene;
	//	<c-attribute attributes="1.2.field">name="level" var_type="int" desc="关卡" des="关卡"</c-attribute>
	public int level;

	public GameLevelConfig()
	{
	}

	/// <summary>
	/// Keyed by scene. Each list keeps its levels in file order, repeats included.
	/// </summary>
	public static Dictionary<int, List<int>> dataMap = new Dictionary<int, List<int>>();
}

public class GameLevelConfigLoader {
	public GameLevelConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/game_level";
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		if (textAsset != null) {
            GameLevelConfig.dataMap.Clear();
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
				Debug.LogWarning("LevelDropConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("LevelDropConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			GameLevelConfig info = null;
			try {
				info = (GameLevelConfig)Activator.CreateInstance(typeof(GameLevelConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			if (info == null) break;
			info.initObject(classStr, data);
            // Example: rows (scene 1, level 1), (scene 1, level 2) and (scene 2, level 1) give
            // dataMap[1] = [1, 2] and dataMap[2] = [1].
            if(!GameLevelConfig.dataMap.ContainsKey(info.scene))
            {
                GameLevelConfig.dataMap.Add(info.scene, new List<int>());
            }
            var list = GameLevelConfig.dataMap[info.scene];
            list.Add(info.level);
		}
	}
}
