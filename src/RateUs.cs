/*
 * Runs a rating dialog in which the chosen star count decides what follows. Four or five stars
 * open a confirmation dialog leading to the store page, while lower counts reveal a feedback panel
 * that Submit sends as a URL-encoded web request. The rated flag and the picked star persist in
 * PlayerPrefs. Marking the game rated also hides the buttons registered in the static array.
 */
using UnityEngine;
using System.Collections;

public class RateUs : MonoBehaviour {

	static string Email = "feedback@reviews.example";
	
	public static RateUs instance;
	
	public string iTunesAppID;
	public string AndroidBundleID;
	public string AmazonBundleID;
	public bool IsAmazon;
	
	public string Name = "Game Name";
	
	/// <summary>
	/// RateButton fills these slots by its ButtonNumber, so valid numbers are 0 and 1; empty slots
	/// are skipped when toggling.
	/// </summary>
	public static Transform[] buttons = new Transform[2]; 
	
	
	Transform StarsBG, MailBG;
	
	/// <summary>
	/// Lets the next Awake leave the dialog active once instead of hiding it at startup; Awake
	/// clears the flag after use.
	/// </summary>
	static bool OpenOnCreate = false;
	
	// Use this for initialization
	void Awake () {
		instance = null;
		instance = this;
		//Get Objects
		StarsBG = transform.FindChild("StarsBG");
		MailBG = transform.FindChild("MailBG");
		
		StarsBG.gameObject.SetActive(true);
		MailBG.gameObject.SetActive(false);

		if(OpenOnCreate) {
			OpenOnCreate = false;		
		} else {
			gameObject.SetActive(false);
		}
	}

	void Start() {
		// Hides the dialog again for a user who has already rated.
		if(IsRated()) {
			OpenOnCreate = false;
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//Star Button Pressed
	public void StarOnePressed() {
		StarPressed(1);
	}
	
	public void StarTwoPressed() {
		StarPressed(2);
	}
	
	public void StarThreePressed() {
		StarPressed(3);
	}
	
	public void StarFourPressed() {
		StarPressed(4);
	}
	
	public void StarFivePressed() {
		StarPressed(5);
	}
	
	void StarPressed(int star) {
		StarsBG.gameObject.SetActive(false);
		// Four or five stars go to the store prompt; one to three stars show the feedback panel
		// instead.
		if(star == 5 || star == 4) {
			OpenDialog();
		} else {
			MailBG.gameObject.SetActive(true);
		}
		
		// Stored so that Submit can later put the star count in the subject.
		SetUserClickedStar(star);
	}
	
	//Close Pressed
	public void Close() {
		CloseRateDialog();
	}
	
	public void Show() {
		ShowRateDialog();
	}

	
	public static void ShowRateDialog()
	{
		if(IsRated()) return;

		//This is Weird... but it's needed to work in build
		if(instance.gameObject != null) {
			instance.gameObject.SetActive(true);
		} else {
			OpenOnCreate = true;
		}
	}
	
	public static void CloseRateDialog()
	{
		instance.gameObject.SetActive(false);
	}
	
	public void Submit() {
		//Get Text
		string Message = MailBG.FindChild("TextBox").GetComponent<UIInput>().label.text;
		
		
		int Star = UserClickedStar();
		string Subject;
		Subject = " Stars";
		// Singular for zero or one: a stored 1 yields "1 Star" and a 3 yields "3 Stars".
		if(Star <= 1) {
			Subject = " Star";
		}
		Subject = Star.ToString() + Subject;
		
		// Each value is URL-escaped so spaces and symbols survive as query parameters.
		Name = WWW.EscapeURL(Name);
		Subject = WWW.EscapeURL(Subject);
		Message = WWW.EscapeURL(Message);
		
		string URL = 
			"http://reviews.example/php/send-mail-review.php?Email=" + Email + 
			"&Name=" + Name +
			"&Subject=" + Subject +
			"&Message=" + Message;
			
		
		
		
		WWW www = new WWW(URL);
		StartCoroutine(WaitForRequest(www));
		
		
		SetIsRated();
		Close();
	}
	
	public static bool IsRated() {

		return PlayerPrefs.GetInt("Rate_Us_Done", 0) == 1;
	}

	public static void SetIsRated(bool Rated = true) {
		int Value = 1;
		
		// Passing false clears the flag and shows the rate buttons again; true hides them.
		if(!Rated) {
			Value = 0;
			instance.EnableRateButtons(true);
		}else {
			instance.EnableRateButtons(false);
		}

		PlayerPrefs.SetInt("Rate_Us_Done", Value);
	}
	
	public static int UserClickedStar() {
		
		return PlayerPrefs.GetInt("User_Clicked_Star_On_Rate", 0);
		
	}
	
	public static void SetUserClickedStar(int value) {
		PlayerPrefs.SetInt("User_Clicked_Star_On_Rate", value);
	}
	
	void OpenItunesRate() {
		if(GetIOSVersion() >= 7) {
			Application.OpenURL("itms-apps://itunes.apple.com/app/" + iTunesAppID);
		} else {
			Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + iTunesAppID);			
		}
	}
	
	void OpenAndroidRate() {
		if(!IsAmazon) {
			Application.OpenURL("http://play.google.com/store/apps/details?id=" + AndroidBundleID + "&reviewId=0");
		} else {
			Application.OpenURL("amzn://apps/android?p=" + AmazonBundleID);
		}
	}
	
	float GetIOSVersion() {
		float Value = -1;
		
		// Strips the OS prefix and parses the part before the first dot, so "7.1" gives 7. If
		// parsing fails, TryParse leaves Value at 0.
		string Version = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
		
		float.TryParse(Version.Split('.')[0], out Value);
		
		return Value;
	}
	
	IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
        }
    }
	
	void OpenDialog() {
		DialogManager.Instance.SetLabel("Yes", "No thanks", "CLOSE");


            DialogManager.Instance.ShowSelectDialog("Rate us", "Please support us by rating the game in the store ?", (bool result) =>
            {
                if (result)
                {
                    OpenAndroidRate();
                    Close();
                }
                else
                {
                    Close();
                }
            });
		// Set as soon as the prompt opens, whichever answer the user later gives.
		SetIsRated(true);
		
		
	}
	
	void EnableRateButtons(bool enable) {
	
		foreach(Transform Button in buttons) {
			if(Button != null) {
				Button.gameObject.SetActive(enable);
			}
		}
		
	}
	
}
