/*
 * Forwards plugin requests on Android to Java methods on Unity's current activity. Initialize gets
 * the activity once through the UnityPlayer class. CallFunction then maps each PluginName to a
 * method name and calls it with the given arguments. Before initialization, or on other platforms,
 * every call returns the default of T.
 */
using UnityEngine;

/// <summary>
/// Android 플랫폼에서 공통적인 일을 하는 것을 돕는 스크립트.
/// </summary>
public class AndroidPluginManager : NativePlugin {

    // values
    public const string ShowMessage = "showMessage";
    /// <summary>
    /// These strings must match method names on the activity's Java class.
    /// </summary>
    public const string RequestCameraPermission = "requestCameraPermission";
    public const string InsertEventToCalendar = "insertEventToCalendar";

    /// <summary>
    /// Android 에서 함수를 호출하기 위해 유니티 컨텍스트를 주는 역할
    /// </summary>
    AndroidJavaClass cls_UnityPlayer;
    AndroidJavaObject obj_Activity;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// 안드로이드 초기화 함수. com.unity3d.player.UnityPlayer 에서 currentActivity를 obj_Activity 에 설정함.
    /// </summary>
    public override void Initialize()
    {
        // Off Android, IsInitialized stays false, so CallFunction does nothing.
        if (Application.platform != RuntimePlatform.Android) return;
        if (!IsInitialized)
        {
            cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // currentActivity is a static field of UnityPlayer that holds the running activity.
            obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            IsInitialized = true;
        }
    }

    public override T CallFunction<T>(PluginName pluginName, params object[] args)
    {
        if (IsInitialized)
        {
            switch (pluginName)
            {
                case PluginName.SHOW_MESSAGE:
                    // No result is read here, so callers get default(T).
                    obj_Activity.Call(ShowMessage, args);
                    break;
                case PluginName.REQUEST_CAMERA_PERMISSION:
                    // Only the permission request returns the Java result, converted to T.
                    return obj_Activity.Call<T>(RequestCameraPermission, args);
                case PluginName.INSERT_EVENT_TO_CALENDAR:
                    obj_Activity.Call(InsertEventToCalendar, args);
                    break;
            }
        }
        return default(T);
    }

}
