using UnityEngine;

/// <summary>
/// Holds no state or behaviour; only the empty Unity callbacks.
/// </summary>
public class BonusManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
