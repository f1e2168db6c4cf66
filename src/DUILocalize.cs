/*
 * On each enable, fills the Text on the same GameObject with the string for key. The string comes
 * from the localization JSON when bLocalString is set, or otherwise from DataStr's data
 * dictionary, which is skipped until initData has run. prefix and postfix are wrapped around the
 * result, and ToUpper upper-cases the whole thing.
 */
using UnityEngine;
using UnityEngine.UI;



public class DUILocalize : MonoBehaviour
{
	public bool bLocalString = true;
	public string key;
	public string prefix = string.Empty;
	public string postfix = string.Empty;
	public bool ToUpper;


	string[] replacement = null;

	void OnLocalize(bool force=false)
	{
		if (string.IsNullOrEmpty(key)) return;

		string s;

		if (bLocalString) {
			if (replacement != null) {
				s = DataStr.getLocalString (key, replacement);
			} else {
				s = DataStr.getLocalString (key);
			}
		} else {
			if (!DataStr.IsInitialized ()) {
				return;
			}
			if(replacement != null){
				s = DataStr.getString(key,replacement);
			}
			else {
				s = DataStr.getString(key);
			}
		}

		s = prefix + s + postfix;

		Text txt = GetComponent<Text> ();
		if (txt != null) {
            if (ToUpper)
            {
                txt.text = s.ToUpper();
            }
            else {
                txt.text = s;
            }
		}
	}


	/// <summary>
	/// The values take effect only on the next enable. A string[] passes as the params array, so
	/// element i fills the {i} placeholder.
	/// </summary>
	public void SetReplacement (string[] value)
	{
		replacement = value;
	}


	void OnEnable()
	{
		OnLocalize (true);
	}


}
