/*
 * Runs a menu and in-game HUD that survives scene loads, built from NGUI panels, labels and
 * sprites. It usually changes screens by hiding the panels with DisableAll and then showing one,
 * and it stores the panel to come back to in currentMenu. Start builds the level tiles and
 * sensitivity pips from the scene hierarchy and sorts them by object name, so a list index matches
 * a level or step number. Choosing a level writes GameManager.currentLevel and Loader.levelToLoad
 * and then loads the "loading" scene. OnLevelWasLoaded then either starts the HUD and resets
 * Timer, or goes back to ride selection.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GUIController : SingletonBehaviour<GUIController> {

    public GameObject panelChooseRide;
    public GameObject panelChooseMode;
    public GameObject panelLevels;
    public GameObject panelSettings;
    public GameObject panelPause;
    public GameObject panelSummary;
    public GameObject panelSummaryFailed;
    public GameObject panelGame;
    public GameObject panelShop;
    public GameObject panelUnlockLevel;
    public GameObject panelAdNotAvailable;
    public GameObject panelContinue;
    public GameObject panelBuyContinue;
    public GameObject[] panelsHelp;
    public GameObject panelMoreGames;
    public GameObject LoadingSplash;

    public Transform sensitivityParent;

    /// <summary>
    /// The "On" sprite of each sensitivity step, sorted by the step's object name so that index i
    /// is lit once sensitivity exceeds i.
    /// </summary>
    List<UISprite> sensitivitySprites = new List<UISprite>();
    /// <summary>
    /// The panel that LeaveShop and LeaveSettings show again. The Enter methods, Pause and GameOver
    /// set it, but EnterShop and EnterSettings do not, so leaving those returns to the screen that
    /// was open before them.
    /// </summary>
    GameObject currentMenu;
    /// <summary>
    /// Index into panelsHelp of the help page being shown; it wraps around at both ends.
    /// </summary>
    int helpIdx;
    bool multiplayerGame = false;

    public UILabel smallLevel;
    public UILabel bigLevel;

    public UILabel summaryBestTime;
    public UILabel summaryTime;
    public UILabel summaryTargetTime;
    public UILabel summaryScore;
    public UISprite[] summaryStars;

    public UILabel summaryFailedBestTime;
    public UILabel summaryFailedTargetTime;

    public UILabel protectionsFromGameModeLabel;

    public UILabel[] worldRanks;

    public Transform levelGrid;
    [HideInInspector]
    public Timer timer;

    /// <summary>
    /// Holds references into one tile under levelGrid, found by fixed child names under the tile's
    /// second child.
    /// </summary>
    internal class Level {
        public GameObject parent;
        public GameObject lockSprite;
        public UILabel score;
        public List<UISprite> stars = new List<UISprite>();
    }
    /// <summary>
    /// Sorted by tile name in Start, so an index here is the zero-based level number used with
    /// levelsUnlocked, levelScores and levelStars.
    /// </summary>
    List<Level> levels = new List<Level>();

    /// <summary>
    /// Static, so it is shared by every instance: the first GUIController kept across scene loads
    /// wins, and any later copy is destroyed in Awake.
    /// </summary>
    static bool menuCreated = false;
    void Awake() {
        if (!menuCreated) {
            menuCreated = true;
            DontDestroyOnLoad(gameObject);
            // Points the shared instance at this surviving object.
            _instance = this;
        }
        else {
            // Destroys the copy in the same frame, so it never builds its own lists or shows
            // panels.
            DestroyImmediate(gameObject);
        }
    }

    void Start() {
        DisableAll();

        // Treats each child of levelGrid as a tile; GetChild(1) must hold "Label - score", "Lock"
        // and "Stars", or the lookups fail.
        foreach (Transform child in levelGrid) {
            Level level = new Level();
            level.parent = child.gameObject;
            level.score = child.GetChild(1).FindChild("Label - score").GetComponent<UILabel>();
            level.lockSprite = child.GetChild(1).FindChild("Lock").gameObject;
            foreach (Transform star in child.GetChild(1).FindChild("Stars")) {
                level.stars.Add(star.GetComponent<UISprite>());
            }
            // Sorting stars by name makes stars[j] the j-th star that PrepareLevelSelection
            // lights.
            level.stars.Sort(((x, y) => string.Compare(x.name, y.name)));
            levels.Add(level);
        }
        // Tile names have to sort in level order as strings, for example zero-padded, because
        // string comparison puts "10" before "2".
        levels.Sort(((x, y) => string.Compare(x.parent.name, y.parent.name)));

        foreach (Transform child in sensitivityParent) {
            sensitivitySprites.Add(child.FindChild("On").GetComponent<UISprite>());
        }
        // Sorts by the parent's name because every sprite here is called "On".
        sensitivitySprites.Sort(((x, y) => string.Compare(x.transform.parent.name, y.transform.parent.name)));

        UpdateSensitivityGrid();

        // If this object is created inside a game, it shows the HUD and level banner and caches
        // Timer, but it does not call timer.Reset as OnLevelWasLoaded does.
        if (SingletonBehaviour<GameManager>.instance.inGame) {
            panelGame.SetActive(true);
            ShowLevel();
            timer = SingletonBehaviour<Timer>.instance;
        }
        else {
            EnterChooseRide();
        }
    }

    /// <summary>
    /// Leaves panelsHelp, panelMoreGames and LoadingSplash alone, so the help pages and the
    /// more-games panel keep whatever state they had.
    /// </summary>
    void DisableAll() {
        panelChooseMode.SetActive(false);
        panelChooseRide.SetActive(false);
        panelLevels.SetActive(false);
        panelSettings.SetActive(false);
        panelPause.SetActive(false);
        panelSummary.SetActive(false);
        panelSummaryFailed.SetActive(false);
        panelGame.SetActive(false);
        panelShop.SetActive(false);
        panelUnlockLevel.SetActive(false);
        panelAdNotAvailable.SetActive(false);
        panelContinue.SetActive(false);
        panelBuyContinue.SetActive(false);
    }

    public void EnterChooseMode() {
        DisableAll();
        panelChooseMode.SetActive(true);
        currentMenu = panelChooseMode;
    }

    public void EnterChooseRide() {
        if (!multiplayerGame) {
            // Outside multiplayer, each visit to ride selection asks for both an interstitial ad
            // and a banner ad.
            AdsController.instance.ShowAd(AdsController.main_menu);
            AdsController.instance.ShowBanner(AdsController.main_menu_banner);
        }
        DisableAll();
        panelChooseRide.SetActive(true);
        currentMenu = panelChooseRide;
    }

    public void EnterShop() {
        DisableAll();
        panelShop.SetActive(true);
    }

    /// <summary>
    /// Hides only the shop instead of calling DisableAll, then shows the remembered panel again.
    /// </summary>
    public void LeaveShop() {
        panelShop.SetActive(false);
        currentMenu.SetActive(true);
    }

    public void EnterSettings() {
        DisableAll();
        panelSettings.SetActive(true);
    }

    public void LeaveSettings() {
        DisableAll();
        currentMenu.SetActive(true);
    }

    public void EnterLevels() {
        // Does nothing during a running multiplayer match.
        if (SingletonBehaviour<GameManager>.instance.inGame && multiplayerGame) {
            return;
        }
        DisableAll();
        PrepareLevelSelection();
        panelLevels.SetActive(true);
        currentMenu = panelLevels;
    }

    /// <summary>
    /// Chooses where to go back to. In a game, it goes to the pause panel if the game has not
    /// ended, or else to the summary that matches win. Outside a game, it goes to ride selection in
    /// multiplayer, clearing the flag afterwards, or else to mode selection.
    /// </summary>
    public void BackFromLevels() {
        DisableAll();
        if (SingletonBehaviour<GameManager>.instance.inGame) {
            if (!SingletonBehaviour<GameManager>.instance.gameEnded) {
                currentMenu = panelPause;
                panelPause.SetActive(true);
            } else {
                if (SingletonBehaviour<GameManager>.instance.win) {
                    currentMenu = panelSummary;
                    panelSummary.SetActive(true);
                }
                else {
                    currentMenu = panelSummaryFailed;
                    panelSummaryFailed.SetActive(true);
                }
            }
        }
        else if(multiplayerGame) {
            EnterChooseRide();
            multiplayerGame = false;
        }
        else {
            EnterChooseMode();
        }

    }

    public void SelectLevel() {
        GameObject selected = UICamera.selectedObject;
        // UICamera.selectedObject is the tile that was clicked; its position in the sorted levels
        // list is the level number.
        int level = levels.IndexOf(levels.FirstOrDefault(i => i.parent == selected));
        if (SingletonBehaviour<GameManager>.instance.levelsUnlocked[SingletonBehaviour<GameManager>.instance.selectedCar][level] == 1) {
            SingletonBehaviour<GameManager>.instance.currentLevel = level;
            // Stores level + 1, while the main-menu paths store 0; for example, level 0 stores 1.
            Loader.levelToLoad = level + 1;
            if (multiplayerGame) {
                if(SingletonBehaviour<GameManager>.instance.inGame) {
                }
            } else {
                // Shows a splash object and hides the level panel before the scene loads by name.
                Instantiate(LoadingSplash);
                panelLevels.SetActive(false);
                Application.LoadLevel("loading");
            }
        }
        else {
            // A locked level opens the unlock panel instead of loading.
            ShowUnlockLevel(level);
        }
    }

    public void NextLevel() {
        int level = 0;
        // Steps forward and stops at the last level. With 10 levels, currentLevel 3 becomes 4, and
        // currentLevel 9 loads level 9 again.
        if (SingletonBehaviour<GameManager>.instance.currentLevel < SingletonBehaviour<GameManager>.instance.levels - 1) {
            level = SingletonBehaviour<GameManager>.instance.currentLevel + 1;
        }
        else {
            level = SingletonBehaviour<GameManager>.instance.currentLevel;
        }
        if (SingletonBehaviour<GameManager>.instance.levelsUnlocked[SingletonBehaviour<GameManager>.instance.selectedCar][level] == 1) {
            SingletonBehaviour<GameManager>.instance.currentLevel = level;
            Loader.levelToLoad = level + 1;
            DisableAll();
            Application.LoadLevel("loading");
        }
        else {
            ShowUnlockLevel(level);
        }
    }

    void ShowUnlockLevel(int level) {
        DisableAll();
        panelUnlockLevel.SetActive(true);
        // Both the video-ad controller and the shop controller get the same level index.
        VideoAdsController.instance.levelToUnlock = level;
        ShopController.instance.levelToUnlock = level;
    }

    public void CloseUnlockLevel() {
        panelUnlockLevel.SetActive(false);
        // Going through EnterLevels runs PrepareLevelSelection again, so the tiles reflect any
        // unlock made while the panel was open.
        EnterLevels();
    }

    /// <summary>
    /// An unlocked tile hides its lock, shows its score and lights its first levelStars stars: with
    /// 2 stars earned out of 3 sprites, stars 0 and 1 are on and star 2 is off. A locked tile only
    /// shows its lock; its score text and stars are left as they were.
    /// </summary>
    void PrepareLevelSelection() {
        for (int i = 0; i < levels.Count; i++) {
            if (SingletonBehaviour<GameManager>.instance.levelsUnlocked[SingletonBehaviour<GameManager>.instance.selectedCar][i] == 1) {
                levels[i].lockSprite.SetActive(false);
                levels[i].score.text = SingletonBehaviour<GameManager>.instance.levelScores[SingletonBehaviour<GameManager>.instance.selectedCar][i].ToString();
                for (int j = 0; j < levels[i].stars.Count; j++) {
                    if (SingletonBehaviour<GameManager>.instance.levelStars[SingletonBehaviour<GameManager>.instance.selectedCar][i] > j) {
                        levels[i].stars[j].enabled = true;
                    }
                    else {
                        levels[i].stars[j].enabled = false;
                    }
                }
            }
            else {
                levels[i].lockSprite.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Pauses through GameManager and swaps the HUD for the pause panel; Resume reverses this swap.
    /// </summary>
    public void Pause() {
        SingletonBehaviour<GameManager>.instance.Pause();
        currentMenu = panelPause;
        panelGame.SetActive(false);
        panelPause.SetActive(true);
    }

    public void Resume() {
        SingletonBehaviour<GameManager>.instance.Resume();
        panelPause.SetActive(false);
        panelGame.SetActive(true);
    }

    /// <summary>
    /// Clears the multiplayer flag and loads the menu by storing 0 in Loader.levelToLoad.
    /// </summary>
    public void EndMultiplayerGame() {
        multiplayerGame = false;
        DisableAll();
        Loader.levelToLoad = 0;
        Application.LoadLevel("loading");
    }

    public void LoadMainMenu() {
        if(multiplayerGame) {
        }
        else {
            DisableAll();
            Loader.levelToLoad = 0;
            Application.LoadLevel("loading");
        }
    }

    public void Retry() {
        // Blocked during a running multiplayer match; otherwise it reloads the current level with
        // the value currentLevel + 1.
        if (SingletonBehaviour<GameManager>.instance.inGame && multiplayerGame) {
            return;
        }
        DisableAll();
        Loader.levelToLoad = SingletonBehaviour<GameManager>.instance.currentLevel + 1;
        Application.LoadLevel("loading");
    }

    /// <summary>
    /// Static, so the count survives scene loads. The "FirstRateQuestion" preference goes from 0 to
    /// 1 on the third game over, which also resets the count to 0. It then goes from 1 to 2 when
    /// the count reaches 6 again. Each step shows the rate dialog, and once the value is 2 the
    /// dialog does not appear again.
    /// </summary>
    static int gameOverCount = 0;
    public void GameOver(bool win) {
        DisableAll();
        if (multiplayerGame) {
        }
        else {
            AdsController.instance.ShowAd(AdsController.game_over);
            AdsController.instance.ShowBanner(AdsController.game_over_banner);
            gameOverCount++;
            if (gameOverCount >= 3 && PlayerPrefs.GetInt("FirstRateQuestion", 0) == 0) {
                PlayerPrefs.SetInt("FirstRateQuestion", 1);
                RateUs.ShowRateDialog();
                gameOverCount = 0;
            }
            if(gameOverCount >= 6 && PlayerPrefs.GetInt("FirstRateQuestion", 0) == 1) {
                PlayerPrefs.SetInt("FirstRateQuestion", 2);
                RateUs.ShowRateDialog();
            }
            if (win) {
                panelSummary.SetActive(true);
                currentMenu = panelSummary;
                // draw best score
                summaryScore.text = SingletonBehaviour<GameManager>.instance.levelScores[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel].ToString();
                // draw times
                summaryBestTime.text = SingletonBehaviour<GameManager>.instance.levelTimes[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel].ToString("00:00");
                // Splits guiTime into minutes and seconds with integer division: 125.7 s gives 2
                // and 5, which shows as "02:05".
                summaryTime.text = ((int)SingletonBehaviour<Timer>.instance.guiTime / 60).ToString("00") + ":" + ((int)SingletonBehaviour<Timer>.instance.guiTime % 60).ToString("00");
                summaryTargetTime.text = ((int)SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel] / 60).ToString("00") + ":" + ((int)SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel] % 60).ToString("00");
                // draw stars
                for (int i = 0; i < summaryStars.Length; i++) {
                    // Lights the stars whose index is below Timer.score; a score of 2 lights the
                    // first two.
                    summaryStars[i].enabled = i < SingletonBehaviour<Timer>.instance.score;
                }
            }
            else {
                // The failed screen shows only the best time and target time, with no score or
                // stars.
                currentMenu = panelSummaryFailed;
                // draw times
                summaryFailedBestTime.text = SingletonBehaviour<GameManager>.instance.levelTimes[SingletonBehaviour<GameManager>.instance.selectedCar][SingletonBehaviour<GameManager>.instance.currentLevel].ToString("00:00");
                summaryFailedTargetTime.text = ((int)SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel] / 60).ToString("00") + ":" + ((int)SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel] % 60).ToString("00");
                panelSummaryFailed.SetActive(true);
            }
        }
    }

    void ShowLevel() {
        bigLevel.transform.parent.gameObject.SetActive(true);
        smallLevel.text = "LEVEL " + (SingletonBehaviour<GameManager>.instance.currentLevel + 1).ToString("00");
        bigLevel.text = "LEVEL " + (SingletonBehaviour<GameManager>.instance.currentLevel + 1).ToString("00");
        // Calls DelayedLevelHide by name after 2.4 seconds to hide the big banner; the small label
        // stays visible.
        Invoke("DelayedLevelHide", 2.4f);
    }

    void DelayedLevelHide() {
        bigLevel.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the AdMob banner after every scene load. Any scene other than "main scene" and
    /// "loading" counts as gameplay, which gets the HUD, the level banner, a Timer reset and a
    /// hidden progress bar.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        SingletonBehaviour<AdMobController>.instance.HideBanner();
        if (Application.loadedLevelName != "main scene" &&
            Application.loadedLevelName != "loading") {
            panelGame.SetActive(true);
            ShowLevel();
            timer = SingletonBehaviour<Timer>.instance;
            timer.Reset();
            DisableProgressBar();
        }
        else if (Application.loadedLevelName == "main scene") {
            EnterChooseRide();
        }
    }

    public void RestorePruchases() {
        ShopController.instance.RestorePurchases();
    }

    /// <summary>
    /// Records which flow asked for the video ad, so that CloseVideoNotAvailable goes back to the
    /// buy-continue panel or to the unlock panel.
    /// </summary>
    public void VideoNotAvailable(bool continueAd = false) {
        adForContinue = continueAd;
        panelAdNotAvailable.SetActive(true);
        panelBuyContinue.SetActive(false);
        panelUnlockLevel.SetActive(false);
    }

    public void CloseVideoNotAvailable() {
        panelAdNotAvailable.SetActive(false);
        if (adForContinue) {
            panelBuyContinue.SetActive(true);
        }
        else {
            panelUnlockLevel.SetActive(true);
        }
        // Resets the flag so the next call starts from the unlock-level default.
        adForContinue = false;
    }

    public void ShowMoreGames() {
        Application.OpenURL("http://more-apps.example/more-apps/index.php?id=android&account=sample");
    }

    public void CloseMoreGames() {
        panelMoreGames.SetActive(false);
    }

    // replay
    public void SharingReplay() {
        Everyplay.ShowSharingModal();
    }

    public void ShowReplay() {
        if (Everyplay.IsSupported()) {
            Everyplay.Show();
        }
    }

    // continue
    bool adForContinue = false;
    public void ShowContinue() {
        // Pauses replay recording only where both Everyplay checks pass; ResumeFromContinue uses
        // the same checks to resume it.
        if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported()) {
            Everyplay.PauseRecording();
        }
        // A timeScale of 0 makes Time.deltaTime zero, which stops Timer while the continue panel
        // is up; ResumeFromContinue sets it back to 1.
        Time.timeScale = 0;
        // Shows "unlimited" when crashProtectionsFromMode is -1 or protection has been bought;
        // otherwise it shows the number left.
        protectionsFromGameModeLabel.text = (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode == -1 || SingletonBehaviour<GameManager>.instance.crashProtectionBought) ? "unlimited" : SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode.ToString();
        panelGame.SetActive(false);
        panelContinue.SetActive(true);
    }

    public void CancelContinue() {
        SingletonBehaviour<GameManager>.instance.GameOver(false);
    }

    public void UseContinue() {
        // Checks in this order: baby and kids modes continue for free; otherwise one of the mode's
        // protections is used up, for example 2 becomes 1; otherwise bought protection lets the
        // player continue; otherwise the purchase panel is offered.
        if (SingletonBehaviour<GameManager>.instance.selectedMode == GameManager.GameModes.baby ||
                SingletonBehaviour<GameManager>.instance.selectedMode == GameManager.GameModes.kids) {
            ResumeFromContinue();
        }
        else if (SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode > 0) {
            SingletonBehaviour<GameManager>.instance.crashProtectionsFromMode--;
            ResumeFromContinue();
        }
        else {
            if (SingletonBehaviour<GameManager>.instance.crashProtectionBought) {
                ResumeFromContinue();
            }
            else {
                ShowBuyProtections();
            }
        }
    }

    void ShowBuyProtections() {
        panelContinue.SetActive(false);
        panelBuyContinue.SetActive(true);

    }

    public void CloseBuyProtections() {
        panelBuyContinue.SetActive(false);
        panelContinue.SetActive(true);
    }

    // continue with video

    public void ShowAdForContinue() {
        // Tells the video controller that the ad it shows is for a continue.
        VideoAdsController.instance.adForContinue = true;
        VideoAdsController.instance.ShowVideoAd();
    }

    public void ResumeFromContinue() {
        // Stops the boat and sets the gas to zero so play resumes from rest, then unfreezes time.
        SingletonBehaviour<BoatManager>.instance.currentBoat.Stop();
        SingletonBehaviour<TouchSteering>.instance.gasValue = 0;
        Time.timeScale = 1;
        if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported()) {
            Everyplay.ResumeRecording();
        }
        panelContinue.SetActive(false);
        panelBuyContinue.SetActive(false);
        panelGame.SetActive(true);
        SingletonBehaviour<BoatManager>.instance.currentBoat.ResumeEngineSound();
    }

    // help
    public void OpenHelp() {
        panelPause.SetActive(false);
        helpIdx = 0;
        panelsHelp[helpIdx].SetActive(true);
    }

    public void HelpNextPage() {
        panelsHelp[helpIdx].SetActive(false);
        // Wraps around at the end: with 3 pages, "next" from page 2 goes to page 0, and "previous"
        // from page 0 goes to page 2.
        helpIdx = helpIdx == panelsHelp.Length - 1 ? 0 : helpIdx + 1;
        panelsHelp[helpIdx].SetActive(true);
    }

    public void HelpPreviousPage() {
        panelsHelp[helpIdx].SetActive(false);
        helpIdx = helpIdx == 0 ? panelsHelp.Length - 1 : helpIdx - 1;
        panelsHelp[helpIdx].SetActive(true);
    }

    public void CloseHelp() {
        panelsHelp[helpIdx].SetActive(false);
        panelPause.SetActive(true);
    }

    public void SensitivityUp() {
        // Keeps sensitivity between 0 and 10 and redraws the pips after each change.
        if (SingletonBehaviour<GameManager>.instance.settings.sensitivity < 10) {
            SingletonBehaviour<GameManager>.instance.settings.sensitivity++;
            UpdateSensitivityGrid();
        }
    }

    public void SensitivityDown() {
        if (SingletonBehaviour<GameManager>.instance.settings.sensitivity > 0) {
            SingletonBehaviour<GameManager>.instance.settings.sensitivity--;
            UpdateSensitivityGrid();
        }
    }

    void UpdateSensitivityGrid() {
        for (int i = 0; i < sensitivitySprites.Count; i++) {
            // Lights the first sensitivity pips: a value of 4 lights indexes 0 to 3, and 0 lights
            // none.
            if (i <= SingletonBehaviour<GameManager>.instance.settings.sensitivity - 1) {
                sensitivitySprites[i].enabled = true;
            }
            else {
                sensitivitySprites[i].enabled = false;
            }
        }
    }

    // progress bar

    public GameObject progressBar;
    public UISprite progressBarValue;
    public UILabel parkingSpeedLabel;
    public UILabel parkingEngineWarning;
    public UILabel parkingAcc;
    /// <summary>
    /// level is a fraction from 0 to 1 used as the fill. The percentage is cut off, not rounded, so
    /// 0.756 shows "75%". The warning stays visible while the engine is on.
    /// </summary>
    public void UpdateProgressBar(float level, float currentSpeed, bool engineOn) {
        progressBar.SetActive(true);
        progressBarValue.fillAmount = level;
        parkingAcc.text = ((int)(level * 100)).ToString() + "%";
        parkingSpeedLabel.text = "Speed: " + currentSpeed.ToString("0.00") + " km/h ( max 5km/h )";
        if (engineOn) {
            parkingEngineWarning.enabled = true;
        }
        else {
            parkingEngineWarning.enabled = false;
        }
    }

    public void DisableProgressBar() {
        progressBar.SetActive(false);
    }

    // ranks
    public void UpdateRank(int rank) {
        // Writes the same rank into every rank label.
        foreach (UILabel label in worldRanks) {
            label.text = rank.ToString();
        }
    }

    public void OpenLeaderboards() {
        Social.ShowLeaderboardUI();
    }

    public void SelectMultiplayerGame() {
    }
}
