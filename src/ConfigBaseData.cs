/*
 * Base class for table rows. initObject pairs each header name with the cell at the same column
 * index and calls setValue. setValue finds a public field of that name by reflection and parses
 * the text into the field's type. Subclasses override setValue to trim input or special-case a
 * column before deferring to this one.
 */
using System;
using System.Reflection;
using UnityEngine;

///<summary>
/// Configuration base class
/// </summary>
public class ConfigBaseData {
	/// <summary>
	/// Constructor
	/// </summary>
	public ConfigBaseData() {
	}
	/// <summary>
	/// Set data value
	/// </summary>
	/// <param name="key">attribute</param>
	/// <param name="value">value</param>
	/// <returns></returns>
		public virtual bool setValue(string key, string value) {
			FieldInfo feildinfo = null;
			try {
				Type type = this.GetType();
				// An unknown key leaves feildinfo null, so reading FieldType throws. The catch
				// below then logs the class, key and value and returns false.
				feildinfo = type.GetField(key);
				Type type1 = feildinfo.FieldType;

				// Numbers use the standard Parse methods. bool accepts only True/False text in any
				// case, so "1" throws and the method returns false.
				if (type1 == typeof(byte)) {
					feildinfo.SetValue(this, byte.Parse(value));
				} else if (type1 == typeof(short)) {
					feildinfo.SetValue(this, short.Parse(value));
				} else if (type1 == typeof(int)) {
					feildinfo.SetValue(this, int.Parse(value));
				} else if (type1 == typeof(long)) {
					feildinfo.SetValue(this, long.Parse(value));
				} else if (type1 == typeof(bool)) {
					feildinfo.SetValue(this, bool.Parse(value));
				} else if (type1 == typeof(float)) {
					feildinfo.SetValue(this, float.Parse(value));
				} else if (type1 == typeof(double)) {
					feildinfo.SetValue(this, double.Parse(value));
				} else if (type1 == typeof(string)) {
					feildinfo.SetValue(this, value);
				} else if (type1 == typeof(DateTime)) {
					// A bad date is caught here and only logged, so the method still returns true.
					// An unsupported field type is likewise logged and reported as true.
					try {
						feildinfo.SetValue(this, Convert.ToDateTime(value));
					}
					catch (Exception dateE) {
						Debug.LogError(dateE.ToString());
					}
				} else {
					Debug.LogError("The type is not exist :key = " + key + ", class1 = " + type1);
				}

	        return true;
	    } catch(Exception ex) {
	        Debug.LogError(this.GetType().Name + ", " + key + ", " + value  + "-------" + ex.ToString());
	    }
		return false;
	}

    /// <summary>
    /// Initialize
    /// </summary>
    /// <param name="as0">attribute collection</param>
    /// <param name="as1">data collection</param>
	public virtual void initObject(string[] as0, string[] as1) {
		for (int i = 0; i < as1.Length; i++) {
			// Empty cells are skipped, so the field keeps its default value.
			if (as1[i].Length > 0) {
				// Surrounding double quotes are removed only when the cell is longer than two
				// characters. A quoted ab becomes ab, while a bare pair of quotes stays as is.
				if (as1[i].Length > 2 && as1[i][0] == '"' && as1[i][as1[i].Length - 1] == '"') {
					as1[i] = as1[i].Substring(1, as1[i].Length - 2);
				}
				setValue(as0[i], as1[i]);
			}
		}
	}
}
