/*
 * Holds the selected language in a static field and saves it to PlayerPrefs under "language";
 * OnInit restores a saved choice and SetLanguage changes and saves it.
 */
using UnityEngine;

namespace Valsania.Manager
{
    public class LanguageManager
    {
        public static LanguageType Language = LanguageType.english;

        public LanguageManager()
        {
            
        }

        public void OnInit()
        {
            InitLanguage();
        }

        public void SetLanguage(LanguageType languageType)
        {
            Language = languageType;
            
            PlayerPrefs.SetInt("language",(int)languageType);
        }

        private void InitLanguage()
        {
            string key = "language";
            if (!PlayerPrefs.HasKey(key))
            {
                // On first run 1 is stored while Language keeps its initial english value.
                PlayerPrefs.SetInt(key,1);
            }
            else
            {
                Language = (LanguageType) PlayerPrefs.GetInt(key);
            }
        }
    }
}
