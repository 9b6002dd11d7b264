/*
 * A plain class with one shared instance, made on first use and reached through GetInstance.
 */
public class Singlezy<T> where T : new()
{
    private static T instance;

    public static T GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
