/// <summary>
/// Names eleven languages, from chinese at 0 to spanish at 10.
/// </summary>
public enum LanguageType
{
    chinese,
    english,
    fanwen,
    japanese,
    germany,
    korea,
    italy,
    russian,
    portuguese,
    france,
    spanish,
}
