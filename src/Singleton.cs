using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// The live instance of T; with none, null, or a new one on its own object when create is true.
    /// </summary>
    public static T GetSingleton(bool create)
    {
        if(!instance)instance=FindObjectOfType<T>();
        if(!instance&&create)instance=new GameObject(typeof(T).Name).AddComponent<T>();
        return instance;
    }
}
