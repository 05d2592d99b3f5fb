/// <summary>
/// One lazily created instance of T, shared by every caller of GetSingleton.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T s_instance;

    public static T GetSingleton()
    {
        if (s_instance == null)
        {
            s_instance = new T();
        }
        return s_instance;
    }
}
