using UnityEngine;

/// <summary>
/// Static fields are per closed generic type, so each T has its own instance and lock.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static bool shuttingDown;
    private static object _lock = new object();
    private static T instance;
    
    public static T Instance
    {
        get { return null; }
    }

    private void OnApplicationQuit()
    {
    }

    private void OnDestroy()
    {
    }
}
