/*
 * Gives each MonoBehaviour type one reachable instance. Instance returns a cached T, or else finds
 * one in the scene, or else creates a GameObject kept across scene loads. After the application
 * quits or any Singleton<T> is destroyed, Instance returns null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static bool shuttingDown;
    private static object _lock = new object();
    private static T instance;
    
    public static T Instance
    {
        get
        {
            if (shuttingDown) return null;
            lock (_lock)
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }

    private void OnApplicationQuit()
    {
        shuttingDown = true;
    }

    protected virtual void OnDestroy()
    {
        // The flag is static per T and is only ever set to true, so destroying one instance blocks
        // Instance for that type from then on.
        shuttingDown = true;
    }
}
