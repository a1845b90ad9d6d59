/*
 * Lazy singleton base for components. Instance finds an existing T in the scene, or creates a
 * GameObject named after T and adds a T to it, then caches the result. Subclasses must implement
 * Awake.
 */
using System;
using UnityEngine;

/*
 * TSingleton
 * T : TSingleton<T> 
 * 을 상속받아야함.
 */
public abstract class TSingleton<T> : MonoBehaviour where T : TSingleton<T>
{
    private static volatile T uniqueInstance;
    private static volatile GameObject uniqueObject;

    protected TSingleton()
    {

    }

    static TSingleton()
    {

    }

    public static T Instance
    {
        get
        {
            // A destroyed cached instance compares equal to null in Unity, so the next access
            // searches for or creates an instance again.
            if (uniqueInstance == null)
            {
                System.Type type = typeof(T);

                lock (type)
                {
                    uniqueInstance = (T)FindObjectOfType(typeof(T));
                    if (uniqueInstance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        uniqueInstance = go.AddComponent<T>();
                    }
                    uniqueObject = uniqueInstance.gameObject;
                }
            }

            return uniqueInstance;
        }
    }

    protected abstract void Awake();
}
