/*
 * Holds the voucher ids for a hunt game; a null array gives an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// Hunt prize voucher
/// </summary>
public class HuntPrize {
	public List<string> Ids;

	public HuntPrize( string[] ids = null ) 
	{
		Ids = new List<string>();
		if (ids == null)
			return;
		foreach( var id in ids ){
			AddId(id);
		}
	}

	public void AddId( string newId ) {
		Ids.Add(newId);		
	}

}
