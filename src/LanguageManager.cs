using LocalModels.ModelImpl;

/// <summary>
/// 多语言: the texts of the Language_ComparisonTable table by id.
/// </summary>
public static class LanguageManager
{
    private static Language_ComparisonTableModelImpl s_table = new Language_ComparisonTableModelImpl();

    public static string GetInfoByID(int id)
    {
        return s_table.GetElementById(id).text;
    }
}
