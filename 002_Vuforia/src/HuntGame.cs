/*
 * Represents one scavenger hunt game: hunts ordered by their Sequence numbers, a completion flag
 * and prize vouchers. In a game by sequence a scan completes a hunt only when its sequence is 0 or
 * the hunt one sequence lower is already completed, and completing the hunt with the highest sequence
 * completes the game; in any other game a scan completes its hunt, and the last hunt left completes it.
 */
using System.Collections.Generic;

/// <summary>
/// Hunt game
/// </summary>
public class HuntGame {

	
	public string Id; 
	public string CurrentHuntId = "1"; // id of the current hunt (scanned or tapped) for benefits
	public List<Hunt> Hunts;
	public bool IsCompleted; // whether the hunts are successful by matching trackables to trackable library - hunts are scanned and completed	
	public bool BySequence;
	public HuntPrize Prizes;
	
	public HuntGame( string aId, List<Hunt> aHuntList, bool aBySequence, HuntPrize aPrize = null ) { 
		
		Id = aId;
		Hunts = aHuntList;       
		BySequence = aBySequence;
		// Prizes stays null when aPrize is omitted; only the parameterless constructor guarantees
		// non-null Prizes and Hunts.
		Prizes = aPrize;
	}
	
	public HuntGame(){
		Prizes = new HuntPrize();
		Hunts = new List<Hunt>();
	}
	
	public void CompleteCurrentHunt() {		
		// Marks the game complete only when no hunt is still incomplete; an empty list counts as
		// complete. Player data is saved either way.
		if (Hunts.Find (i => i.IsCompleted == false) == null) {
			IsCompleted = true;
		}
		HuntManager.SavePlayerData();
	}
	
	public Hunt GetHuntByName( string name ) {		
		return Hunts.Find( i => i.Name == name );
		
	}	

	/// <summary>
	/// Sets the currently open hunt. This means a hunt has been tapped and expanded, but not necessarily scanned.
	/// </summary>
	/// <param name="id">Id of the hunt.</param>
	public void SetCurrentHuntId( string id )
	{
		CurrentHuntId = id;
	}
	
	/// <summary>
	/// Sets the marker progress from scanning.
	/// </summary>
	/// <param name="name">Name of the scanned hunt game marker.</param>
	public bool SetHuntCompleteByName( string name ) {
		Hunt h = GetHuntByName( name );
		if (h!=null){			
			if (BySequence && h.Sequence>0)
			{
				// Sequences must run without gaps from 0: with hunts 0, 1 and 2, scanning the
				// sequence-2 marker before sequence 1 is completed returns false. A gap makes Find
				// return null, so this line throws.
				if (Hunts.Find(i=>i.Sequence == h.Sequence-1).IsCompleted)
				{
					h.Complete();
					if (IsLastHunt(h))
						IsCompleted =true;
					return true;
				}
				else
					return false;
			}
			else
			{
				h.Complete();
				if (BySequence ? IsLastHunt(h) : Hunts.TrueForAll(i => i.IsCompleted))
					IsCompleted =true;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Determines if a hunt is the last hunt in the hunt game
	/// </summary>
	/// <returns><c>true</c> if is last hunt the specified hunt; otherwise, <c>false</c>.</returns>
	/// <param name="hunt">Hunt.</param>
	public bool IsLastHunt(Hunt hunt)
	{
		// A hunt is last when no hunt has the next sequence number; with sequences 0, 1 and 2,
		// only the hunt at 2 is last.
		var nextHunt = Hunts.Find( i => i.Sequence == (hunt.Sequence+1) );
		if (nextHunt == null )
			return true;
		else
			return false;
	}
}
