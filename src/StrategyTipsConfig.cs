/*
 * Reads the strategy tips table into a static list of rows, each carrying a content id, in file
 * order. The list is cleared on each load.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

public class StrategyTipsConfig : ConfigBaseData {

	//	<c-attribute attributes="1.2.field">name="contentid" var_type="int" desc="内容id" des="内容id"</c-attribute>
	public int contentid;

	public StrategyTipsConfig()
	{
	}

	/// <summary>
	/// Row order matches the file; nothing indexes this list by id.
	/// </summary>
	public static List<StrategyTipsConfig> dataList = new List<StrategyTipsConfig>();
}

public class StrategyTipsConfigLoader {
	public StrategyTipsConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/strategy_tips";
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		if (textAsset != null) {
            StrategyTipsConfig.dataList.Clear();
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
				Debug.LogWarning("StrategyTipsConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("StrategyTipsConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			StrategyTipsConfig info = null;
			try {
				info = (StrategyTipsConfig)Activator.CreateInstance(typeof(StrategyTipsConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			if (info == null) break;
			info.initObject(classStr, data);
            // Neither this class nor its base overrides Equals, so Contains compares references
            // and never finds a freshly created row. Every parsed row is added, duplicate content
            // ids included.
            if (!StrategyTipsConfig.dataList.Contains(info))
            {
                StrategyTipsConfig.dataList.Add(info);
            }
		}
	}
}
