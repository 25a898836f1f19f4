/*
 * Plain data record holding a name and a flag for whether it has been scanned.
 */
using UnityEngine;

public class ScanTarget
{
	public string Name;
    public bool IsScanned;
}
