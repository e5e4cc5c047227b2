/*
 * Runs one battle scene as a series of rounds: each round spawns an enemy spell card and a hand of
 * player cards, and a timer counts toward this level's limit. A played card goes to Result, which
 * records win or loss and launches the effect. MasterCheck then routes, after a 0.2 second delay,
 * to CheckBoss, BossResult or CheckClean. Those end in CleanUp, which either starts the next round
 * through SetUp or shows the end screen. All level data is read from LevelManager.instance at
 * currentLevel, so that object must exist before Awake runs. The win flag, the shield and combo
 * counts, CanStartTimer and the enemy references are shared by all these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set to the first manager that wakes; OnDestroy clears it so the next scene's manager can
    /// take the slot.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Card prefabs carrying a SpellCard. SpawnCard reads entries 0 to 5 by fixed index, so the
    /// list needs at least six, in the order those indexes expect.
    /// </summary>
    public List<GameObject> SpellList;
    /// <summary>
    /// Indexed first by hand size minus one, then by slot, so a three-card hand uses
    /// tutoArrow[2].gameObjects[0..2].
    /// </summary>
    public List<ListGameObject> tutoArrow;
    /// <summary>
    /// Spawn points, indexed the same way as tutoArrow: a hand of four is placed at
    /// Slots[3].transforms[0..3].
    /// </summary>
    public List<ListTransform> Slots;

    [HideInInspector]
    public int bonusNumCard = 0;
    

    public int basicNumCard;

    public Transform enemySlot;
    

    public Text UiCOmbos;
    public Image UiTimer;
    public List<Image> UiLife;

    public GameObject enemyDead;
    public GameObject Bad, Good;
    GameObject feedBack;

    

    public bool isTuto;

    /// <summary>
    /// Round length in seconds, since timer grows by Time.deltaTime; Awake and each SetUp reload it
    /// from the level data.
    /// </summary>
    private float TimerMaxValue;
    /// <summary>
    /// Seconds elapsed in the current round; SetUp and SetUpBossLifeBar reset it to zero.
    /// </summary>
    public float timer;
    public float TimerMinMaxValue;
    public float TimerMaxMaxValue;

    public int MaxCurrencyGain;

    public bool HasUsedBonus = false ;

    /// <summary>
    /// Starts at 1 and rises by one on each non-boss win; UpdateUI prints it against the level's
    /// target.
    /// </summary>
    public int currentCombos;
    /// <summary>
    /// Player lives. Starts at ShieldMax and may go below zero, which ends the game, so UiLife
    /// needs at least ShieldMax icons.
    /// </summary>
    public int currentShield;
    public int ShieldMax;
    /// <summary>
    /// The current enemy card; OldEnemy keeps the previous one so SetUp can avoid repeating its
    /// type.
    /// </summary>
    SpellCard enemy;
    SpellCard OldEnemy;
    List<SpellCard> handCards;

    public AnimationCurve currencyRte;

    /// <summary>
    /// Extra seconds added to the next round's limit only; SetUp consumes it and sets it back to
    /// zero.
    /// </summary>
    public float timeBoost;

    /// <summary>
    /// Gates the timer in Update. Result clears it when a card is played, and SetUp sets it again
    /// unless a rule dialogue is open.
    /// </summary>
    public bool CanStartTimer;

    public InventoryManager spellSlot;

    public Transform targetAlly, lightningEffectPos;
    public Transform targetEnemy;

    /// <summary>
    /// Outcome of the last played card, written by Result and read later by MasterCheck and
    /// ExplodeShield.
    /// </summary>
    bool win;
    public bool loose;
    public GameObject WinLooseScreen;
    public GameObject TutoText;

    public TargetEnemyBehavior targetImage;

    public GameObject mask;

    [Header("Boss")]
    public int BossCurrencyDrop;
    public List<Image> UIBossShield;
    public bool isBossFight = false;
    public Image bossLife;
    public int BossShield;// La n'existe que pour les boss
    public float iBossLife;
    public float lifeRemovedFromBoss;
    public int iBossLifeMax;
    /// <summary>
    /// True while the boss life phase runs; SetUp then skips the boss setup, and a timeout costs no
    /// shield.
    /// </summary>
    public bool LifeUP = false;

    /// <summary>
    /// Set while a rule dialogue from StartDialogue is open, so SetUp leaves the timer off until
    /// CloseBW.
    /// </summary>
    bool isInDialogue;
    
    #region Intern Func

    /// <summary>
    /// Initializes round state from the level data before the first SetUp.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        currentShield = ShieldMax;
        currentCombos = 1;
        TimerMaxValue = LevelManager.instance.timeMax[LevelManager.instance.currentLevel];
        // Boss values are loaded only on boss levels; on other levels they keep their Inspector
        // values.
        if (LevelManager.instance.hasBoss[LevelManager.instance.currentLevel])
        {
            BossShield = LevelManager.instance.bossShield[LevelManager.instance.currentLevel];
            iBossLifeMax = LevelManager.instance.bossLifeMax[LevelManager.instance.currentLevel];
            iBossLife = iBossLifeMax;
        }
        bonusNumCard = 0;
        // Draws the combo text and life icons before the first round starts.
        UpdateUI();

        if (ProfilManager.instance.currentLightningEffect != null)
            Instantiate(ProfilManager.instance.currentLightningEffect, lightningEffectPos.position, Quaternion.identity);
        isTuto = LevelManager.instance.isTuto;
    }

    private void Start()
    {
        // A tutorial whose game tutorial is not done stops here; its first round then comes from
        // CloseDialogue.
        StartDialogue();
        if(isTuto && !ProfilManager.instance.gameTutoDone)  return;
        SetUp();
    }

    #endregion

    #region SetUpMasterMind
    
    /// <summary>
    /// Shows at most one intro dialogue per rule the player has not seen yet. In the non-tutorial
    /// branches the timer is held until CloseBW clears isInDialogue.
    /// </summary>
    public void StartDialogue()
    {
        if (isTuto)
        {
            TutoText.SetActive(true);
            TutoText.GetComponent<UIDialogueManagerProto>().StartDialogue(TutoManager.instance.tutoGame);
            TutoText.GetComponent<UIDialogueManagerProto>().dialogueInstance = 3;
        }
        
        if (!isTuto && LevelManager.instance.levelRules[LevelManager.instance.currentLevel] == LevelManager.GameRules.BlackAndWhite && !ProfilManager.instance.blackWMessageDone)
        {
            TutoText.SetActive(true);
            TutoText.GetComponent<UIDialogueManagerProto>().StartDialogue(TutoManager.instance.tutoBlackandWhite);
            TutoText.GetComponent<UIDialogueManagerProto>().dialogueInstance = 4;
            isInDialogue = true;
            CanStartTimer = false;
        }
        // A level with both black and white rules and an unseen card-count message shows the
        // black and white one first; the card-count one waits for a later visit.
        else if (!isTuto && LevelManager.instance.cardByLevel[LevelManager.instance.currentLevel] == 3 && !ProfilManager.instance.threeCardsMessageDone)
        {
            TutoText.SetActive(true);
            TutoText.GetComponent<UIDialogueManagerProto>().StartDialogue(TutoManager.instance.tutoThreeCards);
            TutoText.GetComponent<UIDialogueManagerProto>().dialogueInstance = 5;
            isInDialogue = true;
            CanStartTimer = false;
        }
        else if (!isTuto && LevelManager.instance.cardByLevel[LevelManager.instance.currentLevel] == 4 && !ProfilManager.instance.fourCardsMessageDone)
        {
            TutoText.SetActive(true);
            TutoText.GetComponent<UIDialogueManagerProto>().StartDialogue(TutoManager.instance.tutoFourCards);
            TutoText.GetComponent<UIDialogueManagerProto>().dialogueInstance = 6;
            isInDialogue = true;
            CanStartTimer = false;
        }
    }

    public void ShowMask()
    {
        mask.SetActive(true);
    }

    public void HideMask()
    {
        mask.SetActive(false);
    }

    /// <summary>
    /// Closes the tutorial text and starts the first round, which Start skipped for this case.
    /// </summary>
    public void CloseDialogue()
    {
        TutoText.SetActive(false);
        SetUp();
    }

    /// <summary>
    /// Unlike CloseDialogue, this does not call SetUp, because Start has already run it; it only
    /// releases the timer that SetUp left off.
    /// </summary>
    public void CloseBW()
    {
        isInDialogue = false;
        TutoText.SetActive(false);
        CanStartTimer = true;
    }
    
    /// <summary>
    /// Prepares one round: resets the target image and timer, spawns a new enemy and starts the
    /// coroutine that deals the hand.
    /// </summary>
    public void SetUp()
    {
        if (VFXManager.Instance != null)
        VFXManager.Instance.ResetColllider(targetAlly.gameObject, targetEnemy.gameObject);
        // Outside boss fights the target image switches between its two looks each round, driven
        // by the gob flag.
        if (targetImage.gob && !isBossFight)
        {
            targetImage.Skeletor();
        }
        else if (!isBossFight && !targetImage.gob)
        {
            targetImage.Goblin();
        }

        // A boost bought last round adds to this level's max time for this round only; it is
        // cleared further down.
        TimerMaxValue = LevelManager.instance.timeMax[LevelManager.instance.currentLevel] + timeBoost;
        timer = 0;
        // The bonus slot is shown only while the inventory holds at least one bonus.
        if (Inventory.Instance.bonusList.Count > 0)
        {
            spellSlot.gameObject.SetActive(true);
        }

        CanStartTimer = false;
        
        // Boss visuals and shield icons are set only before the life phase; once LifeUP is set
        // they are left alone.
        if (isBossFight && LifeUP == false)
        {
            targetImage.BossFight();
            UpdateBossLife();
        }


        // Redraws until the type differs from the previous enemy's, so two rounds in a row never
        // face the same type.
        int random = Random.Range(0, SpellList.Count);
        if (OldEnemy != null)
        {
            while (OldEnemy.spellType == SpellList[random].GetComponent<SpellCard>().spellType)
            {
                random = Random.Range(0, SpellList.Count);
            }
        }
        
        GameObject newObject = Instantiate(SpellList[random], enemySlot.position, Quaternion.identity);
        enemy = newObject.GetComponent<SpellCard>();
        if (LevelManager.instance.levelRules[LevelManager.instance.currentLevel] == LevelManager.GameRules.BlackAndWhite)
        {
            enemy.SwitchSprite(enemy.blackAndWhiteSprite);
        }
        OldEnemy = enemy;
        // The enemy card's collider is switched off; the tutorial uses the same call to lock hand
        // cards that are not the counter.
        enemy.DesactivateCollider();
        win = false;

        // SpawnCard runs as a coroutine, so the lines below run before the hand is fully dealt.
        StartCoroutine(SpawnCard(LevelManager.instance.cardByLevel[LevelManager.instance.currentLevel]));

        timeBoost = 0;
        // Lets the bonus slot stay visible again, since Update hides it each frame while this is
        // set.
        HasUsedBonus = false;
        if(!isInDialogue)
        CanStartTimer = true;
    }

    /// <summary>
    /// Only acts in the boss life phase: it shows the boss life bar and restarts the timer from
    /// zero without dealing new cards.
    /// </summary>
    void SetUpBossLifeBar()
    {
        if (LifeUP)
        {
            bossLife.gameObject.SetActive(true);
            timer = 0;
            CanStartTimer = true;
        }
    }

    /// <summary>
    /// Deals numCard cards of distinct types, one per slot. A draw whose type is already in the
    /// hand decrements i, so the same slot is drawn again. If no earlier card counters the enemy,
    /// the last slot is given a fixed SpellList index chosen by the enemy's type. Example: a
    /// three-card hand against a Fire enemy where neither first card turned out Water gets
    /// SpellList[1] in slot 2. The zero-second wait places each card on a later frame.
    /// </summary>
    IEnumerator SpawnCard( int numCard)
    {
        bool isEnemyKillable = false;
        bool Retry = false;
        bool isUnique = true;
        handCards = new List<SpellCard>();
        for (int i = 0; i < numCard; i++)
        {
            isUnique = true;
            int random = Random.Range(0, SpellList.Count);
            // Applies only to the final slot and only while no counter has been dealt yet.
            if (!isEnemyKillable && i == numCard - 1)
            {
                switch (enemy.spellType)
                {
                    case SpellCard.SpellType.Fire:
                        random = 1;
                        break;
                    case SpellCard.SpellType.Water:
                        random = 3;
                        break;

                    case SpellCard.SpellType.Earth:
                        random = 5;
                        break;

                    case SpellCard.SpellType.Air:
                        random = 2;
                        break;
                    case SpellCard.SpellType.Plant:
                        random = 0;
                        break;
                    case SpellCard.SpellType.Poison:
                        random = 4;
                        break;
                }
            }

            // Checks the draw against every card already in the hand. The first match stops the
            // check, and the decrement of i cancels the loop's increment.
            if(i != 0)
            {
                for (int c = 0; c < i; c++)
                {
                    
                    if (SpellList[random].GetComponent<SpellCard>().spellType == handCards[c].spellType)
                    {
                        Retry = true;
                    }
                    if (Retry)
                    {
                        Retry = false;
                        isUnique = false;
                        i--;
                        break;
                    }
                }
            }
            
            if (isUnique)
            {
                yield return new WaitForSeconds(0);
                GameObject card = Instantiate(SpellList[random], Slots[numCard-1].transforms[i].position, Quaternion.identity);
                if (LevelManager.instance.levelRules[LevelManager.instance.currentLevel] == LevelManager.GameRules.BlackAndWhite)
                {
                    card.GetComponent<SpellCard>().SwitchSprite(card.GetComponent<SpellCard>().blackAndWhiteSprite);
                }
                    handCards.Add(card.GetComponent<SpellCard>());
                // Flags the first card that counters the enemy, using the same pairs Result uses,
                // for example Water against Fire. In the tutorial, an arrow marks its slot.
                switch (enemy.spellType)
                {
                    case SpellCard.SpellType.Fire:
                        if (card.GetComponent<SpellCard>().spellType == SpellCard.SpellType.Water && !isEnemyKillable)
                        {
                            isEnemyKillable = true;
                            if (isTuto)
                                tutoArrow[numCard-1].gameObjects[i].SetActive(true);
                        }
                        break;
                    case SpellCard.SpellType.Water:
                        if (card.GetComponent<SpellCard>().spellType == SpellCard.SpellType.Air && !isEnemyKillable)
                        {
                            isEnemyKillable = true;
                            if (isTuto)
                                tutoArrow[numCard - 1].gameObjects[i].SetActive(true);
                        }
                        break;
                    case SpellCard.SpellType.Plant:
                        if (card.GetComponent<SpellCard>().spellType == SpellCard.SpellType.Fire && !isEnemyKillable)
                        {
                            isEnemyKillable = true;
                            if (isTuto)
                                tutoArrow[numCard - 1].gameObjects[i].SetActive(true);
                        }
                        break;
                    case SpellCard.SpellType.Poison:
                        if (card.GetComponent<SpellCard>().spellType == SpellCard.SpellType.Plant && !isEnemyKillable)
                        {
                            isEnemyKillable = true;
                            if (isTuto)
                                tutoArrow[numCard - 1].gameObjects[i].SetActive(true);
                        }
                        break;
                    case SpellCard.SpellType.Earth:
                        if (card.GetComponent<SpellCard>().spellType == SpellCard.SpellType.Poison && !isEnemyKillable)
                        {
                            isEnemyKillable = true;
                            if (isTuto)
                                tutoArrow[numCard - 1].gameObjects[i].SetActive(true);
                        }
                        break;
                    case SpellCard.SpellType.Air:
                        if (card.GetComponent<SpellCard>().spellType == SpellCard.SpellType.Earth && !isEnemyKillable)
                        {
                            isEnemyKillable = true;
                            if (isTuto)
                                tutoArrow[numCard - 1].gameObjects[i].SetActive(true);
                        }
                        break;
                }

                // In the tutorial, cards dealt before the counter are locked, while cards after it
                // stay playable.
                if (isTuto && !isEnemyKillable)
                {
                    card.GetComponent<SpellCard>().DesactivateCollider();
                }
            }
        }
    }

    #endregion
    
    #region GameLoop
    
    /// <summary>
    /// Shows the first BossShield shield icons and hides the rest. Example: 2 shields and 4 icons
    /// leave icons 0 and 1 on and 2 and 3 off. A negative count matches neither branch and leaves
    /// the icons as they were.
    /// </summary>
    void UpdateBossLife()
    {
        if (BossShield == 0 || !isBossFight)
        {
            for (int c = 0; c < UIBossShield.Count; c++)
            {
                UIBossShield[c].gameObject.SetActive(false);
            }
        }

        else if (BossShield > 0)
        {
            
            for (int i = 0; i < BossShield; i++)
            {
                UIBossShield[i].gameObject.SetActive(true);
            }
            for (int i = BossShield; i < UIBossShield.Count; i++)
            {
                UIBossShield[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles one played card. It locks the card, stops the timer, plays its sound, then compares
    /// its type with the enemy's. The counters are Water over Fire, Air over Water, Poison over
    /// Earth, Plant over Poison, Fire over Plant and Earth over Air. A counter sends the played
    /// card's effect with the targets in one order and sets win. Any other card sends the enemy's
    /// effect with the targets reversed. Shields are not touched here; ExplodeShield and
    /// MasterCheck act on win afterwards.
    /// </summary>
    public void Result(SpellCard.SpellType type, Transform locGB, GameObject VFXPrefab)
    {
        locGB.gameObject.GetComponent<SpellCard>().DesactivateCollider();
        CanStartTimer = false;
        if(locGB.gameObject.GetComponent<SpellCard>().ElementSound != null)
        AudioManager.instance.Elements(locGB.gameObject.GetComponent<SpellCard>().ElementSound);
        switch (enemy.spellType)
        {
            case SpellCard.SpellType.Fire:
                if (type == SpellCard.SpellType.Water)
                {
                    VFXManager.Instance.LaunchVFX(VFXPrefab, targetEnemy, targetAlly);
                    win = true;
                    // Boss hits do not raise the combo count, so the level's target stays fixed
                    // during the boss fight.
                    if (!isBossFight)
                    {
                        currentCombos++;
                        
                    }
                }
                else
                {
                    VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
                    win = false;
                }
                break;
            
            case SpellCard.SpellType.Water:
                if (type == SpellCard.SpellType.Air)
                {
                    VFXManager.Instance.LaunchVFX(VFXPrefab, targetEnemy, targetAlly);
               
                    win = true;
                    if (!isBossFight)
                    {
                        currentCombos++;
                       
                    }
                }
                else
                {
                    VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
                    win = false;
                }
                break;
            
            case SpellCard.SpellType.Earth:
                if (type == SpellCard.SpellType.Poison)
                {
                    VFXManager.Instance.LaunchVFX(VFXPrefab, targetEnemy, targetAlly);
               
                    win = true;
                    if (!isBossFight)
                    {
                        currentCombos++;
                        
                    }
                }
                else
                {
                    VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
                    win = false;
                }
                break;
            
            case SpellCard.SpellType.Poison:
                if (type == SpellCard.SpellType.Plant)
                {
                    VFXManager.Instance.LaunchVFX(VFXPrefab, targetEnemy, targetAlly);
               
                    win = true;
                    if (!isBossFight)
                    {
                        currentCombos++;
                        
                    }
                }
                else
                {
                    VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
                    win = false;
                }
                break;
            
            case SpellCard.SpellType.Plant:
                if (type == SpellCard.SpellType.Fire)
                {
                    VFXManager.Instance.LaunchVFX(VFXPrefab, targetEnemy, targetAlly);
               
                    win = true;
                    if (!isBossFight)
                    {
                        currentCombos++;
                        
                    }
                }
                else
                {
                    VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
                    win = false;
                }
                break;
            
            case SpellCard.SpellType.Air:
                if (type == SpellCard.SpellType.Earth)
                {
                    VFXManager.Instance.LaunchVFX(VFXPrefab, targetEnemy, targetAlly);
               
                    win = true;
                    if (!isBossFight)
                    {
                        currentCombos++;
                        
                    }
                }
                else
                {
                    VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
                    win = false;
                }
                break;
        }
    }


    /// <summary>
    /// Each branch waits 0.2 seconds through Invoke before settling the round.
    /// </summary>
    public void MasterCheck()
    {
        if (win)
        {
           
            if (isBossFight)
            {
                Invoke(nameof(BossResult), 0.2f);
            }
            else
            {
                Invoke(nameof(CheckBoss), 0.2f);
            }
        }
        else
        {
           
            Invoke(nameof(CheckClean), 0.2f);
        }
    }
    
    /// <summary>
    /// A shield count of zero still lets the player go on; only a loss at zero, which takes the
    /// count to -1, ends the game.
    /// </summary>
    void CheckClean(){
        if(currentShield < 0)
            CleanUp(true);
        else
            CleanUp(false);
    }
    
    /// <summary>
    /// currentCombos starts at 1 and already counts this win. With a level target of 5, a boss
    /// level starts its boss after 4 wins (combos 5), while a level without a boss is won after 5
    /// wins (combos 6). The win screen branch does not call CleanUp, so the cards stay in place.
    /// </summary>
    void CheckBoss(){
        if(currentCombos == LevelManager.instance.levels[LevelManager.instance.currentLevel] && LevelManager.instance.hasBoss[LevelManager.instance.currentLevel]){
            isBossFight = true;
            CleanUp(false);
        }
        else if (currentCombos == LevelManager.instance.levels[LevelManager.instance.currentLevel]+1
         && !LevelManager.instance.hasBoss[LevelManager.instance.currentLevel])
        {
            WinLooseScreen.SetActive(true);
            AudioManager.instance.Win();
            loose = false;
        }
        else{
            CleanUp(false);
        }
    }

    /// <summary>
    /// Reads win, so it must run after Result. A boss win removes a boss shield and a loss removes
    /// a player shield. The icon at count minus one explodes only while the count is positive, but
    /// the count itself still drops below zero.
    /// </summary>
    public void ExplodeShield()
    {
       
        if (isBossFight && win )
        {
            if(BossShield > 0)
                UIBossShield[BossShield-1].GetComponent<ShielBehavior>().Explode();
            BossShield -= 1;
        }
        if (!win)
        {
            if(currentShield > 0)
                UiLife[currentShield-1].GetComponent<ShielBehavior>().Explode();
            currentShield-=1;
        }
    }

    /// <summary>
    /// Resets the boss shields from the level data, hides the boss life bar and clears win for the
    /// next round.
    /// </summary>
    public void RestoreShield()
    {
        BossShield = LevelManager.instance.bossShield[LevelManager.instance.currentLevel];
        UpdateBossLife();
        bossLife.gameObject.SetActive(false);
        win = false;
    }
    

    public void DeathBoss()
    {
        CanStartTimer = false;
        enemyDead.SetActive(true);
        // When the current level is the last entry in levelLocked, EndProto is set as well as
        // showing the win screen.
        if (LevelManager.instance.currentLevel+1==LevelManager.instance.levelLocked.Count)
        {
            LevelManager.instance.EndProto = true;
            WinLooseScreen.SetActive(true);
            AudioManager.instance.Win();
        }
        else
        {
            WinLooseScreen.SetActive(true);
            AudioManager.instance.Win();
            loose = false;
        }
        
    }
    
    /// <summary>
    /// Once the boss shields are gone, this clears the cards and tutorial arrows and enters the
    /// life phase instead of dealing a new round. Otherwise the next round starts through CleanUp.
    /// </summary>
    void BossResult()
    {
        if (BossShield == 0)
        {
            
            for (int i = 0; i < SpellCard.SpellDeck.Count; i++)
            {
                Destroy(SpellCard.SpellDeck[i].gameObject);
            }
            
            Destroy(feedBack);
            if (isTuto)
            {
                for (int i = 0; i < tutoArrow.Count; i++)
                {
                    for (int a = 0; a < tutoArrow[i].gameObjects.Count; a++)
                    {
                        tutoArrow[i].gameObjects[a].SetActive(false);
                    }
                }
            }
            LifeUP = true;
            SetUpBossLifeBar();
        }
        else
        {
            

            CleanUp(false);
        }
    }

    

    /// <summary>
    /// Destroys every card in SpellCard.SpellDeck and hides the kill effect. It then either redraws
    /// the UI and starts the next round, or stops the timer and shows the losing screen.
    /// </summary>
    void CleanUp(bool GameOver)
    {
        for (int i = 0; i < SpellCard.SpellDeck.Count; i++)
        {
            Destroy(SpellCard.SpellDeck[i].gameObject);
        }
        enemyDead.SetActive(false);
        Destroy(feedBack);
        if (isTuto)
        {
            for (int i = 0; i < tutoArrow.Count; i++)
            {
                for (int a = 0; a < tutoArrow[i].gameObjects.Count; a++)
                {
                    tutoArrow[i].gameObjects[a].SetActive(false);
                }
            }
        }
        if (!GameOver)
        {
            UpdateUI();
            SetUp();
        }

        if (GameOver)
        {
            CanStartTimer = false;
            loose = true;
            WinLooseScreen.SetActive(true);
            AudioManager.instance.Loose();
        }

    }

    #endregion

    /// <summary>
    /// Writes the combo line, for example "Enemy 3/5", and shows the first currentShield life
    /// icons. A negative count changes no icons, then the boss shields are refreshed.
    /// </summary>
    void UpdateUI()
    {
        UiCOmbos.text = "Enemy " + currentCombos.ToString() + "/" + LevelManager.instance.levels[LevelManager.instance.currentLevel].ToString();
        if (currentShield == 0)
        {
            for (int i = 0; i < UiLife.Count; i++)
            {
                UiLife[i].gameObject.SetActive(false);
            }
        }

        else if (currentShield > 0)
        {
            
            for (int i = 0; i < currentShield; i++)
            {
                UiLife[i].gameObject.SetActive(true);
            }
            for (int i = currentShield; i < UiLife.Count; i++)
            {
                UiLife[i].gameObject.SetActive(false);
            }
        }
        
        UpdateBossLife();
        
    }

    /// <summary>
    /// The timer only runs while CanStartTimer is set and stops at TimerMaxValue. Since the check
    /// below is strict, a timer clamped exactly at the max never times out, and a stopped timer
    /// (after game over) does not time out again.
    /// </summary>
    private void Update()
    {
        // Hides the bonus slot every frame after a bonus is used this round, until SetUp clears
        // HasUsedBonus.
        if (HasUsedBonus)
            spellSlot.Hide();

        if (timer < TimerMaxValue && CanStartTimer)
        {
            timer += Time.deltaTime;
        }


        // Fill goes from 0 at round start to 1 at the limit.
        UiTimer.fillAmount = timer / TimerMaxValue;
        if (timer > TimerMaxValue && CanStartTimer)
        {
            // A timeout costs a shield, unless the boss life phase is running; at zero shields it
            // drops below zero and the player is out, as after a lost round.
            if(!LifeUP){
                if(currentShield > 0)
                    UiLife[currentShield-1].GetComponent<ShielBehavior>().Explode();
                currentShield -= 1;
                VFXManager.Instance.LaunchVFX(enemy.VFXPrefab, targetAlly, targetEnemy);
            }
            
            // Settles the timed-out round the same way as a lost card: below zero shields the game
            // ends, otherwise the next round starts.
            if (currentShield < 0){
                CleanUp(true);
            }
            else{
                CleanUp(false);}
            
            // A timeout during the boss life phase with the boss still alive leaves that phase and
            // restores the boss shields. This runs after CleanUp has already begun the next round.
            if (isBossFight && BossShield == 0 && iBossLife > 0)
            {
                LifeUP = false;
                RestoreShield();
            }
        }
    }
    private void OnDisable()
    {
    }

   

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Wrapper so a list of lists can be filled in the Inspector, since Unity does not serialize
    /// nested lists directly.
    /// </summary>
    [Serializable]
    public struct ListGameObject
    {
        public List<GameObject> gameObjects;
    }
    [Serializable]
    public struct ListTransform
    {
        public List<Transform> transforms;
    }
}
