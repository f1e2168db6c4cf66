/*
 * Reads the level drop table into a static map keyed by ID; each row carries first and repeat soul
 * and energy amounts. loadConfigData clears the map before parsing. Rows are split like the other
 * tables and their fields set by the base reflection setter. That setter does not trim, so header
 * cells must match field names exactly.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

public class LevelDropConfig : ConfigBaseData {

	//	<c-attribute attributes="1.2.field">name="ID" var_type="int" desc="ID" des="ID"</c-attribute>
	public int ID;
	//	<c-attribute attributes="1.2.field">name="first_soul" var_type="int" desc="first_soul" des="first_soul"</c-attribute>
	public int first_soul;
	//	<c-attribute attributes="1.2.field">name="first_energy" var_type="int" desc="first_energy" des="first_energy"</c-attribute>
	public int first_energy;
	//	<c-attribute attributes="1.2.field">name="circle_soul" var_type="int" desc="circle_soul" des="circle_soul"</c-attribute>
	public int circle_soul;
	//	<c-attribute attributes="1.2.field">name="circle_energy" var_type="int" desc="circle_energy" des="circle_energy"</c-attribute>
	public int circle_energy;

	public LevelDropConfig()
	{
	}

	/// <summary>
	/// A lookup of an ID that no row had finds nothing.
	/// </summary>
	public static Dictionary<int, LevelDropConfig> dataMap = new Dictionary<int, LevelDropConfig>();
}

public class LevelDropConfigLoader {
	public LevelDropConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/level_drop";
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		if (textAsset != null) {
            LevelDropConfig.dataMap.Clear();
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
			// An empty line is skipped with a warning unless it is the last line. A trailing empty
			// line still yields no row, since its single cell is empty and the next check skips
			// it.
			if (str_line[i].Length < 1 && i < str_line.Length - 1) {
				Debug.LogWarning("LevelDropConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("LevelDropConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			LevelDropConfig info = null;
			try {
				info = (LevelDropConfig)Activator.CreateInstance(typeof(LevelDropConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			// A failed creation stops all parsing, not just this row.
			if (info == null) break;
			info.initObject(classStr, data);
			// Duplicate IDs keep the first row read.
			if (!LevelDropConfig.dataMap.ContainsKey(info.ID)) {
				LevelDropConfig.dataMap.Add(info.ID, info);
			}
		}
	}
}
