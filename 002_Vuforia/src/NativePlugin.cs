/*
 * Base for per-platform plugins: it holds the initialized flag and gives no-op defaults that
 * subclasses override. It is used as is on platforms other than Android and iOS, so every call
 * there returns default(T).
 */
using UnityEngine;

/// <summary>
/// 해당 플랫폼에서 하기 어려운 일들을 Android/iOS 용 .so, .a 를 이용해서 동작하게 함
/// Vuforia 에는 Android/iOS용 디바이스 정보라던지 해당 앱 식별자 같은것들이 Vuforia 버전에 따라서 라이센스가 다른데
/// 플랫폼에서 해야하는 기능들을 이곳에서 할 수 있도록 함.
/// </summary>
public class NativePlugin : MonoBehaviour {

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Subclasses set this once their setup finishes, and CallFunction overrides may check it
    /// first.
    /// </summary>
    public bool IsInitialized = false;

    /// <summary>
    /// 공통으로 해야하는 초기화 함수
    /// </summary>
    public virtual void Initialize() { }

    /// <summary>
    /// 해당 플랫폼에 맞게 상속 받아서 구현하는 함수
    /// </summary>
    /// <typeparam name="T">호출했을 때 리턴값</typeparam>
    /// <param name="pluginName">해당하는 NativePlugin 의 액션</param>
    /// <param name="args">해당 액션에서 넘길 인자 가변인자로 다양하게 넘길 수 있음</param>
    /// <returns>return result()</returns>
    public virtual T CallFunction<T>(PluginName pluginName, params object[] args) { return default(T); }
}
