/*
 * Holds one growing string that values are appended to and later read back from in the same order.
 * Each Set call appends the value's text with a trailing comma, and each mark is appended with no
 * comma. Each Get call parses and removes the text up to the first comma. No names or types are
 * stored, so writer and reader have to agree on the exact sequence.
 */
using UnityEngine;
using System;
using System.Globalization;
/// <summary>
/// 这个类替JSON格式，数据传输后不需要再读解析，
/// 传输的字符串结构依次根据字符串读取结构放入(Int，Float，Bool，String) 再读出来。
/// 
/// </summary>
public class StringBuffer
{
    private string _data = string.Empty;//字符串数据

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data"></param>
    public StringBuffer(string data)
    {
        _data = data;
    }

    /// <summary>
    /// 取出数据
    /// </summary>
    /// <returns></returns>
    public string GetData()
    {
        return _data;
    }

    /// <summary>
    /// 存Int标记
    /// </summary>
    /// <param name="param"></param>
    public void SetInt(int param)
    {
        _data += param.ToString() + ",";
    }

    /// <summary>
    /// 存Float标记
    /// </summary>
    /// <param name="param"></param>
    public void SetFloat(float param)
    {
        // Invariant culture keeps the decimal separator a period, so 1.5 is never written as 1,5,
        // which would split into two fields. GetFloat parses with the same culture.
        _data += param.ToString(CultureInfo.InvariantCulture) + ",";
    }

    /// <summary>
    /// 存Boolean标记
    /// </summary>
    /// <param name="param"></param>
    public void SetBool(bool param)
    {
        _data += param.ToString() + ",";
    }

    /// <summary>
    /// 存String标记
    /// </summary>
    /// <param name="param"></param>
    public void SetString(string param)
    {
        _data += param + ",";
    }

    /// <summary>
    /// 存分隔符标记
    /// </summary>
    /// <param name="mark"></param>
    public void SetMark(string mark)
    {
        // Marks get no comma, so a reader steps over each one-character mark with Jump before the
        // next Get.
        _data += mark;
    }

    /// <summary>
    /// 跳过一个字符
    /// </summary>
    public void Jump()
    {
        _data = _data.Substring(1);
    }

    /// <summary>
    /// 取Int数据
    /// </summary>
    /// <returns></returns>
    public int GetInt()
    {
        // With no comma left, nothing is consumed and 0 is returned. A comma at the very start
        // counts as an empty field, which is consumed and read as 0. Example: for "12,7," this
        // returns 12 and leaves "7,".
        int index = _data.IndexOf(',');
        if (index < 0)
        {
            return 0;
        }
        else if (index == 0)
        {
            _data = _data.Substring(1);
            return 0;
        }
        else
        {
            string sub = _data.Substring(0, index);
            _data = _data.Substring(index + 1);
            int param = int.Parse(sub);
            return param;
        }
    }

    public float GetFloat()
    {
        int index = _data.IndexOf(',');

        if (index < 0)
        {
            return 0.0f;
        }
        else if (index == 0)
        {
            _data = _data.Substring(1);
            return 0.0f;
        }
        else
        {
            string sub = _data.Substring(0, index);
            _data = _data.Substring(index + 1);
            float param = float.Parse(sub, CultureInfo.InvariantCulture);
            return param;
        }
    }

    public bool GetBool()
    {
        int index = _data.IndexOf(',');

        if (index < 0)
        {
            return false;
        }
        else if (index == 0)
        {
            _data = _data.Substring(1);
            return false;
        }
        else
        {
            string sub = _data.Substring(0, index);
            _data = _data.Substring(index + 1);
            bool param = bool.Parse(sub);
            return param;
        }
    }

    public string GetString()
    {
        // An empty string written by SetString is stored as a lone comma, and it reads back here
        // as empty through the second branch.
        int index = _data.IndexOf(',');

        if (index < 0)
        {
            return string.Empty;
        }
        else if (index == 0)
        {
            _data = _data.Substring(1);
            return string.Empty;
        }
        else
        {
            string param = _data.Substring(0, index);
            _data = _data.Substring(index + 1);
            return param;
        }
    }

}
