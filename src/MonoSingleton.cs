/*
 * Gives each subclass T one lazily created GameObject carrying T, kept across scene loads. Only
 * the accessor fills the cached reference, and quitting the application clears it.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance = null;

    public static T instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject(typeof(T).ToString()).AddComponent<T>();

                DontDestroyOnLoad(m_Instance);
            }

            return m_Instance;
        }
    }

    private void OnApplicationQuit()
    {
        m_Instance = null;
        DestroyObject(gameObject);
    }
}
