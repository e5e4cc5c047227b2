using UnityEngine;

/// <summary>
/// Persistent player profile: which tutorials and rule messages have been seen, and the effect
/// played when a fight starts.
/// </summary>
public class ProfilManager : Singleton<ProfilManager>
{
    public bool titleTutoDone;
    public bool shopTutoDone;
    public bool gameTutoDone;
    public bool blackWMessageDone;
    public bool threeCardsMessageDone;
    public bool fourCardsMessageDone;
    public bool endMessageDone;

    public int currentLevel;

    public GameObject currentLightningEffect;
}
