/// <summary>
/// Holds one character's type, name, two icon strings and three skill ids as public fields.
/// </summary>
public class CharacterItemInfo
{
    public int characterType;
    public string characterName;
    public string icon;
    public string charactericon;
    public int specialSkillId;
    public int skill1Id;
    public int skill2Id;
}
