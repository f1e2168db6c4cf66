/*
 * Serves UI strings from two sources: a bundled localization JSON, loaded on demand from Resources
 * and keyed by app language, and a nested data dictionary handed in through initData and read by
 * dotted keys. Both are reached through a lazily created singleton behind static methods. A lookup
 * that misses returns the key prefixed with "@_". The overloads that take arguments then fill {0},
 * {1} placeholders.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class DataLocalStrVO
{
	//localStrings.root.en.xxxx
	public Dictionary<string, Dictionary<string, string>> root;

}

public class DataStr{
    private string _tipCtx;

    static DataStr _instance;

	protected DataLocalStrVO localStrings;
    #region static
    public static bool IsInitialized()
	{
		return instance.inited;
	}

	public static void initData(Dictionary<string, object> data)
	{
		instance._initData(data);
	}

	public static string getStringWithSymbol(string key,string s = ":")
	{
		return getString (key)+s;
	}

	public static string getString(string key)
	{
		// This reads _instance rather than the instance property, so no singleton is created;
		// before any initData call the result is "@_"+key.
		if (_instance == null) {
			return "@_"+key;
		}

		return _instance._getString(key);
	}

	public static string getString(string key,params object[] vars){

		string str = DataStr.getString (key);
		int i = 0;
        if (vars != null)
        {
            // A null argument is skipped without advancing the index, so for vars ("a", null, "b")
            // "{0}" becomes a and "{1}" becomes b.
            foreach (var item in vars)
            {
                if (item != null)
                {
                    str = str.Replace("{" + i + "}", item.ToString());
                    i++;
                }
                else
                {
                    Debug.LogWarning("getString var[" + i + "]  is null!");
                }
            }
        }
		return str;

	}

	public static string formatString(string str,params object[] vars)
	{
		string rs = str;
		int i = 0;
		// Unlike getString, a null argument still uses its slot and writes the text "null".
		foreach (var item in vars) {
            string temp;
            if (item == null)
            {
                temp = "null";
            }
            else {
                temp = item.ToString();
            }
			rs = rs.Replace ("{" + i + "}", temp);
			i++;
		}
		return rs;
	}

	public static string getLocalString(string key)
	{
        if (DataStr.instance != null) {
            return _instance._getLocalString(key);
        }
		return string.Empty;
	}

	//{0},{1}
	public static string getLocalString(string key,params object[] vars){
		string str = getLocalString(key);
		int i = 0;
		if (vars != null) {
			foreach (var item in vars) {
				str = str.Replace ("{" + i + "}", item.ToString());
				i++;
			}
		}
		return str;
	}

    #endregion

	protected static DataStr instance{
		get{
			if(_instance == null)
				_instance = new DataStr();
			return _instance;
		}
	}

	protected bool inited
	{
		get{return _inited;}
	}

	public string _getLocalString(string key)
	{
        if (localStrings == null)
        {

            TextAsset jsonFile = Resources.Load("Localization/LocalizationStrings", typeof(TextAsset)) as TextAsset;

            if (jsonFile == null)
            {

                Debug.Log("fuck, I can not get local string files: ");
                return key;
            }


            localStrings = JsonReader.Deserialize<DataLocalStrVO>(jsonFile.text);

        }
		if (localStrings != null && localStrings.root != null) 
		{
			
			string lang = SystemLanguage.GetAppLanguage ();

			// The app language is tried first, then English; a key absent under "fr" but present
			// under "en" returns the English text.
			if (localStrings.root.ContainsKey(lang) && localStrings.root[lang].ContainsKey(key))
			{
				return localStrings.root[lang][key];
			}
            else if (lang != "en")
            {
                lang = "en";
				if (localStrings.root.ContainsKey(lang) && localStrings.root[lang].ContainsKey(key))
				{
					return localStrings.root[lang][key];
				}
            }
		}
		return "@_" + key;
	}


	protected DataStr(){}
	protected bool _inited = false;
	//得到的json字段
	protected Dictionary<string,object> dict;

	protected void _initData(Dictionary<string, object> data)
	{
		dict = data;
		_inited = true;
	}

	private string tip{
        get { return _tipCtx; }
        set { _tipCtx = value; }
	}

	protected string _getString(string key)
	{
        var def = "@_" + key;

		// Walks the dotted key one level per segment: with dict {"ui": {"title": "Hello"}},
		// "ui.title" returns Hello. A null value, a non-string leaf, a missing segment, a key that
		// ends on a nested dictionary, or no data yet (dict null) all give "@_"+key, and tip
		// records which case was hit.
		string[] keys = key.Split (new char[]{ '.' });
		Dictionary<string,object> tmp = dict;
		object o;
		foreach(string k in keys){

			if(tmp != null && tmp.TryGetValue(k,out o)){
				if(o == null)
				{
					tip = "key: "+ key +"\tvalue: null ";
					return def;
				}
				var type = o.GetType();
				var subType = typeof(Dictionary<string,object>);
				if(type == subType)
				{
					tmp = (Dictionary<string,object>)o;
					continue;
				}
				else if(type == typeof(string))
				{
					tip = "key: "+ key +"\tvalue: "+ o;
					return o.ToString();

				}
				else
				{
					tip = "key: "+ key +"\tvalue: unknown object ";
					return def;
				}
			}
			else
			{
				break;
			}
		}
		tip = "key: "+ key +"\tvalue: not match";

		return def;
	}


}
