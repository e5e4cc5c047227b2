using UnityEngine;

/// <summary>
/// The level map; remembers the level button picked last.
/// </summary>
public class MapScript : MonoBehaviour
{
    public CustomLevelButton selectedLevel;
}
