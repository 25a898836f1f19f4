/*
 * Draws a full-screen box with the main background image and flags GUI input when the mouse or
 * touch is pressed or released.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// 샘플 앱의 Box UI를 만드는 클래스
/// </summary>
public class SampleAppUIBox:  ISampleAppUIElement {

    /// <summary>
    /// 렉트. 박스의 크기가 된다.
    /// </summary>
    private Rect mRect;

    /// <summary>
    /// 스타일
    /// </summary>
    private GUIStyle mStyle;

    /// <summary>
    /// <para>생성자</para>
    /// <para>module 사이즈 설정 및 main_background image 획득해서 background 설정</para>
    /// </summary>
	public SampleAppUIBox() {
        // Set bounds to the whole screen
        mRect = new Rect(0, 0, Screen.width, Screen.height);

        mStyle = new GUIStyle();
        // The texture is loaded from a Resources folder; if the asset is missing, the background
        // is null.
        mStyle.normal.background =  Resources.Load("UIStyles/main_background") as Texture2D;
    }

    /// <summary>
    /// GUI.Box only draws when it is called during OnGUI.
    /// </summary>
    public override void Draw() {

        // Draw standard Box style with custom bounds
        GUI.Box(mRect, string.Empty, mStyle);

        // Both edges of button 0 are checked, so either a press or a release in this frame sets
        // InputController.GUIInput.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            InputController.GUIInput = true;
        }
    }
}
