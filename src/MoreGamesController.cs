/*
 * Downloads a JSON array of promoted games on Start when enabled, turning each object into a
 * string dictionary. Each entry becomes a MoreGamesElement in games, and its icon loads in a
 * separate coroutine that writes back by index. After a non-empty parse the callback fires,
 * tempGames is refilled and moreGamesDownloaded is set. Panels poll that flag and draw games
 * without repeats through GetGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class MoreGamesController : SingletonBehaviour<MoreGamesController> {
	private static System.Action al;
	public static System.Action OnMoreGamesDownloaded = ()=>{
	};
	
	readonly string url = "http://api.moregames.example/ads/com_example_coastguardparking/more-android.json";

	public bool moreGamesEnabled = true;
	public Texture2D emptyIcon;
	public bool showDebug = false;

	public List<MoreGamesElement> games = new List<MoreGamesElement>();
	public bool moreGamesDownloaded = false;

	public List<MoreGamesElement> tempGames;

	[System.Serializable]
	public class MoreGamesElement{
		public string description;
		public string url;
		public Texture2D icon;
	}

	void Awake(){
		moreGamesDownloaded = false;
	}

	void Start(){
		if(!moreGamesEnabled) return;
		StartCoroutine(DownloadMoreGames());
	}
	
	public void GUIMore(GameObject panels){
		if(moreGamesDownloaded){
			ResetTempGames();
			panels.SetActive(true);
		}
		else{
			panels.SetActive(false);
		}
	}
	
	public void ResetTempGames(){
		if(tempGames != null) tempGames.Clear();
		// Copies games, so GetGame can remove picks without shrinking the full list.
		tempGames = new  List<MoreGamesElement>(games);
	}
	
	public MoreGamesElement GetGame(){
		// Each call removes its pick, so after a reset three games come back once each in random
		// order.
		int rnd = Random.Range(0,tempGames.Count);
		MoreGamesElement game = tempGames[rnd];
		tempGames.RemoveAt(rnd);
		return game;
	}


	IEnumerator DownloadMoreGames(){
		WWW www = new WWW(url);
		yield return www;
		
		if (www.error != null) {
			if(showDebug) Debug.Log("More games download failed: "+www.error);
		}
		else{
			var data = new List<Dictionary<string,string>>();
			
			foreach(var row in Json.Deserialize(www.text) as List<object>){
				var tmpDict = new Dictionary<string,string>();
				
				foreach(var dataInRow in (Dictionary<string,object>)row){
					tmpDict.Add(dataInRow.Key,dataInRow.Value.ToString());
				}
				
				data.Add(tmpDict);
			}

			if(data.Count > 0){
				if(showDebug) DebugMoreGamesObject(data);
				PrepareMoreGames(data);
				OnMoreGamesDownloaded();
				ResetTempGames();
				// This is set last, after tempGames is filled, but icons may still be loading.
				moreGamesDownloaded = true;
			}
		}
	}
	
	void PrepareMoreGames(List<Dictionary<string, string>> data){
		foreach(var game in data){
			var _game = new MoreGamesElement();
			_game.description = game["description"];
			_game.url = game["url"];
			
			games.Add(_game);
			
			// games.Count-1 is the element just added, which lets the coroutine store its icon
			// there.
			StartCoroutine(LoadIconTexture(game["icon"],games.Count-1));
		}
		
		
	}
	
	IEnumerator LoadIconTexture(string url, int gameIdx){
		WWW www = new WWW(url);
		
		yield return www;
		
		Texture2D tex = new Texture2D(4,4,TextureFormat.DXT1,false);
		
		if(www.error == null){
			www.LoadImageIntoTexture(tex);
		}
		else{
			// A failed icon request falls back to emptyIcon.
			tex = emptyIcon;
		}
		games[gameIdx].icon = tex;
	}
	
	void DebugMoreGamesObject(List<Dictionary<string, string>> data){
		foreach(var elm in data){
			foreach(var mgEl in elm){
				Debug.Log (mgEl.Key + " : "+mgEl.Value);
			}
		}
	}
}
