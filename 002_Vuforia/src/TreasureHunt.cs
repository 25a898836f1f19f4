using System;
using UnityEngine;
using UnityEngine.UI;

public class TreasureHunt : MonoBehaviour {

    #region PUBLIC_ENUM
    public enum Type
    {
        ByOrder = 0,
    }
    #endregion  
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
