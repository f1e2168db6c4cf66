/*
 * Reads the shop article table and indexes each row by its articletype value in a static map,
 * which is cleared on every load. Fields are filled by the base setValue, which looks them up by
 * the exact, untrimmed header text. A column therefore fills a field only when its header equals
 * the field name, such as articletype or pruductID. Rows sharing an articletype keep the first one
 * read.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Valsania.Manager;
using System.Linq;

public class ShopArticleConfig : ConfigBaseData {

	//	<c-attribute attributes="1.2.field">name="sort" var_type="int" desc="排序" des="排序"</c-attribute>
	public int articletype;
	//	<c-attribute attributes="1.2.field">name="type" var_type="int" desc="物品类型" des="物品类型"</c-attribute>
	public int type;
	//	<c-attribute attributes="1.2.field">name="pruduct_id" var_type="string" desc="内购标识" des="内购标识"</c-attribute>
	public string pruductID;
	//	<c-attribute attributes="1.2.field">name="get_number" var_type="int" desc="可获得值" des="可获得值"</c-attribute>
	public int getNumber;
	//	<c-attribute attributes="1.2.field">name="give_number" var_type="int" desc="赠送值" des="赠送值"</c-attribute>
	public int giveNumber;
	//	<c-attribute attributes="1.2.field">name="give_value" var_type="int" desc="赠送倍率" des="赠送倍率"</c-attribute>
	public int giveValue;
	//	<c-attribute attributes="1.2.field">name="pay" var_type="int" desc="价格" des="价格"</c-attribute>
	public int pay;
	//	<c-attribute attributes="1.2.field">name="adtimes" var_type="int" desc="广告次数" des="广告次数"</c-attribute>
	public int adtimes;
	//	<c-attribute attributes="1.2.field">name="name" var_type="string" lang="true" desc="物品名称" des="物品名称"</c-attribute>
	public string name;
	//	<c-attribute attributes="1.2.field">name="icon" var_type="string" desc="图标" des="图标"</c-attribute>
	public string icon;
	//	<c-attribute attributes="1.2.field">name="nameTranslateId" var_type="int" lang="true" desc="物品名称" des="物品名称"</c-attribute>
	public int nameTranslateId;

	public ShopArticleConfig()
	{
	}

	/// <summary>
	/// Keyed by articletype. A missing key means no row had that value or no load has run.
	/// </summary>
	public static Dictionary<int, ShopArticleConfig> dataMap = new Dictionary<int, ShopArticleConfig>();
}

public class ShopArticleConfigLoader {
	public ShopArticleConfigLoader() {
	}
	public bool loadConfigData() {
		string path = "config/shop_article";
		// Resources.Load returns null when no asset exists at the path. In that case the map is
		// left as it was and false is returned.
		TextAsset textAsset = (TextAsset)Resources.Load(path);
		if (textAsset != null) {
			ShopArticleConfig.dataMap.Clear();
			initObjects(textAsset.text);
			return true;
		}
		return false;
	}

	public void initObjects(string s) {
		String delimStr = "\n";
		string[] str_line = Regex.Split(s, delimStr);
		str_line = str_line.Select(e => e.Replace("\r", String.Empty)).ToArray();
		// Column names come from the second line. The first line is skipped, and data rows start
		// at the third.
		String[] classStr = str_line[1].Split('\t');
		for (int i = 2; i < str_line.Length; i++) {
			if (str_line[i].Length < 1 && i < str_line.Length - 1) {
				Debug.LogWarning("ShopArticleConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
				continue;
			}
			// Cells are split on tabs only, so a value containing a tab would shift every later
			// column.
			string[] data = str_line[i].Split('\t');
			if (data.Length < 1 || data[0] == null || data[0] == string.Empty) {
				Debug.LogWarning("ShopArticleConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
				continue;
			}
			ShopArticleConfig info = null;
			try {
				info = (ShopArticleConfig)Activator.CreateInstance(typeof(ShopArticleConfig));
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}

			if (info == null) break;
			info.initObject(classStr, data);
            // Example: rows with articletype 1, 2, 1 give two entries, and the third row is
            // dropped.
            if (!ShopArticleConfig.dataMap.ContainsKey(info.articletype))
            {
                ShopArticleConfig.dataMap.Add(info.articletype, info);
            }
		}
	}
}
