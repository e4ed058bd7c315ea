/*
 * Counts up the time spent on a level each frame, shows it as "mm:ss SEC", and removes a star as
 * each time limit passes. GUIController reads score and guiTime for the summary and calls Reset on
 * each gameplay scene load.
 */
using UnityEngine;

public class Timer : SingletonBehaviour<Timer> {
    public UILabel timerMesh;
    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public int score = 3;

    public float guiTime;
    int roundedSeconds;
    public int displaySeconds;
    public int displayMinutes;


    public float funAddTime = 30;
    public float kidsAddTime = 60;
    public float babyAddTime = 1000;
    float _additionalTime = 0f;

    void Start() {
        guiTime = 0.0f;
    }

    void Update() {
        guiTime += Time.deltaTime;
        // The cast cuts off the fraction before rounding, so 61.9 s shows "01:01".
        roundedSeconds = Mathf.CeilToInt((int)guiTime);
        displaySeconds = roundedSeconds % 60;
        displayMinutes = roundedSeconds / 60;
        float targetTime = SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel] + _additionalTime;
        // The limits are the target time plus the mode's extra time, then 45 s and 90 s later.
        // With a target of 60 s in normal mode, the score drops to 2 at 60 s, to 1 at 105 s and to
        // 0 at 150 s.
        if (guiTime >= targetTime) {
            star3.enabled = false;
            score = 2;
        }
        if (guiTime >= targetTime + 45) {
            star2.enabled = false;
            score = 1;
        }
        if (guiTime >= targetTime + 90) {
            star1.enabled = false;
            score = 0;
        }
        timerMesh.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds) + " SEC";
    }

    public void Reset() {
        guiTime = 0;
        score = 3;
        star1.enabled = true;
        star2.enabled = true;
        star3.enabled = true;
        // Each mode adds its own extra time; a mode not listed keeps the previous value.
        switch (SingletonBehaviour<GameManager>.instance.selectedMode) {
            case GameManager.GameModes.normal:
                _additionalTime = 0;
                break;
            case GameManager.GameModes.fun:
                _additionalTime = funAddTime;
                break;
            case GameManager.GameModes.kids:
                _additionalTime = kidsAddTime;
                break;
            case GameManager.GameModes.baby:
                _additionalTime = babyAddTime;
                break;
            default:
                break;
        }
    }
}
