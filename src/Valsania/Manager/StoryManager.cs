/*
 * Reads and writes story-passed flags in PlayerPrefs under story_ plus the enum name, and builds
 * StoryItem objects with translated text.
 */
using UnityEngine;

namespace Valsania.Manager
{
    public class StoryManager
    {
        public StoryManager()
        {

        }

        public bool IsPass(StoryType storyType)
        {
            // Keys use the enum member's name, so renaming a StoryType member loses its saved
            // flag; a missing key or a stored 0 means not passed, and any other value means
            // passed.
            string storyKey = "story_" + storyType.ToString();
            if (PlayerPrefs.HasKey(storyKey))
            {
                int _value = PlayerPrefs.GetInt(storyKey);
                if(_value == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        public void SetPass(StoryType storyType)
        {
            string storyKey = "story_" + storyType.ToString();
            PlayerPrefs.SetInt(storyKey, 1);
        }

        // 创建剧情
        public StoryItem CreateStoryItem(int characterType, bool isEnemy, int contentTranslateId)
        {
            StoryItem storyItem = new StoryItem();
            storyItem.characterType = characterType;
            storyItem.isEnemy = isEnemy;
            // The content is looked up by translation id once, when the item is created.
            storyItem.content = TranslateConfig.GetLValue(contentTranslateId);
            return storyItem;
        }
    }
}
