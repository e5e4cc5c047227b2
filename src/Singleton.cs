/*
 * Generic base that stores the component in the static instance field during Awake. When
 * isPersistant is set, the first instance is kept and the object survives scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T instance;
    public bool isPersistant = false;
    public virtual void Awake()
    {
        if (isPersistant)
        {
            if (!instance)
            {
                instance = this as T;
            }
            else
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
           
        }
        else
        {
            instance = this as T;
        }
    }

}
