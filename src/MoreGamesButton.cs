/*
 * Shows one promoted game: a click opens a fixed page, and every frame copies the game's icon onto
 * the texture once the icon exists.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour {
	public UITexture texture;
	public UILabel description;
	public MoreGamesController.MoreGamesElement myGame;
	[HideInInspector] public string url = string.Empty;
	
	void OnClick(){
		print("Open more games: AppID = " + url);
		
			Application.OpenURL("http://moregames.example/more-apps/index.php?id=android");
	}
	
	// Update is called once per frame
	void Update () {
		// Icons download after the game is assigned, so this polling picks the icon up whenever it
		// arrives.
		if(myGame != null && myGame.icon != null){
			texture.mainTexture = myGame.icon;
		}
		
	}
}
