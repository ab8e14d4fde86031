/// <summary>
/// Lazily created, process-wide instance of a plain class. The first read of Instance builds it
/// with the parameterless constructor, so constructors that register handlers run on first use.
/// Classes that derive from it are reached as X.Instance as well.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new T();
            }
            return s_instance;
        }
    }
}
