/*
 * Creates one T per type argument on the first GetInstance and returns that same instance
 * afterwards.
 */
namespace Commons.Util;

public static class Singleton<T> where T : class, new()
{
    private static T m_Instance;

    public static T GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new T();
        }

        return m_Instance;
    }
}
