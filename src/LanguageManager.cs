using LocalModels.Bean;
using LocalModels.ModelImpl;

/// <summary>
/// 多语言: the texts of the Language_ComparisonTable table by id, in the chosen language (kept
/// across a restart, English when none was chosen).
/// </summary>
public static class LanguageManager
{
    private const string Prefs_Language = "Language";
    private static Language_ComparisonTableModelImpl s_table = new Language_ComparisonTableModelImpl();

    public static LanguageType CurLanguage
    {
        get { return (LanguageType)ModulePrefs.GetInt(Prefs_Language, (int)LanguageType.English); }
    }

    // Keeps the choice and tells the listening views (LANGUAGE_CHANGE with the LanguageType).
    public static void SetLanguage(LanguageType language)
    {
        ModulePrefs.SetInt(Prefs_Language, (int)language);
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventNameID.LANGUAGE_CHANGE, language));
    }

    public static string GetInfoByID(int id)
    {
        Language_ComparisonTable bean = s_table.GetElementById(id);
        switch (CurLanguage)
        {
            case LanguageType.Chinese:
                return bean.Chinese;
            case LanguageType.Japanese:
                return bean.Japanese;
            default:
                return bean.English;
        }
    }
}
