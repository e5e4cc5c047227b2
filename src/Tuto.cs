/*
 * Tutorial controller that registers itself with LevelManager. It starts the old man's dialogues
 * with one of three data sets and toggles pairs of highlight overlays. The dialogueInstance it
 * sets tells UIDialogueManagerProto which tutorial step to complete when the dialogue closes.
 */
using UnityEngine;

public class Tuto : Singleton<Tuto>
{
    public DialogueCharacterData dialogue;
    public DialogueCharacterData unlogue;
    public DialogueCharacterData shoplogue;
    public bool isDone;
    public UIDialogueManagerProto oldMan;
    public GameObject overlayLevel;
    public GameObject overlayBattle;
    public GameObject overlayCoins;
    public GameObject overlayShop;
    public GameObject EndScreen;

    void Start()
    {
        LevelManager.instance.tuto = this;
        // Once the tutorial is done, the old man stays hidden from the start.
        if(LevelManager.instance.tutoDone)
        {
            oldMan.gameObject.SetActive(false);
        }
    }

    public void StartDialogue()
    {
        oldMan.gameObject.SetActive(true);
        oldMan.StartDialogue(dialogue);
        // Instance 1 is the title tutorial. Closing it in TitleScreen marks it done and loads
        // GameScene.
        oldMan.dialogueInstance = 1;
    }

    public void ActivateLevel()
    {
        overlayLevel.SetActive(true);
        // The two overlays in each pair are exclusive: turning one on turns the other off.
        overlayBattle.SetActive(false);
    }

    public void ActivateBattle()
    {
        overlayLevel.SetActive(false);
        overlayBattle.SetActive(true);
    }

    public void ActivateCoins()
    {
        overlayCoins.SetActive(true);
        overlayShop.SetActive(false);
    }

    public void ActivateShop()
    {
        overlayCoins.SetActive(false);
        overlayShop.SetActive(true);
    }

    void Update()
    {
        // While the flag holds, the end screen is re-activated every frame.
        if(LevelManager.instance.EndProto && !ProfilManager.instance.endMessageDone)
        {
            EndScreen.SetActive(true);
        }
    }

    public void OldMan()
    {
        oldMan.gameObject.SetActive(true);
        // This leaves dialogueInstance as it was, so closing the dialogue completes whatever step
        // that value names.
        oldMan.StartDialogue(unlogue);
    }

    public void Dumbledore()
    {
        oldMan.gameObject.SetActive(true);
        oldMan.StartDialogue(shoplogue);
        // Instance 2 is the shop tutorial, which is marked done when the dialogue closes.
        oldMan.dialogueInstance = 2;
    }

    public void CloseDialogue()
    {
        oldMan.gameObject.SetActive(false);
        // Hiding the dialogue also records in LevelManager that the tutorial is done.
        LevelManager.instance.tutoDone = true;
    }
}
