/// <summary>
/// Refreshes its texts when the language changes.
/// </summary>
public interface ILanguage
{
    void OnLanguageChange();
}
