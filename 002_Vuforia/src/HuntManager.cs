/*
 * Keeps the static list of scavenger hunt games. Hunt definitions are read from huntgames.json in
 * the data folder, then saved progress from playerdata.json is laid over them by matching game ids
 * and hunt names. A scan is passed to every game, and progress is written back as JSON after each
 * scan. Voucher checks read the same list, so Initialize or Refresh must run before any lookup;
 * until then HuntGames is null.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System;

public class HuntManager:MonoBehaviour {  
	
	/// <summary>
	/// Null until Refresh runs; every lookup below reads it directly.
	/// </summary>
	public static List<HuntGame> HuntGames;
	public static string SelectedHuntName;
	void Start () {	
		Initialize();
	}
	void Update () {	
		
	}

    /// <summary>
    /// Guards Initialize so the files are read once per app run; Wipe and Refresh still reload on
    /// demand.
    /// </summary>
    private static bool isInitialized = false;


    /// <summary>
    /// Initializes the hunt manager. 
    /// </summary>
    public static void Initialize()
    {

        if (isInitialized)
        {
            return;
        }
        Refresh();
        isInitialized = true;
    }


	public static HuntGame GetHuntGameById(string id){
		// Returns the first game with that id, or null when none matches.
		return HuntGames.Find(i => i.Id == id);
	}

	 
	/// <summary>
	/// Determines whether a prize voucher is valid by checking it against all hunt games.
	/// </summary>
	/// <returns><c>true</c> if is prize valid by voucher identifier the specified voucherId; otherwise, <c>false</c>.</returns>
	/// <param name="voucherId">Voucher identifier.</param>
	public static bool IsPrizeValidByVoucherId(string voucherId)
	{
		foreach (var game in HuntGames) {
			// A voucher counts only while its game is completed: with game "1" holding prizes 13,
			// 14 and 15, "14" is invalid before that game completes and valid after.
			if (game.Prizes.Ids.Contains (voucherId) && game.IsCompleted)
				return true;
		}
		return false;
	}

	
	/// <summary>
	/// Resets hunt games. Removes the hunt games data file and reloads.  
	/// </summary>
	public static void Wipe()
	{
		// Removes the hunt definitions file, not playerdata.json; Refresh then rebuilds the list
		// from whatever files remain.
		FileManager.RemoveFile( FileManager.AppendPathString( FileManager.DataFolderPath, "huntgames.json" ) );
		Refresh();
	}

	
	/// <summary>
	/// Loads hunt games and player data.
	/// </summary>
	public static void Refresh()
	{
		HuntGames = new List<HuntGame>();
		
		// Definitions must load first, because LoadPlayerData only updates games already in the
		// list and skips saved entries with unknown ids.
		LoadHuntGamesData();
		LoadPlayerData();
	}

	/// <summary>
	/// Scanned the specified hunt name.
	/// </summary>
	/// <param name="huntName">Hunt name.</param>
	public static bool ScannedHunt( string huntName )
	{
		bool isComplete = false;
		// Every game is offered the name, so one marker can advance several games. The result is
		// true when at least one game accepted the scan, even if no game was finished by it.
		foreach( var game in HuntGames )
		{
			if (game.SetHuntCompleteByName(huntName))
				isComplete = true;
		}		

		// Saves even when no game changed.
		SavePlayerData();
		return isComplete;
	}
	
	/// <summary>
	/// Saves player data by serializing hunt games.
	/// </summary>
	public static void SavePlayerData()
	{
		var sb = new StringBuilder();
		JsonWriter jw = new JsonWriter( sb );
		jw.WriteObjectStart();
		jw.WritePropertyName("hunt_games");
		jw.WriteArrayStart();
		
		foreach( var game in HuntGames )
		{
			jw.WriteObjectStart();
			jw.WritePropertyName( "id" );
			jw.Write (game.Id );
			
			jw.WritePropertyName( "is_completed" );
			// Booleans are written as the strings "True" or "False", which LoadPlayerData turns
			// back into booleans with Convert.ToBoolean.
			jw.Write ( game.IsCompleted.ToString() );
			
			jw.WritePropertyName( "hunts" );
			jw.WriteArrayStart();			
			foreach( var hunt in game.Hunts )
			{	
				jw.WriteObjectStart();						

				jw.WritePropertyName( "name" );
				jw.Write (hunt.Name);

				jw.WritePropertyName( "is_completed" );
				jw.Write (hunt.IsCompleted.ToString() );

				jw.WriteObjectEnd();
			}
			jw.WriteArrayEnd();
			jw.WriteObjectEnd();
		}
			
		
		jw.WriteArrayEnd();
		jw.WriteObjectEnd();
		
		
		JSONManager.SaveJson("playerdata.json", sb.ToString());
	}
	/// <summary>
	/// Builds one in-memory game with id "1", three markers with sequences 0 to 2, and prize
	/// vouchers 13, 14 and 15. It appends to HuntGames, so the list must exist first.
	/// </summary>
	static void SetupHuntGames()
	{
		 
//		  create 3 sample hunts 
			List<Hunt> hunts = new List<Hunt>();
			hunts.Add(new Hunt("Marker01",0));
			hunts.Add(new Hunt("Marker02",1));
			hunts.Add(new Hunt("Marker03",2));

		var prizes = new HuntPrize( 
			new string[] { "13", "14", "15" 
		    }
		    );

		HuntGames.Add(new HuntGame( "1", hunts, true, prizes) );
	}
	
	private static void LoadHuntGamesData()
	{				
		string json = null;
		string jsonPath = FileManager.AppendPathString( FileManager.DataFolderPath, "huntgames.json" );
		json = FileManager.LoadTxtFile( jsonPath );
    	
		HuntGames = new List<HuntGame>();

		// With no file, the list stays empty.
		if (json != null)
		{
			var jd = JsonMapper.ToObject(json);

			
			// Each entry needs id, by_sequence, prizes and hunts, and each hunt needs name and
			// sequence; there is no fallback for a missing key.
			for (int i = 0; i < jd["hunt_games"].Count; i++) {
				var hg  = jd["hunt_games"][i];
				var newHuntGame = new HuntGame();

				newHuntGame.Id = hg["id"].ToString();
				// by_sequence may be a JSON boolean or a string such as "true"; both go through
				// ToString and then Convert.ToBoolean.
				newHuntGame.BySequence = Convert.ToBoolean( hg["by_sequence"].ToString() );

				for (int j = 0; j < hg["prizes"].Count; j++) {
					newHuntGame.Prizes.AddId( hg["prizes"][j].ToString() );
				}
				
				for (int k = 0; k < hg["hunts"].Count; k++) {
					var hunt = hg["hunts"][k];  
					var newHunt = new Hunt();

					newHunt.Name = hunt["name"].ToString();
					newHunt.Sequence = Convert.ToInt32(hunt["sequence"].ToString());
					
					newHuntGame.Hunts.Add(newHunt);
				}

				HuntGames.Add (newHuntGame);
			}
		}
	}
		
	private static void LoadPlayerData()
	{						
		string json = null;
		string jsonPath = FileManager.AppendPathString( FileManager.DataFolderPath, "playerdata.json" );

		
		json = FileManager.LoadTxtFile( jsonPath );
        
		if (json != null)
		{
			var jd = JsonMapper.ToObject(json);
			
			
			for (int i = 0; i < jd["hunt_games"].Count; i++) {
				var hg  = jd["hunt_games"][i];
				HuntGame selectedHuntGame;
				selectedHuntGame = GetHuntGameById( hg["id"].ToString() );
				
				// Saved games absent from the definitions are skipped, so their progress is not
				// written again by the next SavePlayerData.
				if (selectedHuntGame!= null)
				{
					
					selectedHuntGame.IsCompleted = Convert.ToBoolean( hg["is_completed"].ToString() );
					

					
					for (int k = 0; k < hg["hunts"].Count; k++) {
						var hunt = hg["hunts"][k];

						// Only completion flags are restored; saved hunt names that no longer
						// match a defined hunt are skipped.
						Hunt selectedHunt = selectedHuntGame.GetHuntByName( hunt["name"].ToString() );
	
						if (selectedHunt != null)
						{
							selectedHunt.IsCompleted = Convert.ToBoolean( hunt["is_completed"].ToString() );
						}
					}
					
				}
				
			}
		}
	}
}
