/*
 * Keeps one game-wide state object that survives scene loads. Progress per boat and level,
 * unlocked modes, purchases and steering settings are read from PlayerPrefs on the first Awake.
 * Save writes them back after each change, on pausing and on quit. Menu choices update this state
 * and move GUIController to the next screen, and GameOver records a won level's score, stars and
 * time.
 */
using UnityEngine;

public class GameManager : SingletonBehaviour<GameManager> {

    public enum GameModes {
        normal,
        fun,
        kids,
        baby
    }

    [System.Serializable]
    public class Settings {
        public bool wheelSteering = true;
        public bool buttonSteering = false;
        public bool tiltSteering = false;
        public bool rightHanded = true;
        public int sensitivity = 5;
    }

    public Settings settings = new Settings();

    public int boats = 2;
    public int levels = 3;
    public float[] targetTimes = { 60f, 90f, 120f };

    public int selectedCar;
    public GameModes selectedMode = GameModes.normal;
    public int currentLevel;

    /// <summary>
    /// Indexed [boat][level] and sized in Load from boats and levels.
    /// </summary>
    public int[][] levelsUnlocked;
    public int[][] levelScores;
    public int[][] levelStars;
    /// <summary>
    /// Times are packed as minutes × 100 + seconds; 0 means none recorded.
    /// </summary>
    public int[][] levelTimes;
    /// <summary>
    /// Indexed by GameModes value.
    /// </summary>
    bool[] modesUnlocked = new bool[4];

    public bool removeAds;
    public bool crashProtectionBought;
    public int crashProtectionsFromMode = 1;

    public bool inGame;
    public bool gameEnded;
    public bool win;
    public bool everythingSet;

    void Awake() {
        // A second GameManager, as when the splash scene loads again, destroys itself so the first
        // one and its loaded progress stay.
        if (_instance == null || _instance == this) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            Load();
        }
        else {
            Destroy(gameObject);
        }
    }

    void Load() {
        levelsUnlocked = new int[boats][];
        levelScores = new int[boats][];
        levelStars = new int[boats][];
        levelTimes = new int[boats][];
        for (int b = 0; b < boats; b++) {
            levelsUnlocked[b] = new int[levels];
            levelScores[b] = new int[levels];
            levelStars[b] = new int[levels];
            levelTimes[b] = new int[levels];
            for (int l = 0; l < levels; l++) {
                // Keys join boat and level, e.g. levelUnlocked1_2; level 0 of each boat starts
                // unlocked.
                levelsUnlocked[b][l] = PlayerPrefs.GetInt("levelUnlocked" + b + "_" + l, l == 0 ? 1 : 0);
                levelScores[b][l] = PlayerPrefs.GetInt("levelScore" + b + "_" + l, 0);
                levelStars[b][l] = PlayerPrefs.GetInt("levelStars" + b + "_" + l, 0);
                levelTimes[b][l] = PlayerPrefs.GetInt("levelTime" + b + "_" + l, 0);
            }
        }
        for (int m = 0; m < modesUnlocked.Length; m++) {
            // Only normal mode is unlocked by default.
            modesUnlocked[m] = GetBool("modeUnlocked" + m, m == (int)GameModes.normal);
        }
        removeAds = GetBool("removeAds", removeAds);
        crashProtectionBought = GetBool("crashProtectionBought", crashProtectionBought);
        settings.wheelSteering = GetBool("wheelSteering", settings.wheelSteering);
        settings.buttonSteering = GetBool("buttonSteering", settings.buttonSteering);
        settings.tiltSteering = GetBool("tiltSteering", settings.tiltSteering);
        settings.rightHanded = GetBool("rightHanded", settings.rightHanded);
        settings.sensitivity = PlayerPrefs.GetInt("sensitivity", settings.sensitivity);
        selectedCar = PlayerPrefs.GetInt("selectedCar", selectedCar);
        selectedMode = (GameModes)PlayerPrefs.GetInt("selectedMode", (int)selectedMode);
        everythingSet = true;
    }

    bool GetBool(string key, bool defaultValue) {
        // Booleans are stored as 1 and 0; any other stored value reads false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Writes the same keys Load reads, then flushes them with PlayerPrefs.Save.
    /// </summary>
    void Save() {
        for (int b = 0; b < boats; b++) {
            for (int l = 0; l < levels; l++) {
                PlayerPrefs.SetInt("levelUnlocked" + b + "_" + l, levelsUnlocked[b][l]);
                PlayerPrefs.SetInt("levelScore" + b + "_" + l, levelScores[b][l]);
                PlayerPrefs.SetInt("levelStars" + b + "_" + l, levelStars[b][l]);
                PlayerPrefs.SetInt("levelTime" + b + "_" + l, levelTimes[b][l]);
            }
        }
        for (int m = 0; m < modesUnlocked.Length; m++) {
            SetBool("modeUnlocked" + m, modesUnlocked[m]);
        }
        SetBool("removeAds", removeAds);
        SetBool("crashProtectionBought", crashProtectionBought);
        SetBool("wheelSteering", settings.wheelSteering);
        SetBool("buttonSteering", settings.buttonSteering);
        SetBool("tiltSteering", settings.tiltSteering);
        SetBool("rightHanded", settings.rightHanded);
        PlayerPrefs.SetInt("sensitivity", settings.sensitivity);
        PlayerPrefs.SetInt("selectedCar", selectedCar);
        PlayerPrefs.SetInt("selectedMode", (int)selectedMode);
        PlayerPrefs.Save();
    }

    void OnLevelWasLoaded(int level) {
        // Play counts as in progress in every scene but index 0, the main scene and the loading
        // scene.
        inGame = level != 0 &&
            Application.loadedLevelName != "main scene" &&
            Application.loadedLevelName != "loading";
        gameEnded = false;
        win = false;
        // Restored on every load so a scene never starts frozen by an earlier Pause.
        Time.timeScale = 1;
        SetProtectionsFromMode();
    }

    void SetProtectionsFromMode() {
        if (selectedMode == GameModes.normal) {
            crashProtectionsFromMode = 1;
        }
        else if (selectedMode == GameModes.fun) {
            crashProtectionsFromMode = 3;
        }
        else {
            // Kids and baby modes both get -1.
            crashProtectionsFromMode = -1;
        }
    }

    public void GameOver(bool win) {
        gameEnded = true;
        this.win = win;
        if (win) {
            int score = (FindObjectOfType(typeof(ParkingArea)) as ParkingArea).totalAcc;
            Timer timer = SingletonBehaviour<Timer>.instance;
            // guiTime is in seconds: 125.7 s gives 125 / 60 × 100 + 125 % 60 = 205.
            int time = (int)timer.guiTime / 60 * 100 + (int)timer.guiTime % 60;
            // Score and stars keep their best value.
            if (score > levelScores[selectedCar][currentLevel]) {
                levelScores[selectedCar][currentLevel] = score;
            }
            if (timer.score > levelStars[selectedCar][currentLevel]) {
                levelStars[selectedCar][currentLevel] = timer.score;
            }
            // The lowest time is kept, and any time replaces an empty 0.
            if (levelTimes[selectedCar][currentLevel] == 0 || time < levelTimes[selectedCar][currentLevel]) {
                levelTimes[selectedCar][currentLevel] = time;
            }
            // Winning unlocks the next level for the same boat, except after the last level.
            if (currentLevel < levels - 1) {
                levelsUnlocked[selectedCar][currentLevel + 1] = 1;
            }
            // The score goes to the selected mode's leaderboard; the result is ignored.
            Social.ReportScore(score, PluginsConfiguration.googlePlayLeaderboards[selectedMode], success => { });
            Save();
        }
        // GUIController hears of wins and losses alike, but only a win saves.
        GUIController.instance.GameOver(win);
    }

    public void UnlockMode(GameModes mode) {
        modesUnlocked[(int)mode] = true;
        Save();
    }

    public void UnlockAllLevels() {
        for (int b = 0; b < boats; b++) {
            for (int l = 0; l < levels; l++) {
                levelsUnlocked[b][l] = 1;
            }
        }
        Save();
    }

    public void UnlockLevel(int level) {
        levelsUnlocked[selectedCar][level] = 1;
        Save();
    }

    public void Pause() {
        // Stopping time freezes the level; Resume and OnLevelWasLoaded set it back to 1.
        Time.timeScale = 0;
        AdsController.instance.ShowAd(AdsController.pause_menu);
        AdsController.instance.ShowBanner(AdsController.pause_menu_banner);
    }

    public void Resume() {
        Time.timeScale = 1;
        AdMobController.instance.HideBanner();
    }

    /// <summary>
    /// Going to the background saves; coming back shows the become_active ads.
    /// </summary>
    void OnApplicationPause(bool paused) {
        if (paused) {
            Save();
        }
        else {
            AdsController.instance.ShowAd(AdsController.become_active);
            AdsController.instance.ShowBanner(AdsController.become_active_banner);
        }
    }

    void OnApplicationQuit() {
        Save();
    }

    // menu choices

    public void ChooseBoat(int boat) {
        selectedCar = boat;
        Save();
        GUIController.instance.EnterChooseMode();
    }

    public void ChooseMode(GameModes mode) {
        // A locked mode opens the shop instead of being selected.
        if (!modesUnlocked[(int)mode]) {
            GUIController.instance.EnterShop();
            return;
        }
        selectedMode = mode;
        SetProtectionsFromMode();
        Save();
        GUIController.instance.EnterLevels();
    }

    public void ChooseWheelSteering() {
        SetSteering(true, false, false);
        // Scenes builds a TouchSteering only in levels; without one the choice is only saved.
        if (SingletonBehaviour<TouchSteering>.instance != null) {
            SingletonBehaviour<TouchSteering>.instance.ChangeToWheelSteering();
        }
    }

    public void ChooseButtonSteering() {
        SetSteering(false, true, false);
        if (SingletonBehaviour<TouchSteering>.instance != null) {
            SingletonBehaviour<TouchSteering>.instance.ChangeToButtonSteering();
        }
    }

    public void ChooseTiltSteering() {
        SetSteering(false, false, true);
        if (SingletonBehaviour<TouchSteering>.instance != null) {
            SingletonBehaviour<TouchSteering>.instance.ChangeToTiltSteering();
        }
    }

    /// <summary>
    /// Exactly one steering kind is on after each call.
    /// </summary>
    void SetSteering(bool wheel, bool buttons, bool tilt) {
        settings.wheelSteering = wheel;
        settings.buttonSteering = buttons;
        settings.tiltSteering = tilt;
        Save();
    }

    public void ChooseRightHanded() {
        settings.rightHanded = true;
        Save();
        if (SingletonBehaviour<TouchSteering>.instance != null) {
            SingletonBehaviour<TouchSteering>.instance.ChangeToRightHanded();
        }
    }

    public void ChooseLeftHanded() {
        settings.rightHanded = false;
        Save();
        if (SingletonBehaviour<TouchSteering>.instance != null) {
            SingletonBehaviour<TouchSteering>.instance.ChangeToLeftHanded();
        }
    }
}
