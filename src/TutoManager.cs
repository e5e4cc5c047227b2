using UnityEngine;

/// <summary>
/// Persistent holder of the game scene's dialogues, opened by GameManager.StartDialogue.
/// </summary>
public class TutoManager : Singleton<TutoManager>
{
    public DialogueCharacterData tutoGame;
    public DialogueCharacterData tutoBlackandWhite;
    public DialogueCharacterData tutoThreeCards;
    public DialogueCharacterData tutoFourCards;
}
