/*
 * Dialogue box that shows one line of DialogueCharacterData at a time. Init clears the text and
 * starts the dialogue at the data's startIndex. The manager's Update then calls UpdateModule every
 * frame, and UpdateDialogue alternates between two states. In kIsDisplaying the current line is
 * written in full and the state switches to kWaitingForInput. In that state a left click moves to
 * the next line, or on the last line hands control back to Manager.DesactivateDialogue. Each
 * frame, WaitForInput also toggles tutorial overlays or the GameScene mask, based on the scene and
 * the line index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDialogueProto : MonoBehaviour
{
	[Header("Logic part")]
	public Text WholeAreaTF;
	/// <summary>
	/// Not read: each line appears in full at once.
	/// </summary>
	public float m_CharacterDisplayTime = 0.2f;
	public UIDialogueManagerProto Manager;
	/// <summary>
	/// Set to true by Init. Only while it is true does the manager call UpdateModule.
	/// </summary>
	public bool isOpen { get; private set; }

	private DialogueCharacterData m_CurrentDialogueCharacter;
	private bool m_bIsInDialogue;
	private bool m_bShouldFinishSentence;
	private int m_iCurrentDialogueIndex;
	private int m_iNbDialoguePage;
	private int m_iCurrentPageDialogueIndex;
	private int m_iCurrentChoice;
	/// <summary>
	/// Starts at kIsDisplaying, moves to kWaitingForInput after a line is written, and goes back to
	/// kIsDisplaying when a click advances the dialogue.
	/// </summary>
	private EState m_eState;
	private enum EState
    {
		kIsDisplaying,
		kWaitingForInput
	}

	Coroutine m_DisplayTextCoroutine;

	public void Init()
	{
		WholeAreaTF.text = string.Empty;
		// StartDialogue then resets the index to 0 and sets it again to startIndex, so this value
		// only matters if that reset is skipped.
		SetDialogueIndex(m_CurrentDialogueCharacter.startIndex);
		isOpen = true;
		StartDialogue();
	}

	public void UpdateModule()
	{
		if (m_bIsInDialogue)
		{
			UpdateDialogue();
		}
	}

	public void SetDialogueCharacterData(DialogueCharacterData dialogueCharacterData)
	{
		m_CurrentDialogueCharacter = dialogueCharacterData;
	}

	public void SetDialogueIndex(int index)
	{
		m_iCurrentDialogueIndex = index;
	}
	public void SetVisibleDialogueText(bool active)
	{
		if (!active)
		{
			WholeAreaTF.gameObject.SetActive(false);
			return;
		}
		WholeAreaTF.gameObject.SetActive(true);
	}

	void StartDialogue()
	{
		m_bIsInDialogue = true;
		m_iCurrentDialogueIndex = 0;
		m_iCurrentChoice = 0;
		m_eState = EState.kIsDisplaying;
		// Without data there is no line to display, so the dialogue is left at once.
		if (m_CurrentDialogueCharacter == null || m_CurrentDialogueCharacter.Dialogue.Count == 0)
        {
			Debug.LogError("No DialogueCharacter or DialogueData assigned to DialogueManager");
			m_bIsInDialogue = false;
			return;
		}
		// startIndex must be a valid position in Dialogue, because DisplayText indexes the list
		// with it directly.
		m_iCurrentDialogueIndex = m_CurrentDialogueCharacter.startIndex;
    }

	void EndDialogue()
	{
		Manager.gameObject.SetActive(false);
		m_bIsInDialogue = false;
	}

	void UpdateDialogue()
	{
        switch (m_eState)
        {
			case EState.kIsDisplaying:
				{
					DisplayText();
					break;
				}
			case EState.kWaitingForInput:
				break;
		}

		// Runs every frame in both states, so the overlay and mask calls repeat each frame, not
		// only on a click.
		WaitForInput();
	}

	void DisplayText()
	{
		var completeSentence = m_CurrentDialogueCharacter.Dialogue[m_iCurrentDialogueIndex].dialogueLine;

		WholeAreaTF.text = completeSentence;

		m_eState = EState.kWaitingForInput;
	}

	void WaitForInput()
	{
		if (SceneManager.GetActiveScene().name == "TitleScreen" && !ProfilManager.instance.titleTutoDone)
		{
			if(m_iCurrentDialogueIndex == 0)
            {
				Tuto.instance.ActivateLevel();
			} else
            {
				Tuto.instance.ActivateBattle();
			}
		}
		if (SceneManager.GetActiveScene().name == "TitleScreen" && ProfilManager.instance.titleTutoDone && !ProfilManager.instance.shopTutoDone)
		{
			if (m_iCurrentDialogueIndex == 1)
			{
				Tuto.instance.ActivateShop();
			}
			else if(m_iCurrentDialogueIndex == 2)
			{
				Tuto.instance.ActivateCoins();
			}
		}
		if(SceneManager.GetActiveScene().name == "GameScene")
        {
			if (m_iCurrentDialogueIndex == 1)
			{
				GameManager.Instance.ShowMask();
			}
			else
			{
				GameManager.Instance.HideMask();
			}
		}

		if (Input.GetMouseButtonDown(0))
		{
			switch (m_eState)
            {
				case EState.kIsDisplaying:
					// Set but never read.
					m_bShouldFinishSentence = true;
					break;
				case EState.kWaitingForInput:
					{
						if (m_iCurrentDialogueIndex == m_CurrentDialogueCharacter.Dialogue.Count - 1)
						{
							m_bIsInDialogue = false;
							Manager.DesactivateDialogue();
							break;
						}
                        m_iCurrentDialogueIndex++;
						m_eState = EState.kIsDisplaying;
						break;
					}
            }
        }
	}
}
