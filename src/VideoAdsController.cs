/*
 * Plays a video ad; if one shows, it resumes a continued game or unlocks levelToUnlock, else
 * reports no video.
 */
using UnityEngine;

public class VideoAdsController : MonoBehaviour {
	public static VideoAdsController instance;

	public int levelToUnlock;
	public bool adForContinue;

	void Awake ()
	{
		instance = this;
	}

	public void ShowVideoAd()
	{
		if (AdsController.instance.ShowVideo()) {
			if (adForContinue) {
				GUIController.instance.ResumeFromContinue();
			}
			else {
				GameManager.instance.UnlockLevel(levelToUnlock);
				GUIController.instance.CloseUnlockLevel();
			}
		}
		else {
			GUIController.instance.VideoNotAvailable(adForContinue);
		}
		// Cleared after each attempt, whatever the outcome.
		adForContinue = false;
	}
}
