/*
 * Gives the iOS plugin, whose Initialize only logs. It never sets IsInitialized, so each call logs
 * again, and CallFunction uses the base default.
 */
using UnityEngine;

/// <summary>
/// iOS 플랫폼에서 공통적으로 해야하는 일을 돕는 스크립트.
/// </summary>
public class IosPluginManager : NativePlugin {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// iOS 초기화 함수
    /// </summary>
    public override void Initialize()
    {
        if (!IsInitialized)
        {
            Debug.Log("Ios Plugin Initializing");
        }
    }
}
