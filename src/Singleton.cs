using UnityEngine;

/// <summary>
/// Holds one static instance per derived type; only persistent objects keep the first instance and
/// survive scene loads.
/// </summary>
public class Singleton<Instance> : MonoBehaviour where Instance : Singleton<Instance>
{
    public static Instance instance;
    public bool isPersistant = false;
    public virtual void Awake()
    {
        if (isPersistant)
        {
            if (!instance)
            {
                instance = this as Instance;
            }
            else
            {
                // Destroy runs at the end of the frame, so DontDestroyOnLoad below still applies
                // to the duplicate before it goes.
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
           
        }
        else
        {
            // Non-persistent copies overwrite the instance, so the last one to wake wins.
            instance = this as Instance;
        }
    }

}
