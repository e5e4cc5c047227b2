/*
 * Dialogue asset holding an ordered list of lines, each tagged as plain dialogue or a choice, plus
 * a startIndex.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DialogueData", menuName = "Dialogue/Data")]
public class DialogueCharacterData : ScriptableObject
{
    [System.Serializable]
    public struct Lines
    {
        public string dialogueLine;

        public enum type
        {
            Dialogue,
            Choice
        }
        public type dialogueType;
    }

    public List<Lines> Dialogue;

    public int startIndex;
}
