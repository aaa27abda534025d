/*
 * Runs the game's menus and in-game overlays with Unity's immediate-mode GUI. Start wires the
 * click handlers of the GUIItemData elements once. OnGUI then switches on screenType on every GUI
 * event and shows the elements of the current screen, plus a shared money bar. Within this class,
 * screens change through setScreen, which also clears the pause, popup, locked-world and
 * purchase-confirmation overlays. Game data such as money, dynamite count, selected world and
 * level, pause state, ads and sound is read and written directly on GameStateManager.Instance.
 * Start must run before any click is handled, because it attaches the handlers and computes the
 * status bar layout from statusBarBG.rect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GUIManager : MonoBehaviour {

    /// <summary>
    /// Screen states that OnGUI switches on. ProfileScreen has no case there, so on that screen
    /// OnGUI draws only the money bar, and only if showPlayerLives is still true from the previous
    /// screen.
    /// </summary>
    public enum GUIScreenType {
        StartScreen,
        ProfileScreen,
        WorldScreen,
        LevelSelectionScreen,
        ReadyScreen,
        LoadingScreen,
        GamePlay,
        WinScreen,
        LostScreen,
        Tutorial,
        ThanksScreen
    };

    // layout
    public GUIManager.GUIScreenType screenType;
    public GUISkin skin;

    public GUIItemData startScreenBackground;
    public GUIItemData startScreenGameLogo;
    public GUIItemData startScreenPlayButton;
    public GUIItemData startScreenPlusIcon;
    public GUIItemData startScreenGoldNugget;

    public GUIItemData startScreenLivesButton;
    public GUIItemData playerLivesLabel;

    public GUIItemData startScreenDollarsBox;
    public GUIItemData dollarsLabel;

    public GUIItemData startScreenFbIcon;
    public GUIItemData startScreenTwitterIcon;
    public GUIItemData startScreenYoutubeIcon;
    public GUIItemData startScreenGoogleIcon;
    public GUIItemData startScreenCalnozoIcon;
    public GUIItemData startScreenHelpIcon;

    public GUIItemData worldSelectionBG;
    public GUIItemData worldScreenText;
    public GUIItemData worldIcon1;
    public GUIItemData worldIconLocked;
    public GUIItemData worldIcon2;
    public GUIItemData backIcon;

    public GUIItemData levelSelectionBG;
    public GUIStyle levelIconStyle;
    public GUIStyle levelIconLockedStyle;
    public GUIItemData levelSelectionTitle;
    public Texture smallStarGray;
    public Texture smallStarYellow;
    public Texture lockIcon;

    public GUIItemData readyScreenBG;
    public GUIItemData readyScreenInnerBox;
    public GUIItemData readyScreenTitle;
    public GUIItemData readyScreenGoldBox;
    public GUIItemData readyScreenGoldLabel;
    public GUIItemData readyScreenGoButton;

    public GUIItemData loadingButton;

    public GUIItemData pauseButton;
    public GUIItemData cameraButton;

    public GUIItemData statusBarBG;
    public GUIItemData statusBarBGupper;
    public GUIItemData statusBarBGlower;
    public GUIItemData statusBarHashTagsUpper;
    public GUIItemData statusBarHashTagsLower;
    public GUIItemData statusbarMoleProgress;
    public GUIItemData statusbarExProgress;
    public GUIItemData statusbarGold;
    public GUIItemData statusBarGoldLabel;
    public GUIItemData statusbarMole; // inner box
    public GUIItemData statusbarEx; // inner box
    public Texture2D statusbarHashTag;

    public GUIItemData shovelButton;
    public GUIItemData pickaxeButton;
    public GUIItemData dynamiteButton;
    public GUIItemData dynamiteLabel;
    public Texture shovelButtonSelected;
    public Texture pickaxeButtonSelected;
    public Texture dynamiteButtonSelected;
    public Texture shovelButtonNotSelected;
    public Texture pickaxeButtonNotSelected;
    public Texture dynamiteButtonNotSelected;

    public GUIItemData inGamePopup;
    public GUIItemData inGamePopupText;
    public GUIStyle PopupTextStyle;
    public Rect popUpItemRect;
    public Texture2D diamondImage;
    public Texture2D foundChestImage;
    public Texture2D chestItemDynamite;
    public Texture2D chestItemGold;
    public GUIItemData label321;
    public Texture2D chestItem;

    public GUIItemData pauseScreenBackground;
    public GUIItemData pauseLabel;
    public GUIItemData pauseLevelNumber;
    public GUIItemData restratButton;
    public GUIItemData levelSelectionButton;
    public GUIItemData resumeButton;
    public GUIItemData soundButton;

    // ending screens

    public GUIItemData levelEndLabel;
    public GUIItemData levelEndLevelLabel;
    public GUIItemData levelEndStar1;
    public GUIItemData levelEndStar2;
    public GUIItemData levelEndStar3;
    public GUIItemData levelEndGold;
    public GUIItemData levelEndGoldLabel;
    public GUIItemData levelEndRestartButton;
    public GUIItemData levelEndLevelSelectionButton;
    public GUIItemData levelEndNextLevelButton;
    public Texture largeStarYellow;
    public Texture largeStarGray;

    // Tutorial

    public GUIItemData tutorialImageHolder;
    public GUIItemData tutorialNextButton;
    public GUIItemData tutorialBackButton;
    public GUIItemData tutorialCloseButton;
    public Texture2D[] tutorialImages;
    /// <summary>
    /// Index into tutorialImages of the image on screen. Next and Back step it and close the
    /// tutorial when already at either end, and closetutorial resets it to 0.
    /// </summary>
    public int currentImageLoaded;

    // Thanks screen

    public GUIItemData thanksBackground;
    public GUIItemData thanksText;
    public GUIItemData thanksLogo;
    public GUIItemData thanksFb;
    public GUIItemData thanksTw;
    public GUIItemData thanksYt;
    public GUIItemData thanksGp;
    public GUIItemData thanksBackButton;

    // common
    string text;
    /// <summary>
    /// Cleared by setScreen on every screen change.
    /// </summary>
    public bool inAppConfirmation = false;
    public bool showPlayerLives = true;
    public bool showLockedWorldWindow = false;
    public bool showPauseMenu = false;
    public bool showInGamePopup = false;
    public bool showingStore = false;
    /// <summary>
    /// Read by the win and lost screens to decide whether their buttons appear. setScreen does not
    /// reset it.
    /// </summary>
    public bool showLevelEndControls = false;
    /// <summary>
    /// Drawn in list order on each GamePlay GUI pass. This class only reads the list.
    /// </summary>
    public List<PopupInGame> popups = new List<PopupInGame>();

    public StoreGUI storeGUI;
    public Shader VertexLitWithZ;



    /// <summary>
    /// Set when the tutorial is opened from the help icon. It decides whether closing the tutorial
    /// returns to the start screen or starts the level, and it lets Back show on the first image.
    /// </summary>
    bool tutorialFromStartScreen = false;

    public Color labelColor;

    float lifeCounterTimer;

    /// <summary>
    /// Changes screen and clears the transient overlays. showingStore, showLevelEndControls and
    /// tutorialFromStartScreen are left untouched, so whoever depends on them must reset them
    /// separately.
    /// </summary>
    public void setScreen(GUIManager.GUIScreenType screen) {
        screenType = screen;
        inAppConfirmation = false;
        showLockedWorldWindow = false;
        showPauseMenu = false;
        showInGamePopup = false;
    }

    void Start() {

        string linkCalnozo = "http://www.studio.example";
        string linkFb = "https://www.facebook.com/pages/example-game/1000000000000000";
        string linkTw = "https://twitter.com/ExampleGame";
        string linkYt = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";
        string linkGp = "https://plus.google.com/app/basic/100000000000000000000/about";

        // Reports the game start once, when this component starts.
        GameStateManager.Instance.SendToGoogleAnalytics("Game Started");

        // Keeps the store object alive across scene loads, so later screens can still reopen it.
        GameObject.DontDestroyOnLoad(storeGUI);

        // Opens the purchase window. It sets the store message, disables this class's buttons so
        // clicks do not reach the screen underneath, shows the store and pauses the game. The
        // matching enableAllButtons call is not made here.
        startScreenPlusIcon.RegisterOnClick(() => {
            
            // While true, the start screen stops hiding ad banners and level buttons ignore
            // clicks.
            showingStore = true;

            storeGUI.customStoreMsg.content.text = "Do you want to purchase 10 Dynamites for 300 Gold Nuggets?";
            disbaleAllButtons();
            

            storeGUI.gameObject.SetActive(true);



            GameStateManager.Instance.isPaused = true;

            GameStateManager.Instance.SendToGoogleAnalytics("Store Window enabled");


        });

        // Banners are shown when the player leaves the start screen, and the start-screen pass of
        // OnGUI hides them again.
        startScreenPlayButton.RegisterOnClick(() => {
            
            // show banners
            if (GameStateManager.Instance.adMobScript.bannerView != null) {
                GameStateManager.Instance.adMobScript.bannerView.Show();
            }

            setScreen(GUIManager.GUIScreenType.WorldScreen);


        });

        startScreenFbIcon.RegisterOnClick(() => {
            Application.OpenURL(linkFb);
        });

        startScreenTwitterIcon.RegisterOnClick(() => {
            Application.OpenURL(linkTw);
        });

        startScreenCalnozoIcon.RegisterOnClick(() => {
            Application.OpenURL(linkCalnozo);
        });

        startScreenYoutubeIcon.RegisterOnClick(() => {
            Application.OpenURL(linkYt);
        });

        startScreenGoogleIcon.RegisterOnClick(() => {
            Application.OpenURL(linkGp);
        });

        startScreenHelpIcon.RegisterOnClick(() => {
            tutorialFromStartScreen = true;
            setScreen(GUIManager.GUIScreenType.Tutorial);
        });

        backIcon.RegisterOnClick(() => {
            setScreen(GUIManager.GUIScreenType.StartScreen);
        });

        worldIcon1.RegisterOnClick(() => {
            OnWorldSelect(0);
        });

        worldIcon2.RegisterOnClick(() => {

            OnWorldSelect(1);
        });

        // Starts play with the shovel. selectTool returns early if the game is still paused, so
        // the button images only update when it is not. The explicit selectedTool assignments
        // above make sure the tool is set either way.
        readyScreenGoButton.RegisterOnClick(() => {

            GameStateManager.Instance.selectedTool = GameStateManager.tools.shovel;
            GameStateManager.Instance.selectedToolBeforePause = GameStateManager.tools.shovel;
            selectTool(1);
            setScreen(GUIManager.GUIScreenType.GamePlay);
            GameStateManager.Instance.UnPauseAfterOneFrame();

        });

        // The coroutine runs up to its first yield right here, so the pause flags below are set
        // before the ad request is made a few frames later.
        pauseButton.RegisterOnClick(() => {


            StartCoroutine(Init_ShowInterstitialAd());

            GameStateManager.Instance.isPaused = true;
            showPauseMenu = true;


        });

        cameraButton.RegisterOnClick(() => {
            GameStateManager.Instance.inputHandler.cam.changeCamera();
        });

        // Unpausing is deferred a frame, which keeps the click that closes the menu from also
        // reaching the game.
        resumeButton.RegisterOnClick(() => {
            showPauseMenu = false;
            GameStateManager.Instance.UnPauseAfterOneFrame();
        });

        // Restart and level select reload scenes through GameStateManager rather than switching
        // screens here.
        restratButton.RegisterOnClick(() => {

            GameStateManager.Instance.LoadGamePlayLevel();
        });

        levelSelectionButton.RegisterOnClick(() => {

            GameStateManager.Instance.LoadStartScreenLevel();
        });

        shovelButton.RegisterOnClick(() => {
            selectTool(1);
        });

        pickaxeButton.RegisterOnClick(() => {
            selectTool(2);
        });

        dynamiteButton.RegisterOnClick(() => {
            selectTool(3);
        });

        levelEndRestartButton.RegisterOnClick(() => {
            GameStateManager.Instance.LoadGamePlayLevel();
        });

        levelEndLevelSelectionButton.RegisterOnClick(() => {
            GameStateManager.Instance.LoadStartScreenLevel();
        });

        // Requests a new banner before moving on, since the win screen hides banners while its
        // buttons are shown.
        levelEndNextLevelButton.RegisterOnClick(() => {

            GameStateManager.Instance.adMobScript.ProcessRequestBanner();

            GameStateManager.Instance.NextLevel();

        });

        // The toggle's value is ignored; the sound manager flips its own state.
        soundButton.RegisterOnToggle((bool a) => {
            GameStateManager.Instance.soundManager.OnToggle();
        });

        tutorialNextButton.RegisterOnClick(() => {
            // On the last image, Next closes the tutorial instead of stepping past the end. For
            // example, with 4 images, index 3 closes and index 2 moves to 3.
            if (currentImageLoaded >= tutorialImages.Length - 1) {
                closetutorial();
            }
            else {
                // Pre-increments so that the index and the displayed texture stay in step.
                tutorialImageHolder.style.normal.background = tutorialImages[++currentImageLoaded];
            }
        });

        tutorialBackButton.RegisterOnClick(() => {
            // On the first image, Back closes the tutorial the same way Next does on the last
            // image.
            if (currentImageLoaded == 0) {
                closetutorial();
            }
            else {
                tutorialImageHolder.style.normal.background = tutorialImages[--currentImageLoaded];
            }
        });

        tutorialCloseButton.RegisterOnClick(closetutorial);

        thanksFb.RegisterOnClick(() => {
            Application.OpenURL(linkFb);
        });

        thanksTw.RegisterOnClick(() => {
            Application.OpenURL(linkTw);
        });

        thanksLogo.RegisterOnClick(() => {
            Application.OpenURL(linkCalnozo);
        });


        thanksYt.RegisterOnClick(() => {
            Application.OpenURL(linkYt);
        });

        thanksGp.RegisterOnClick(() => {
            Application.OpenURL(linkGp);
        });

        thanksBackButton.RegisterOnClick(() => {
            setScreen(GUIManager.GUIScreenType.StartScreen);
        });

        // The locked world icon is always drawn disabled, and enableAllButtons leaves it disabled
        // as well.
        worldIconLocked.disable();



        // Must run after the inspector values are set, because every status bar rect is derived
        // from statusBarBG.rect.
        setupStatusBar();

        // No tool is active until the Go button on the ready screen selects the shovel.
        GameStateManager.Instance.selectedTool = GameStateManager.tools.none;
    }

    /// <summary>
    /// Waits for three frame ends before requesting the interstitial, so the pause menu has already
    /// been drawn when the ad is requested.
    /// </summary>
    IEnumerator Init_ShowInterstitialAd() {

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        GameStateManager.Instance.adMobScript.ProcessRequestInterstitial();
    }

    /// <summary>
    /// Rewinds the tutorial to its first image so the next opening starts there. It then either
    /// returns to the start screen or, when the tutorial was shown before a level, stops the menu
    /// music and starts the level's second initialisation step.
    /// </summary>
    void closetutorial() {
        currentImageLoaded = 0;
        tutorialImageHolder.style.normal.background = tutorialImages[currentImageLoaded];
        if (tutorialFromStartScreen) {

            setScreen(GUIManager.GUIScreenType.StartScreen);
            tutorialFromStartScreen = false;

        }
        else {

            GameStateManager.Instance.soundManager.StopBackground();

            StartCoroutine(GameStateManager.Instance.InitPlayLevel_2());

        }

    }

    /// <summary>
    /// Takes 1 for shovel, 2 for pickaxe or 3 for dynamite. It swaps each tool button's image to
    /// the selected or unselected texture. Calls made while paused are ignored entirely, leaving
    /// the images and the tool unchanged.
    /// </summary>
    public void selectTool(int toolID) {

        if (GameStateManager.Instance.isPaused) {
            return;
        }

        shovelButton.content.image = (toolID == 1 ? this.shovelButtonSelected : this.shovelButtonNotSelected);
        pickaxeButton.content.image = (toolID == 2 ? this.pickaxeButtonSelected : this.pickaxeButtonNotSelected);
        dynamiteButton.content.image = (toolID == 3 ? this.dynamiteButtonSelected : this.dynamiteButtonNotSelected);

        // The cast happens before the subtraction, so the result is the tools value one below
        // toolID. For example, 1 gives the member whose underlying value is 0.
        GameStateManager.Instance.selectedTool = (GameStateManager.tools) toolID - 1;

        // Nudges the dynamite count label 2.5 units up while the dynamite button shows its
        // selected image.
        if (toolID == 3) {
            dynamiteLabel.rect.y = 731;
        }
        else {
            dynamiteLabel.rect.y = 733.5f;
        }

    }

    /// <summary>
    /// Creates a profile from text and then selects it. An empty name does nothing. A null text
    /// throws, and the only caller catches and logs that.
    /// </summary>
    void OnDone() {

        if (text.Length > 0) {
            GameStateManager.Instance.profileManager.CreateNew(text);
            OnSelectProfile();
        }

    }

    /// <summary>
    /// Returns early when the profile manager has no current profile. Otherwise it makes text the
    /// active profile, saves and reloads the profiles, then copies that profile's money and
    /// dynamite count into the game state.
    /// </summary>
    void OnSelectProfile() {

        if (GameStateManager.Instance.profileManager.GetCurrentProfile() == null) {
            return;
        }

        GameStateManager.Instance.profileManager.SetProfile(text);
        GameStateManager.Instance.profileManager.SaveProfiles();
        GameStateManager.Instance.profileManager.LoadProfiles();

        GameStateManager.Instance.totalDollars = GameStateManager.Instance.profileManager.GetCurrentProfile().totalDollars;
        GameStateManager.Instance.dynamites = GameStateManager.Instance.profileManager.GetCurrentProfile().dynamites;
        // The button value is the inverse of soundState.
        soundButton.bVal = !GameStateManager.Instance.soundState;
    }

    /// <summary>
    /// world indexes GameStateManager.Instance.Worlds, with 0 for the first icon and 1 for the
    /// second. The current profile must exist, or LoadLevel is called on null.
    /// </summary>
    void OnWorldSelect(int world) {
        GameStateManager.Instance.selectedWorld = GameStateManager.Instance.Worlds[ world ];
        GameStateManager.Instance.profileManager.GetCurrentProfile().LoadLevel();
        setScreen(GUIManager.GUIScreenType.LevelSelectionScreen);

    }


    bool created = false;

    /// <summary>
    /// Called by Unity several times per frame, once per GUI event, so every Show call and handler
    /// registration below repeats on each event.
    /// </summary>
    void OnGUI() {

        GUI.skin = this.skin;

        // Sets the GUI scaling, so the fixed coordinates used below are in a reference resolution
        // rather than in screen pixels.
        GUIx.AutoResolution();
        GUI.depth = 5;
        switch (screenType) {
        case GUIManager.GUIScreenType.StartScreen:

            // hide banners

            if( !showingStore )
            {
                // Only when the store is closed, so banners are not hidden while the store is
                // showing over the start screen.
                if (GameStateManager.Instance.adMobScript.bannerView != null) {
                        GameStateManager.Instance.adMobScript.bannerView.Hide();
                }
            }

            startScreenBackground.Show();
            startScreenPlayButton.Show();


            startScreenFbIcon.Show();
            startScreenTwitterIcon.Show();
            startScreenYoutubeIcon.Show();
            startScreenGoogleIcon.Show();
            startScreenCalnozoIcon.Show();
            startScreenHelpIcon.Show();

            soundButton.Show();

            // The first start-screen pass creates and selects a profile named by text. Any
            // exception is only logged, and created is set afterwards regardless, so the attempt
            // is not repeated.
            if (!created) {

                text = "test";

                try {
                    OnDone();
                }
                catch (System.Exception e) {
                    Debug.Log(e.Message);
                }



                created = true;
            }
            showPlayerLives = true;
            break;
        case GUIManager.GUIScreenType.WorldScreen:

            // Registered on every pass so that Back returns to the start screen from this screen.
            // The level selection case registers a different target for the same icon.
            backIcon.RegisterOnClick(() => {
                setScreen(GUIManager.GUIScreenType.StartScreen);


            });

            worldSelectionBG.Show();
            worldScreenText.Show();
            worldIcon1.Show();

            // Shows either the locked icon or the clickable second-world icon, never both.
            if( GameStateManager.Instance.mayanWorldLocked ) {
                worldIconLocked.Show();
            } else {
                worldIcon2.Show();
            }

            backIcon.Show();
            showPlayerLives = true;
            break;
        case GUIManager.GUIScreenType.LevelSelectionScreen:
            levelSelectionBG.Show();

            backIcon.RegisterOnClick(() => {
                setScreen(GUIManager.GUIScreenType.WorldScreen);
            });

            backIcon.Show();

            levelSelectionTitle.Show();

            // The layout grid uses 100-unit buttons, each preceded by a 20-unit gap, inside a
            // 720-wide area.
            int areaWidth = 720;
            int buttonSize = 100;

            int numOfLevels = GameStateManager.Instance.selectedWorld.numOfLevels;
            int numOfUnlockedLevel = GameStateManager.Instance.selectedWorld.levelsUnlocked;

            GUILayout.BeginArea(new Rect(140, 200, areaWidth, 700));
            GUILayout.BeginVertical();
            GUILayout.Space(20);
            GUILayout.BeginHorizontal();
            // Levels are numbered from 1, while the star arrays are indexed from 0, hence the i -
            // 1 below.
            for (int i = 1; i <= numOfLevels; ++i) {
                GUILayout.Space(20);

                // Levels up to levelsUnlocked get a clickable button with three stars. Later
                // levels get a locked button that only plays a negative click sound.
                if (i <= numOfUnlockedLevel) {

                    if (GUILayout.Button(i.ToString(), levelIconStyle, GUILayout.Width(buttonSize), GUILayout.Height(buttonSize))) {
                        // Clicks are ignored while the store is open, since the grid is still
                        // drawn underneath it.
                        if (!showingStore) {
                            GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.guiClick);
                            GameStateManager.Instance.selectedLevel = i;
                            GameStateManager.Instance.LoadGamePlayLevel();
                        }
                    }

                    // Positions the stars over the button just drawn: the first at +17 x and +54
                    // y, then each 21 units further right.
                    Rect lastRect = GUILayoutUtility.GetLastRect();
                    lastRect.x += 17;
                    lastRect.y += 54;
                    if (GameStateManager.Instance.selectedWorld.stars1[i - 1]) {
                        GUI.Label(lastRect, smallStarYellow);
                    }
                    else {
                        GUI.Label(lastRect, smallStarGray);
                    }

                    lastRect.x += 21;
                    if (GameStateManager.Instance.selectedWorld.stars2[i - 1]) {
                        GUI.Label(lastRect, smallStarYellow);
                    }
                    else {
                        GUI.Label(lastRect, smallStarGray);
                    }

                    lastRect.x += 21;
                    if (GameStateManager.Instance.selectedWorld.stars3[i - 1]) {
                        GUI.Label(lastRect, smallStarYellow);
                    }
                    else {
                        GUI.Label(lastRect, smallStarGray);
                    }


                }
                else {
                    if (GUILayout.Button(i.ToString(), levelIconLockedStyle, GUILayout.Width(buttonSize), GUILayout.Height(buttonSize))) {
                        GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.negativeClick);
                    }

                    // The lock icon sits 10 units up and left of the locked button's corner.
                    Rect lastRect = GUILayoutUtility.GetLastRect();
                    lastRect.x -= 10;
                    lastRect.y -= 10;
                    GUI.Label(lastRect, lockIcon);
                }

                // Each slot is 120 wide, so a new row starts when i * 120 is a multiple of 720.
                // That happens at i = 6, 12 and so on, giving six levels per row.
                if ((i * (buttonSize + 20)) % (areaWidth) == 0) {
                    GUILayout.EndHorizontal();
                    GUILayout.Space(20);
                    GUILayout.BeginHorizontal();
                }
            }

            // Closes the last row. Every Begin above needs a matching End, or the GUI layout
            // system raises an error.
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();



            showPlayerLives = true;

            break;
        case GUIManager.GUIScreenType.ReadyScreen:
            label321.Show();
            break;
        case GUIManager.GUIScreenType.LoadingScreen:
            worldSelectionBG.Show();
            loadingButton.Show();

            showPlayerLives = false;
            break;
        case GUIManager.GUIScreenType.GamePlay:

            dynamiteLabel.content.text = GameStateManager.Instance.dynamites.ToString();
            // The gold shown is the level objective multiplied by the gold rate, not the gold
            // collected so far.
            statusBarGoldLabel.content.text = (GameStateManager.Instance.levelObjective * GameStateManager.Instance.goldRate).ToString();

            pauseButton.Show();
            cameraButton.Show();

            statusBarBGupper.Show();
            statusBarBGlower.Show();

            statusbarMoleProgress.Show();
            statusbarExProgress.Show();

            // hash tags
            statusBarHashTagsUpper.Show();
            statusBarHashTagsLower.Show();


            statusbarGold.Show();
            statusBarGoldLabel.Show();
            statusbarEx.Show();
            statusbarMole.Show();

            shovelButton.Show();
            pickaxeButton.Show();
            dynamiteButton.Show();
            dynamiteLabel.Show();

            showPlayerLives = true;

            label321.Show();

            // Each popup draws its texture. A popup with text also draws the chest item behind the
            // label, using the label's alpha so both fade together. GUI.color is restored
            // afterwards so other controls are not tinted.
            foreach (PopupInGame popup in popups) {
                GUI.DrawTexture(popup.rect, popup.texture);

                if (popup.text != null) {
                    Color stored = GUI.color;

                    Color textColor = popup.labelStyle.normal.textColor;
                    GUI.color = new Color(1, 1, 1, textColor.a);

                    GUI.DrawTexture(popUpItemRect, chestItem);

                    GUI.color = stored;

                    GUI.Label(popUpItemRect, popup.text, popup.labelStyle);
                }
            }

            if (showPauseMenu) {

                // Pause and level-end labels read as world index, then " - ", then level. For
                // example, world 1 level 3 gives "1 - 3".
                pauseLevelNumber.content.text = GameStateManager.Instance.selectedWorld.index + " - " + GameStateManager.Instance.selectedLevel;
                pauseScreenBackground.Show();

                pauseLabel.Show();
                pauseLevelNumber.Show();

                restratButton.Show();
                levelSelectionButton.Show();
                soundButton.Show();
                resumeButton.Show();
            }

            break;
        case GUIManager.GUIScreenType.WinScreen:

            // The three end buttons are spread at fixed x positions. These are set on every pass
            // because the lost screen moves the same buttons.
            levelEndRestartButton.rect.x = 257;
            levelEndLevelSelectionButton.rect.x = 456;
            levelEndNextLevelButton.rect.x = 647;

            levelEndLevelLabel.content.text = GameStateManager.Instance.selectedWorld.index + " - " + GameStateManager.Instance.selectedLevel;
            levelEndGoldLabel.content.text = GameStateManager.Instance.levelEndScore.ToString();
            levelEndLabel.content.text = "You Won!";

            levelEndLabel.Show();
            levelEndLevelLabel.Show();
            levelEndStar1.Show();
            levelEndStar2.Show();
            levelEndStar3.Show();
            levelEndGold.Show();
            levelEndGoldLabel.Show();

            // Banners are hidden only once the end controls are shown.
            if (showLevelEndControls) {
                // hide banners

                if (GameStateManager.Instance.adMobScript.bannerView != null) {
                    GameStateManager.Instance.adMobScript.bannerView.Hide();
                }

                levelEndRestartButton.Show();
                levelEndLevelSelectionButton.Show();
                levelEndNextLevelButton.Show();
            }

            showPlayerLives = true;

            break;
        case GUIManager.GUIScreenType.LostScreen:

            // When selectedLevel is at or beyond levelsUnlocked, there is no next level, so the
            // two remaining buttons move to 314 and 595. Otherwise they use the win-screen
            // positions, and Next is shown as well.
            if (GameStateManager.Instance.selectedWorld.levelsUnlocked <= GameStateManager.Instance.selectedLevel) {
                levelEndRestartButton.rect.x = 314;
                levelEndLevelSelectionButton.rect.x = 595;
            } else {
                levelEndRestartButton.rect.x = 257;
                levelEndLevelSelectionButton.rect.x = 456;
            }

            levelEndLevelLabel.content.text = GameStateManager.Instance.selectedWorld.index + " - " + GameStateManager.Instance.selectedLevel;
            // A lost level always shows 0 gold.
            levelEndGoldLabel.content.text = "0";
            levelEndLabel.content.text = "Mole Won!";

            levelEndLabel.Show();
            levelEndLevelLabel.Show();
            levelEndStar1.Show();
            levelEndStar2.Show();
            levelEndStar3.Show();
            levelEndGold.Show();
            levelEndGoldLabel.Show();

            if (showLevelEndControls) {
                levelEndRestartButton.Show();
                levelEndLevelSelectionButton.Show();

                if(GameStateManager.Instance.selectedWorld.levelsUnlocked > GameStateManager.Instance.selectedLevel) {
                    levelEndNextLevelButton.Show();
                }
            }

            showPlayerLives = true;

            break;
        case GUIManager.GUIScreenType.Tutorial:
            tutorialImageHolder.Show();
            tutorialNextButton.Show();
            // Back also appears on the first image when the tutorial came from the start screen,
            // where it closes the tutorial.
            if (currentImageLoaded > 0 || tutorialFromStartScreen) {
                tutorialBackButton.Show();
            }
            tutorialCloseButton.Show();

            showPlayerLives = false;
            break;
        case GUIManager.GUIScreenType.ThanksScreen:
            thanksBackground.Show();
            thanksText.Show();
            thanksLogo.Show();
            thanksFb.Show();
            thanksTw.Show();
            thanksYt.Show();
            thanksGp.Show();
            thanksBackButton.Show();

            showPlayerLives = false;
            break;
        }


        // The money bar with the store plus icon is drawn after the screen content on screens that
        // set showPlayerLives, except while the pause menu is open. Loading, tutorial and thanks
        // screens turn it off.
        if (showPlayerLives && !showPauseMenu) {

            if (screenType == GUIManager.GUIScreenType.GamePlay) {
                dollarsLabel.content.text = GameStateManager.Instance.totalDollars.ToString();
            } else {
                dollarsLabel.content.text = GameStateManager.Instance.totalDollars.ToString();
            }

            startScreenDollarsBox.Show();
            startScreenPlusIcon.Show();
            dollarsLabel.Show();

            startScreenGoldNugget.Show();
        }
    }

    /// <summary>
    /// Derives the status bar layout from statusBarBG.rect. The background is split into an upper
    /// and a lower half, each 2 units narrower, and the hash-tag overlays share those rects. Three
    /// 64 by 64 icons are centred horizontally: gold at mid-height, the mole icon centred 23 units
    /// below the top, and the other icon centred 13 units above the bottom.
    /// </summary>
    public void setupStatusBar() {

        float labelWidth = 64;
        float labelHeight = 64;


        float spacingMole = 23;
        float spacingEx = 13;

        Rect rect = statusBarBG.rect;

        statusBarBGupper.rect = new Rect(rect.x, rect.y, rect.width - 2, rect.height * 0.5f);
        statusBarBGlower.rect = new Rect(rect.x, rect.y + rect.height * 0.5f, rect.width - 2, rect.height * 0.5f);

        statusBarHashTagsUpper.rect = statusBarBGupper.rect;
        statusBarHashTagsLower.rect = statusBarBGlower.rect;

        // Each icon's y is its centre line minus half the icon height. For example, with y 100 and
        // height 400, the gold icon spans 268 to 332.
        statusbarGold.rect = new Rect(rect.center.x - labelWidth * 0.5f, rect.y + (rect.height * 0.5f) - (labelHeight * 0.5f), labelWidth, labelHeight);
        statusbarMole.rect = new Rect(rect.center.x - labelWidth * 0.5f, rect.y + spacingMole - (labelHeight * 0.5f), labelWidth, labelHeight);
        statusbarEx.rect = new Rect(rect.center.x - labelWidth * 0.5f, rect.y + rect.height - spacingEx - (labelHeight * 0.5f), labelWidth, labelHeight);

        // The progress items are zero-height lines at the same heights as the mole and lower icon
        // centres, spanning the full bar width.
        statusbarMoleProgress.rect = new Rect(rect.x, rect.y + spacingMole, rect.width, 0);
        statusbarExProgress.rect = new Rect(rect.x, rect.y + rect.height - spacingEx, rect.width, 0);



    }


    /* Disable Or Enable All Buttons*/

    /*Disable All Buttons*/
    public void disbaleAllButtons() {

        // Disables every interactive element this class registers handlers on, except the tutorial
        // and thanks-screen buttons. It is used while the store covers the screen.
        startScreenPlayButton.disable();
        startScreenPlusIcon.disable();
        startScreenFbIcon.disable();
        startScreenTwitterIcon.disable();
        startScreenCalnozoIcon.disable();
        startScreenHelpIcon.disable();

        worldIcon1.disable();
        worldIconLocked.disable();
        worldIcon2.disable();
        backIcon.disable();

        readyScreenGoButton.disable();

        pauseButton.disable();

        shovelButton.disable();
        pickaxeButton.disable();
        dynamiteButton.disable();

        restratButton.disable();
        levelSelectionButton.disable();
        resumeButton.disable();
        soundButton.disable();

        cameraButton.disable();

        levelEndLevelSelectionButton.disable();
        levelEndNextLevelButton.disable();
        levelEndRestartButton.disable();
    }

    /*Enable All Buttons*/
    public void enableAllButtons() {

        // Re-enables the same set of elements as disbaleAllButtons, except worldIconLocked, which
        // stays disabled as set in Start.
        startScreenPlayButton.enable();
        startScreenPlusIcon.enable();
        startScreenFbIcon.enable();
        startScreenTwitterIcon.enable();
        startScreenCalnozoIcon.enable();
        startScreenHelpIcon.enable();

        worldIcon1.enable();
        worldIcon2.enable();
        backIcon.enable();

        readyScreenGoButton.enable();

        pauseButton.enable();

        shovelButton.enable();
        pickaxeButton.enable();
        dynamiteButton.enable();

        restratButton.enable();
        levelSelectionButton.enable();
        resumeButton.enable();
        soundButton.enable();

        cameraButton.enable();

        levelEndLevelSelectionButton.enable();
        levelEndNextLevelButton.enable();
        levelEndRestartButton.enable();
    }
}
