/*
 * Chooses the plugin for the running platform once and keeps it in a static field for the whole
 * app.
 */
using UnityEngine;

/// <summary>
/// NativePlugin 들을 해당 플랫폼에 맞게 돌도록 하는 플랫폼 매니저 역할을 하기가 하려고 함.
/// </summary>
public class NativePluginManager : MonoBehaviour {

    /// <summary>
    /// 여기서 실행하는 NativePlugin
    /// </summary>
    public static NativePlugin nativePlugin;
    

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 해당 플랫폼에 맞게 NativePlugin Manager 초기화
    /// </summary>
    public static void Initialize()
    {
        // Later calls do nothing, so the platform check and plugin Initialize run only once. The
        // plugin is made with new and attached to no object, which the engine's == null counts as
        // null, so the reference itself is checked.
        if (ReferenceEquals(nativePlugin, null))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                nativePlugin = new AndroidPluginManager();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                nativePlugin = new IosPluginManager();
            }
            else
            {
                // The editor and desktop get the base plugin, whose calls all return default
                // values.
                nativePlugin = new NativePlugin();
            }
            // The plugin's Initialize is called only here, right after the plugin is created.
            nativePlugin.Initialize();
        }
    }

}
