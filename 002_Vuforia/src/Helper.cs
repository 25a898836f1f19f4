/*
 * Resets a UI object's scale and top-right offset so a newly parented element fits its container.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// 게임 오브젝트 또는 그와 관련된 것들을 도와주는 일들을 하는 스크립트.
/// 로딩 매니저, NativePluginManager 등과 연관됨.
/// </summary>
public class Helper
{
    /// <summary>
    /// 게임 오브젝트의 크기가 컨테이터를 넘치지 않게 하기 위해 비율을 리셋하는 내용의 함수
    /// </summary>
    /// <param name="go"></param>
    public static void ResetObjectSize(GameObject go)
    {
        // The object must have a RectTransform, because GetComponent gives null otherwise and the
        // next line throws.
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.localScale = new Vector3(1, 1, 1);
        // A zero offsetMax puts the top-right corner exactly on its max anchor.
        rt.offsetMax = new Vector2(0, 0);
    }
}
