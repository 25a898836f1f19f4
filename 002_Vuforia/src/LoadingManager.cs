/*
 * Keeps one loading overlay as static state. Initialize loads the prefab, Show makes a copy under
 * the Canvas, and Hide destroys it. IsShowing tells whether that copy still exists, and the
 * overlay's own script calls Hide after a timeout.
 */
using UnityEngine;

/// <summary>
/// Loading 을 Show/Hide 하는데 같은 게임 오브젝트에 들어간 LoadingObjectScript 하고 연관있음.
/// </summary>
public class LoadingManager : MonoBehaviour {
		
    /// <summary>
    /// 로딩을 보여줄 프리팹
    /// </summary>
    public static GameObject LoadingPrefab;

    /// <summary>
    /// 로딩이 보여질 오브젝트
    /// </summary>
    public static GameObject LoadedObject;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
	
    /// <summary>
    /// <para>Initialize form LoadingManager.</para>
    /// </summary>
    public static void Initialize()
    {
        // This must run before Show, or Instantiate receives a null prefab.
        LoadingPrefab = Resources.Load("Loading") as GameObject;
    }

    /// <summary>
    /// <para>로딩 화면을 보여줌.</para>
    /// </summary>
    public static void Show()
    {
        LoadedObject = GameObject.Instantiate(LoadingPrefab);
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            // Without a Canvas, the copy stays at the scene root and keeps its prefab size.
            LoadedObject.transform.SetParent(canvas.transform);
            Helper.ResetObjectSize(LoadedObject);
        }
    }

    /// <summary>
    /// <para>로딩 화면을 숨김.</para>
    /// </summary>
    public static void Hide()
    {
        if (IsShowing)
        {
            // Destroy takes effect at the end of the frame; after that, Unity's null check makes
            // IsShowing false.
            GameObject.Destroy(LoadedObject);
        }
    }

    /// <summary>
    /// <para>로딩이 현재 보여지고 있는지.</para>
    /// </summary>
    public static bool IsShowing
    {
        get
        {
            return LoadedObject != null;
        }
    }

}
