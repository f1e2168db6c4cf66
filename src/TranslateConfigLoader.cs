/*
 * Loads a tab-separated text resource into the static TranslateConfig.dataMap. loadConfigData
 * clears the map and passes the text to initObjects. initObjects takes column names from the
 * second line and builds one TranslateConfig from each later row. Entries are keyed by obj.ID, and
 * the first row with a given ID is the one kept.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;

public class TranslateConfigLoader
{
    public TranslateConfigLoader()
    {
    }
    //加载配置文件
    public bool loadConfigData()
    {
        String path = "config/translate";
        TextAsset configContent = (TextAsset)(Resources.Load(path));
        // When the resource is absent the map is left untouched, so entries loaded earlier stay in
        // place.
        if (configContent != null)
        {
            TranslateConfig.dataMap.Clear();
            initObjects(configContent.text);
            return true;
        }
        else
        {
            return false;
        }
    }

    // 初始化配置文件对象
    public void initObjects(String s)
    {
        String nl = "\n";
        // Splits on "\n" whatever the platform newline is, so "\r\n" and "\n" files both load;
        // any leftover "\r" is stripped next so values never end in it.
        string[] lines = Regex.Split(s, nl);
        lines = lines.Select(e => e.Replace("\r", string.Empty)).ToArray();
        //第1行：参数名称列表
        string[] columnmNames = lines[1].Split('\t');
        for (int i = 2; i < lines.Length; ++i)
        {
            // An empty last line passes this test but is still rejected by the next check, because
            // its single field is empty.
            if (lines[i].Length < 1 && i < lines.Length - 1)
            {
                //缺少数据
                Debug.LogWarning("TranslateConfig read the configuration file data failed on line " + (i + 1) + ", because the file does not match the number of data and the number of columms");
                continue;
            }
            String[] columnmValues = lines[i].Split('\t');
            // A row is kept only when its first field is non-empty; for example, "\tabc" is
            // rejected.
            if (columnmValues.Length < 1 || columnmValues[0] == null || columnmValues[0] == string.Empty)
            {
                Debug.LogWarning("TranslateConfig read the configuration file data failed on line " + (i + 1) + ", because this line of data or incomplete data length of zero");
                continue;
            }
            TranslateConfig obj = null;
            try
            {
                obj = (TranslateConfig)Activator.CreateInstance(typeof(TranslateConfig));
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            if (obj == null)
            {
                // If instance creation fails, the rest of the file is abandoned rather than
                // skipped row by row.
                break;
            }
            obj.initObject(columnmNames, columnmValues);
            // Later rows with an ID already in the map are dropped, and InitValue runs only for
            // entries that are actually added.
            if (!TranslateConfig.dataMap.ContainsKey(obj.ID))
            {
                TranslateConfig.dataMap.Add(obj.ID, obj);
                obj.InitValue();
            }
        }
    }
}
