/*
 * Fills each MoreGamesButton under the container with a different random game once the controller
 * reports that its download finished.
 */
using UnityEngine;

public class MoreGamesPanel : MonoBehaviour {
	public Transform moreGamesContainer;
	
	bool moregamesReady = false;
	
	public void Awake(){
		if(moreGamesContainer == null) moreGamesContainer = transform; 
	}
	void OnDestroy(){
		MoreGamesController.OnMoreGamesDownloaded -= PrepareMoreGames;
	}
	
	public void OnEnable(){
	}
	// Update is called once per frame
	void Update () {
		// The flag makes this run once, so repeated fills don't drain tempGames.
		if(!moregamesReady && MoreGamesController.instance.moreGamesDownloaded){
			PrepareMoreGames();
			moregamesReady = true;
		}
	}
	
	public void PrepareMoreGames(){
		var buttons = moreGamesContainer.GetComponentsInChildren<MoreGamesButton>();
		foreach(var button in buttons){
			button.texture = button.GetComponent<UITexture>();
			var game = MoreGamesController.instance.GetGame();
			
			button.url = game.url;
			button.myGame = game;
			
			
			// The icon may still be null here, and the button's Update fills it in later.
			button.texture.mainTexture = game.icon;
		}
	}
	
}
