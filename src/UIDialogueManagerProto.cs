/*
 * Owns the dialogue module and drives it each frame while it is open. It starts dialogues from
 * DialogueCharacterData. When a dialogue ends, DesactivateDialogue reads the scene name cached at
 * Awake together with dialogueInstance, then sets the matching ProfilManager tutorial or message
 * flag and calls Tuto or GameManager to close the related UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIDialogueManagerProto : MonoBehaviour
{
	public UIDialogueProto module;
	private Scene scene;
    public static UIDialogueManagerProto instance;
	public int dialogueInstance;

	private void Awake()
	{
		// A duplicate is destroyed and leaves instance to the first object.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		// The manager starts hidden and only becomes active through StartDialogue.
		gameObject.SetActive(false);
		// Cached once, so DesactivateDialogue branches on the scene that was active when this
		// object woke.
		scene = SceneManager.GetActiveScene();
    }

	void Start()
	{
    }

	void Update()
	{
		if (module.isOpen)
		{
			module.UpdateModule();
		}
	}

	/// <summary>
	/// The manager and the module are both activated before the data is set, and Init needs that
	/// data to be present.
	/// </summary>
	public void StartDialogue(DialogueCharacterData dialogueData)
    {
        gameObject.SetActive(true);
        module.gameObject.SetActive(true);
        module.SetDialogueCharacterData(dialogueData);
		module.Init();
    }

	/// <summary>
	/// Each flag is set only once. For example, instance 3 in GameScene closes the game dialogue
	/// only while gameTutoDone is still false.
	/// </summary>
	public void DesactivateDialogue()
	{
		module.gameObject.SetActive(false);
		string sceneName = scene.name;
		if (sceneName == "TitleScreen")
		{
			Tuto.instance.CloseDialogue();
			if (!ProfilManager.instance.titleTutoDone && dialogueInstance == 1)
			{
				ProfilManager.instance.titleTutoDone = true;
				LevelManager.instance.isTuto = true;
                // Loading the scene ends the title tutorial. The check for instance 2 below still
                // runs in this call.
                SceneManager.LoadScene("GameScene");
			}
			if (ProfilManager.instance.titleTutoDone && !ProfilManager.instance.shopTutoDone && dialogueInstance == 2)
			{
				ProfilManager.instance.shopTutoDone = true;
			}
		}
		if (sceneName == "GameScene")
		{
			if(!ProfilManager.instance.gameTutoDone && dialogueInstance == 3)
			{
				GameManager.Instance.CloseDialogue();
				ProfilManager.instance.gameTutoDone = true;
			}
			if (!ProfilManager.instance.blackWMessageDone && dialogueInstance == 4)
            {
				GameManager.Instance.CloseBW();
				ProfilManager.instance.blackWMessageDone = true;
			}
			if (!ProfilManager.instance.threeCardsMessageDone && dialogueInstance == 5)
			{
				GameManager.Instance.CloseBW();
				ProfilManager.instance.threeCardsMessageDone = true;
			}
			if (!ProfilManager.instance.fourCardsMessageDone && dialogueInstance == 6)
			{
				GameManager.Instance.CloseBW();
				ProfilManager.instance.fourCardsMessageDone = true;
			}
		}
	}
}
