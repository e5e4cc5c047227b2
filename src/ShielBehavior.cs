using UnityEngine;

/// <summary>
/// One shield icon; Explode breaks it and hides it.
/// </summary>
public class ShielBehavior : MonoBehaviour
{
    public void Explode()
    {
        gameObject.SetActive(false);
    }
}
