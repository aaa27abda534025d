/*
 * Runs the game's lifetime state as one persistent object: the profile, worlds and level goals,
 * the tool selection, pause, chest and diamond popups, status-bar progress and the level-end
 * scoring. Scene changes run as coroutines: LoadGamePlayLevel resets the per-level counters and
 * loads the play scene, InitPlayLevel_2 counts down, LevelEnd grades the run, showEndLevelStars
 * animates the stars and TallyUpTotalScore adds the result into totalDollars and saves. Most steps
 * reach shared state through GameStateManager.Instance, so the kept instance must be the one that
 * ran OnCreate. Pausing and the tool choice are coupled through the isPaused setter, which the
 * load and countdown code toggle deliberately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStateManager : MonoSingleton<GameStateManager>
{
    /// <summary>
    /// The instance that survives scene loads; Start destroys any GameStateManager that is not this
    /// object.
    /// </summary>
    public GameStateManager origianlGSM;
    public inputHandler orgInputHandler;
    public StoreGUI orgStoreGUI;
    public GoogleMobileAdsScript adMobScript;
    public GUIManager GUIManager;
   public inputHandler inputHandler;
    public ProfileManager profileManager;
    public LevelSpecific levelSpecific;
    public SoundManager soundManager;
    /// <summary>
    /// Progress values in percent, 0 to 100, eased toward their targets by the status-bar
    /// coroutines and mapped to pixels by setMoleProgress and setExProgress.
    /// </summary>
    public float moleProgress = 0F;
    public float exProgress = 0F;
    public int thisLevelDollars = 0;
    public int dynamites;
    /// <summary>
    /// Dollars earned in the current level; AddLevelScore animates it, and TallyUpTotalScore folds
    /// it into totalDollars at level end.
    /// </summary>
    public int totalValueOfCurrentLevel;
    public World selectedWorld;
    public int selectedLevel;
    public World[] Worlds;
    public float levelObjective = 0;
    public int levelEndScore = 0;
    private int _totalDollars = 0;
    public int totalDollars
    {
        get
        {
            return _totalDollars;
        }
        set
        {
            // Values above 999999999 are dropped and the old total is kept, so the total never
            // passes nine digits.
            if (value <= 999999999)
            { _totalDollars = value; }
        }
    }

    public enum tools
    {
        shovel, pickaxe, dynamite, none,
    };

    
    /// <summary>
    /// Set when Unibiller reports it is ready, through UnibillInitialize.
    /// </summary>
    public UnibillState uniBillState;
    public bool soundState;
    public bool isFirstPlay;
    public bool internetState = false;
    
    public bool mayanWorldLocked = true;

    public int goldRate = 250;
    public int diamondRate = 300;
    private bool _isPaused = true;
    private bool chestBeingDisplayed;

    private bool firstChest = true;
    /// <summary>
    /// Chest outcomes; index 0 is the one given by the first chest found.
    /// </summary>
    private List<ChestContents> chestContents = new List<ChestContents>();

    public tools selectedTool;
    public tools selectedToolBeforePause;

    /// <summary>
    /// Scene names compared against the loaded scene by LateUpdate and passed to
    /// Application.LoadLevel by the loading coroutines.
    /// </summary>
    public string PlayingScene = "Generator";
    public string StartScene = "startScene";
    public bool isPaused
    {
        get
        {
            return _isPaused;
        }

        set
        {
            _isPaused = value;
            // Pausing saves the current tool and sets it to none, and unpausing puts the saved
            // tool back, so setting true twice in a row would overwrite the saved tool with none.
            if (_isPaused)
            {
                selectedToolBeforePause = selectedTool;
                selectedTool = tools.none;
            }
            else
                selectedTool = selectedToolBeforePause;
        }
    }

    /// <summary>
    /// Static, so it stays true across scene loads and stops a later copy of this object from
    /// running OnCreate again.
    /// </summary>
    static public bool created = false;
    
    public void Start()
    {
        if (!created)
        {
            OnCreate();
        }

        // A copy that arrives with a newly loaded scene is removed at once, leaving only the
        // instance that ran OnCreate.
        if (this != GameStateManager.Instance.origianlGSM)
        {
            DestroyImmediate(gameObject);
        }
    }

    public void LateUpdate()
    {
        // Escape during play goes back to the start scene; on the start scene it quits; in any
        // other scene it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == PlayingScene)
            {
                GameStateManager.Instance.LoadStartScreenLevel();
            }
            else if (Application.loadedLevelName == StartScene)
            {
                Application.Quit();
            }
        }
    }


    override public void OnCreate()
    {
        // The static flag keeps setup to one run even when both Start and the singleton base call
        // this method.
        if (created == true)
        { return; }

        created = true;
        // A ProfileManager assigned beforehand is kept; otherwise one is built on this transform
        // with the ProfileData prefab loaded from Resources.
        if (profileManager == null)
        {
            profileManager = new ProfileManager(this.transform);
            profileManager.ProfileDataPrefab = Resources.Load("ProfileData", typeof(Transform)) as Transform;
        }
        profileManager.LoadProfiles();

        soundState = true;
        goldRate = 250;

        // Keeps this object and the input handler alive across Application.LoadLevel so the fields
        // set here stay valid in the play scene.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(this.inputHandler);

        // GUIManager has to be assigned here, before the store handlers below are read through it.
        GUIManager = GetComponent<GUIManager>();
        soundManager = GetComponent<SoundManager>();
        initWorlds();
        initChestContents();

        //default tool is shovel
        selectedToolBeforePause = tools.shovel;
        selectedTool = tools.shovel;

        // The purchase events are routed to the store GUI; Initialise comes last so every handler
        // is attached before the biller can report anything.
        Unibiller.onBillerReady += UnibillInitialize;
        Unibiller.onPurchaseCompleteEvent += GameStateManager.Instance.GUIManager.storeGUI.OnPurchaseComplete;
        Unibiller.onPurchaseFailed += GameStateManager.Instance.GUIManager.storeGUI.OnPurchaseFail;
        Unibiller.onPurchaseCancelled += GameStateManager.Instance.GUIManager.storeGUI.OnPurchaseCancel;
        Unibiller.Initialise();

    }

    public void initWorlds()
    {
        //the values entered is the total level gold to win... I just took ~70% of the total gold available in each level

        Worlds = new World[2];

        Worlds[0] = new World("World1", 20, 1);

        // minGoldToWin is indexed by level number minus one, so level 1 reads index 0;
        // LoadGamePlayLevel and levelEnd both read it that way.
        Worlds[0].minGoldToWin[0] = 9; //total available 11
        Worlds[0].minGoldToWin[1] = 12; //total available 16  
        Worlds[0].minGoldToWin[2] = 8; //total available 11
        Worlds[0].minGoldToWin[3] = 10; //total available 14
        Worlds[0].minGoldToWin[4] = 11; //total available 16
        Worlds[0].minGoldToWin[5] = 10; //total available 13
        Worlds[0].minGoldToWin[6] = 7; //total available 10
        Worlds[0].minGoldToWin[7] = 8; //total available 11
        Worlds[0].minGoldToWin[8] = 10; //total available 13
        Worlds[0].minGoldToWin[9] = 10; //total available 14
        Worlds[0].minGoldToWin[10] = 10; //total available 14
        Worlds[0].minGoldToWin[11] = 8; //total available 12
        Worlds[0].minGoldToWin[12] = 12; //total available 16
        Worlds[0].minGoldToWin[13] = 4; //total available 8
        Worlds[0].minGoldToWin[14] = 4; //total available 8
        Worlds[0].minGoldToWin[15] = 4; //total available 7
        Worlds[0].minGoldToWin[16] = 4; //total available 7
        Worlds[0].minGoldToWin[17] = 6; //total available 9
        Worlds[0].minGoldToWin[18] = 5; //total available 8
        Worlds[0].minGoldToWin[19] = 9; //total available 14
       

        // No gold goals are set here for this world's levels.
        Worlds[1] = new World("Mayan", 23, 2); //23 levels
    }

    public void initChestContents()
    {
        // Each entry holds a content type, an amount and the text shown on the chest popup.
        chestContents.Add(new ChestContents(ChestContents.contentTypes.Dynamites, 5, "5"));
        chestContents.Add(new ChestContents(ChestContents.contentTypes.Gold, 1000, "1000"));
    }

    public int unlockLevel(int world)
    {
        // Passes the world's unlockLevel result straight back to the caller.
        return Worlds[world].unlockLevel();
    }


    //------------ LOAD LEVELS ----------------
    public void LoadStartScreenLevel()
    {
        // Sound stops before the scene change so nothing from the level keeps playing into the
        // start screen.
        soundManager.Stop();
        soundManager.StopBackground();
        StartCoroutine(InitStartLevel());
    }

    public IEnumerator InitStartLevel()
    {
        //give some time for other coroutines to stop before loading new scene
        GUIManager.setScreen(GUIManager.GUIScreenType.LevelSelectionScreen);
        // Waiting for the end of the frame lets other coroutines finish their frame before the
        // scene is replaced.
        yield return new WaitForEndOfFrame();
        Application.LoadLevel(StartScene);
    }

    public void LoadGamePlayLevel()
    {
        // Per-level counters are zeroed before loading; the objective uses the 1-based
        // selectedLevel, so level 3 reads minGoldToWin[2].
        moleProgress = 0;
        exProgress = 0;
        thisLevelDollars = 0;
        levelEndScore = 0;
        levelObjective = selectedWorld.minGoldToWin[selectedLevel-1];

        // Stops this object's earlier coroutines, such as a running score tally, so they cannot
        // act on the new level.
        StopAllCoroutines();
        GUIManager.popups.Clear();
        soundManager.InitBackgroundMusic(false, 0F);
        GUIManager.setupStatusBar();
        GUIManager.setScreen(GUIManager.GUIScreenType.LoadingScreen);
        // Unpausing first puts back the saved tool so selectTool(4) runs unpaused; pausing again
        // then copies whatever selectedTool holds into selectedToolBeforePause and sets the
        // current tool to none for the loading screen.
        isPaused = false;
        GUIManager.selectTool(4);
        isPaused = true;
        
        StartCoroutine(InitPlayLevel());
    }

    public IEnumerator InitPlayLevel()
    {
        // The half-second lets the loading screen show before the scene load; the one-second wait
        // after it gives the new scene time to appear before AttachObjects looks for its objects.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(PlayingScene);
        yield return new WaitForSeconds(1f);
        inputHandler.AttachObjects();
        // The tutorial appears only on the first play, and the cleared flag is saved right away;
        // the countdown runs only when the tutorial is skipped.
        if (isFirstPlay == true)
        {
            GUIManager.setScreen(GUIManager.GUIScreenType.Tutorial);
            isFirstPlay = false;
            GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
        }
        else
        {
        StartCoroutine(InitPlayLevel_2());
        }
    }

    /// <summary>
    /// A 3-2-1-GO countdown with one second per step; input buttons stay disabled until GO.
    /// </summary>
    public IEnumerator InitPlayLevel_2()
    {
        GUIManager.setScreen(GUIManager.GUIScreenType.ReadyScreen);
        GUIManager.disbaleAllButtons();

        GUIManager.label321.style.fontSize = 200;

            GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.initialCounter);

            GUIManager.label321.style.normal.textColor = GUIManager.labelColor;
        GUIManager.label321.content.text = "3";

        yield return new WaitForSeconds(1);
        GUIManager.label321.style.normal.textColor = GUIManager.labelColor;
        GUIManager.label321.content.text = "2";

        yield return new WaitForSeconds(1);
        GUIManager.label321.style.normal.textColor = GUIManager.labelColor;
        GUIManager.label321.content.text = "1";
// On "1" the mole is activated and dives while the camera animates, so both are moving when play
// starts a second later.
levelSpecific.designer.mole.gameObject.SetActive(true);
        //Mole dives in
        levelSpecific.designer.mole.PlayDiveAnimation();
        inputHandler.cam.AnimateCamera();

        yield return new WaitForSeconds(1);
        soundManager.InitBackgroundMusic(true, 0F);

        GUIManager.label321.style.normal.textColor = GUIManager.labelColor;
        GUIManager.label321.style.fontSize = 100;
        GUIManager.label321.content.text = "GO!";
        GUIManager.setScreen(GUIManager.GUIScreenType.GamePlay);
        // Setting the saved tool to shovel before unpausing makes the isPaused setter restore the
        // shovel as the active tool.
        GameStateManager.Instance.selectedToolBeforePause = GameStateManager.tools.shovel;

        isPaused = false;

        GUIManager.selectTool(1);
        GUIManager.enableAllButtons();

        yield return new WaitForSeconds(1f);
        // The GO label is cleared one second after play starts.
        GUIManager.label321.content.text = "";
    }

    public void NextLevel()
    {
        // selectedLevel is 1-based, so for a 20-level world it advances only from levels 1 to 19.
        if (selectedLevel < selectedWorld.numOfLevels)
        {
            selectedLevel++;
            LoadGamePlayLevel();
        }
        //Go to thank you screen
        else
        {
            LoadStartScreenLevel();
            // StartCoroutine runs InitStartLevel up to its first yield at once, so its
            // LevelSelectionScreen call comes first and this call replaces it with the thanks
            // screen.
            GameStateManager.Instance.GUIManager.setScreen(GUIManager.GUIScreenType.ThanksScreen);
        }
    }

    //---------------LEVEL END & ASSOCIATED COROUTINES -------------------------

    public void LevelEnd(int totalGold, int moleGold, int playerGold)
    {
        // Wrapped in a coroutine so grading can wait until the game is unpaused.
        StartCoroutine(levelEnd(totalGold, moleGold, playerGold));
    }

    private IEnumerator levelEnd(int totalGold, int moleGold, int playerGold)
    {
        // Grading waits while the game is paused, then one more frame and half a second before the
        // result screen is built.
        while (GameStateManager.Instance.isPaused) { yield return null; }
        yield return 0;
        yield return new WaitForSeconds(0.5f);

        GUIManager.levelEndStar1.content.image = GUIManager.largeStarGray;
        GUIManager.levelEndStar2.content.image = GUIManager.largeStarGray;
        GUIManager.levelEndStar3.content.image = GUIManager.largeStarGray;

        float levelGoal = selectedWorld.minGoldToWin[selectedLevel-1];
        // The mole's gold as a share of the level goal: goal 10 and mole 4 gives 40 percent.
        float molePercentage = (float)moleGold / levelGoal * 100f;


        //Player lost
        if (playerGold < levelGoal)
        {
            GameStateManager.Instance.SendToGoogleAnalytics("Level End: " + selectedLevel + " User Lost - Level Time: " + levelSpecific.min + ":" + levelSpecific.sec);

            GameStateManager.Instance.levelSpecific.threeDGUICamera.SetActive(true);
            levelSpecific.designer.mole.PlayLevelEndAnimation(true);
            GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.loseSound);

            GUIManager.setScreen(GUIManager.GUIScreenType.LostScreen);
            GameStateManager.Instance.adMobScript.ProcessRequestInterstitial();
            // On a loss the star routine gets zero stars and only turns on the end controls; no
            // score is tallied.
            StartCoroutine(showEndLevelStars(0,0,0,playerGold*goldRate, false));
        }

        //Player won
        else
        {
            GameStateManager.Instance.SendToGoogleAnalytics("Level End: " + selectedLevel + " - User Won - Level Time: " + levelSpecific.min + ":" + levelSpecific.sec);
            
            GameStateManager.Instance.levelSpecific.threeDGUICamera.SetActive(true);
            levelSpecific.designer.mole.PlayLevelEndAnimation(false);

            int star1 = 1;
            int star2 = 0;
            int star3 = 0;


            // Under 10 percent earns three stars, 10 to 50 percent two, over 50 percent one; with
            // goal 10, mole gold 0 gives three, 4 gives two and 6 gives one.
            if ((molePercentage < 10f))
            {
                star1 = 1;
                star2 = 1;
                star3 = 1;
            }
            else if (molePercentage <= 50f)
            {
                star1 = 1;
                star2 = 1;
            }
            else if (molePercentage > 50f)
            {
                star1 = 1;
            }

            //unlock next level for this world
            if (GameStateManager.Instance.selectedWorld.levelsUnlocked == GameStateManager.Instance.selectedLevel)
            { selectedWorld.unlockLevel(); }

            //save the profile data
            GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
            // Saved here and again after the tally, so the unlock persists even if the tally is
            // interrupted.
            GameStateManager.Instance.profileManager.GetCurrentProfile().SaveLevel();

            //change screens to win screen & show ads

            GUIManager.setScreen(GUIManager.GUIScreenType.WinScreen);
            GameStateManager.Instance.adMobScript.ProcessRequestBanner();
            StartCoroutine(showEndLevelStars(star1, star2, star3, playerGold*goldRate, true));
        }


    }

    /// <summary>
    /// The displayed score counts up in three stages: to gold for star one, to twice gold for star
    /// two, then to four times the original gold for star three.
    /// </summary>
    private  IEnumerator showEndLevelStars(int star1, int star2, int star3, int gold, bool playerWon)
    {
        int orgGold = gold;
        // Reset at the start of every count, and on a loss as well.
        levelEndScore = 0;

        if (playerWon)
        {
            GUIManager.showLevelEndControls = false;

            yield return new WaitForSeconds(0.5f);
            if (star1 == 1)
            {
                GUIManager.levelEndStar1.content.image = GUIManager.largeStarYellow;
                // Star flags are only ever set to true, so a weaker replay never removes a star
                // already earned.
                selectedWorld.stars1[selectedLevel-1] = true;
            }
            else
                GUIManager.levelEndStar1.content.image = GUIManager.largeStarGray;

            GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.score);
            while (levelEndScore < gold)
            {
                yield return null;
                // Each frame adds 1.5 × deltaTime of the remaining amount while that step is above
                // 2, then jumps to the target: gold 2500 at 0.02 s per frame adds 75 on the first
                // frame.
                levelEndScore += (gold - levelEndScore) * Time.deltaTime * 1.5f > 2 ?
                    (int)((gold - levelEndScore) * Time.deltaTime * 1.5f) : (gold - levelEndScore);
            }
            GameStateManager.Instance.soundManager.Stop();

            yield return new WaitForSeconds(0.5f);
            if (star2 == 1)
            {
                GUIManager.levelEndStar2.content.image = GUIManager.largeStarYellow;
                selectedWorld.stars2[selectedLevel-1] = true;
                // When star two is not earned the target stays the same and the following loop
                // ends at once.
                gold *= 2; 
            }
                
            else
                GUIManager.levelEndStar2.content.image = GUIManager.largeStarGray;
            GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.score);
            while (levelEndScore < gold)
            {
                yield return null;
                levelEndScore += (gold - levelEndScore) * Time.deltaTime * 1.5f > 2 ?
                    (int)((gold - levelEndScore) * Time.deltaTime * 1.5f) : (gold - levelEndScore);
            }
            GameStateManager.Instance.soundManager.Stop();

            yield return new WaitForSeconds(0.5f);
            if (star3 == 1)
            {
                GUIManager.levelEndStar3.content.image = GUIManager.largeStarYellow;
                selectedWorld.stars3[selectedLevel-1] = true;
                // Set from orgGold rather than doubled again, so the three-star total is four
                // times the base, not eight.
                gold = orgGold * 4; 
            }
                
            else
                GUIManager.levelEndStar3.content.image = GUIManager.largeStarGray;
            GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.score);
            while (levelEndScore < gold)
            {
                yield return null;
                levelEndScore += (gold - levelEndScore) * Time.deltaTime * 1.5f > 2 ?
                    (int)((gold - levelEndScore) * Time.deltaTime * 1.5f) : (gold - levelEndScore);
            }
            GameStateManager.Instance.soundManager.Stop();


            // In the win branch star1 is always 1, so a win always moves on to the total tally.
            if (star1 == 1)
                StartCoroutine(TallyUpTotalScore(levelEndScore));
      }

        else
        {
            // On a loss the end-of-level controls are shown immediately.
            GUIManager.showLevelEndControls = true;
        }
    }


    public void DiamondPopup()
    {
        // Diamond popups are skipped while a chest popup is on screen.
        if (chestBeingDisplayed == false)
        {
            PopupInGame p = new PopupInGame();
            p.texture = GUIManager.diamondImage;
            p.type = PopupInGame.Type.diamond;
            StartCoroutine(animateInGamePopup(p));
        }
    }


    public void FoundChest()
    {
        // Clearing the popups lets the chest popup replace any diamond popup currently shown.
        GUIManager.popups.Clear();
        PopupInGame p = new PopupInGame();
        p.type = PopupInGame.Type.chest;
        p.texture = GUIManager.foundChestImage;

        int index;
        var random = new System.Random();
        // The first chest in a session always gives the first entry; later chests pick any entry
        // at random.
        if (firstChest)
        {
            index = 0;
            firstChest = false;
        }
        else
        { index = random.Next(0, chestContents.Count); }

        ChestContents chance = chestContents[index];

        p.text = (chance.message);
        if (chance.contents == ChestContents.contentTypes.Dynamites)
        {
            dynamites += chance.amount;
            GUIManager.chestItem = GUIManager.chestItemDynamite;
            p.labelStyle.contentOffset = new Vector2(-4, 20);
            p.labelStyle.fontSize = 30;
            
        }
        else if (chance.contents == ChestContents.contentTypes.Gold)
        {            
            // Gold from a chest goes into this level's dollars through the same animated count as
            // mined gold.
            GameStateManager.Instance.AddGoldScore(chance.amount);
            GUIManager.chestItem = GUIManager.chestItemGold;
            p.labelStyle.contentOffset = new Vector2(1, 10);
            p.labelStyle.fontSize = 22;
        }

        // The flag is cleared by FadeText when the chest text has faded out.
        chestBeingDisplayed = true;
        StartCoroutine(animateInGamePopup(p));
    }

    private IEnumerator FadeText(PopupInGame target)
    {
        // At speed 1.5 each fade lasts about two thirds of a second, with a one-second hold
        // between fade in and fade out.
        float Speed = 1.5f;

        float t = 0f;
        Color color = target.labelStyle.normal.textColor;
        color.a = 0f;

        //Fade in
        while (color.a < 1f)
        {
            t += Time.deltaTime * Speed;
            color.a = Mathf.Lerp(0f, 1f, t);
            target.labelStyle.normal.textColor = color;
            yield return new WaitForEndOfFrame();
        }
        color.a = 1f;

        //Hold
        float step = 1f;
        while (step > 0f)
        {
            step -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        //Fade out
        t = 0f;
        while (color.a > 0f)
        {
            t += Time.deltaTime * Speed;
            color.a = Mathf.Lerp(1f, 0f, t);
            target.labelStyle.normal.textColor = color;
            yield return new WaitForEndOfFrame();
        }
        color.a = 0f;

        yield return new WaitForEndOfFrame();


        // A chest popup is removed here, after its text fades; the chest flag is cleared at the
        // same moment so diamond popups can show again.
        if (target.type == PopupInGame.Type.chest)
        { chestBeingDisplayed = false; }
        GUIManager.popups.Remove(target);
    }


    IEnumerator animateInGamePopup(PopupInGame target)
    {
        float smooth = 5.0f;
        // The popup grows from zero size to 350 by 263 while its center stays at (512, 384).
        Rect start = new Rect(512f, 384f, 0f, 0f);
        Rect final = new Rect(0f, 0f, 350f, 263f);

        target.rect = start;

        // The text fade runs alongside the growth animation as its own coroutine.
        if (target.text != null)
        { StartCoroutine(FadeText(target)); }

        GUIManager.popups.Add(target);

        while (!AlmostEqual(target.rect, final))
        {
            // Each frame closes a share of the gap equal to five times deltaTime, so growth is
            // fast at first and slows near full size.
            target.rect.width = Mathf.Lerp(target.rect.width, final.width, smooth * Time.deltaTime);
            target.rect.height = Mathf.Lerp(target.rect.height, final.height, smooth * Time.deltaTime);

            target.rect.center = start.center;
            yield return 0;
        }
        // Non-chest popups are removed once grown; chest popups stay until FadeText removes them.
        if (target.type != PopupInGame.Type.chest)
        { GUIManager.popups.Remove(target); }
    }

    private bool AlmostEqual(Rect r1, Rect r2)
    {
        // Only checks how far r1 is below r2, so a rectangle at or above the target size also
        // counts as equal.
        if ((r2.width - r1.width < 1f) && (r2.height - r1.height < 1f))
        { return true; }
        return false;
    }

    #region STATUS BAR
    public void updateMoleProgress(float percentage)
    {
        // Values above 100 are capped at 100; lower values pass unchanged.
        percentage = percentage > 100f ? 100f : percentage;

        StartCoroutine(updateMoleProgressCoroutine(percentage));
    }

    public void updateExProgress(float percentage)
    {
        percentage = percentage > 100f ? 100f : percentage;

        StartCoroutine(updateExProgressCoroutine(percentage));
    }
    
    private IEnumerator updateMoleProgressCoroutine(float progress)
    {

        float smooth = 2f;
        // The loop runs only while the target is more than 0.1 above the current value, so a lower
        // target is not animated.
        while (progress - moleProgress > .1)
        {
            moleProgress = Mathf.Lerp(moleProgress, progress, smooth * Time.deltaTime);
            setMoleProgress(moleProgress);
            yield return 0;
        }
    }

    private IEnumerator updateExProgressCoroutine(float progress)
    {
        float smooth = 2f;
        while (progress - exProgress > .1)
        {
            exProgress = Mathf.Lerp(exProgress, progress, smooth * Time.deltaTime);
            setExProgress(exProgress);
            yield return 0;
        }
    }

    private void setMoleProgress(float percentage)
    {
        float top = 161f;
        // The bar's pixel length is half the status bar's height minus 23; with height 1000 that
        // is 477.
        float bar = GUIManager.statusBarBG.rect.height * 0.5f - 23f;
        Rect rect = GUIManager.statusbarMole.rect;
        // The mole icon moves down from y 161 as progress rises: at 50 percent with a 477 bar it
        // sits at y 399.5, and the fill is 238.5 high.
        rect.y = top + percentage * .01f * bar;
        GUIManager.statusbarMole.rect = rect;
        rect = GUIManager.statusbarMoleProgress.rect;
        rect.height = percentage * .01f * bar;
        GUIManager.statusbarMoleProgress.rect = rect;
    }

    private void setExProgress(float percentage)
    {
        float top = 654f;
        // This bar fills upward: the icon rises from y 654, and the fill's top moves up with it
        // while its bottom edge stays at y 674.
        float bar = GUIManager.statusBarBG.rect.height * 0.5f - 13f;
        Rect rect = GUIManager.statusbarEx.rect;
        rect.y = top - percentage * .01f * bar;
        GUIManager.statusbarEx.rect = rect;
        rect = GUIManager.statusbarExProgress.rect;
        rect.height = percentage * .01f * bar;
        // The fill starts 20 pixels lower than the icon, so with a 487 bar at 50 percent the icon
        // is at y 410.5 and the fill spans y 430.5 to 674.
        rect.y = top + 20f - percentage * .01f * bar;
        GUIManager.statusbarExProgress.rect = rect;
    }
    #endregion

    #region MONETIZATION

    private void UnibillInitialize(UnibillState result)
    { uniBillState = result; }
    #endregion

    #region ANALYTICS

    public void SendToGoogleAnalytics(String text)
    {
        // Logging is skipped when no analytics instance exists.
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen(text);
        }
    }
    #endregion
    #region UTIL

    public void UnPauseAfterOneFrame()
    {
        StartCoroutine(_UnPauseAfterOneFrame());
    }
    public IEnumerator _UnPauseAfterOneFrame()
    {
        // Unpausing after the frame ends keeps input from the current frame from reaching the game
        // with the tool already restored.
        yield return new WaitForEndOfFrame();
        GameStateManager.Instance.isPaused = false;
    }

    public void AddGoldScore(float score)
    {
        StartCoroutine(AddLevelScore(score));
    }

    private IEnumerator AddLevelScore(float score)
    {
        float initialThisLevel = thisLevelDollars;
        float target = initialThisLevel + score;
        while (thisLevelDollars < target)
        {
            // Adds half the remainder while that half is above 10, then the rest: adding 1000 goes
            // 500, 750, 875, 937, 968, 984, 1000 over seven frames.
            thisLevelDollars += (int)(((target - thisLevelDollars) / 2f) > 10 ?
                (target - thisLevelDollars) / 2f : (target - thisLevelDollars));
            yield return null;
        }
    }


    private IEnumerator TallyUpTotalScore(float score)
    {
        float initialThisLevel = totalDollars;
        // The target adds both the animated star score and this level's dollars on top of the
        // current total.
        float target = initialThisLevel + score + thisLevelDollars;

        GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.score);
        while (totalDollars < target)
        {
            // Adds one nineteenth of the remainder per frame while that is above 2, then the
            // remainder, so the count slows as it nears the target.
            totalDollars += (int)(((target - totalDollars) / 19f) > 2 ?
                (target - totalDollars) / 19f : (target - totalDollars));
            yield return null;
        }
        GameStateManager.Instance.soundManager.Stop();

        GameStateManager.Instance.levelSpecific.scoreParticles.SetActive(true);
        GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.winSound);
        // The profile is saved only after the full amount has been counted in; the end controls
        // appear only after that.
        GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
        GameStateManager.Instance.profileManager.GetCurrentProfile().SaveLevel();
        
        GUIManager.showLevelEndControls = true;
    }

#endregion


}
