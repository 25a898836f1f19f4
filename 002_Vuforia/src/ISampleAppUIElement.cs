/*
 * Base for full-screen UI pieces drawn with Unity's immediate-mode GUI. It picks a font by screen
 * density and gives do-nothing defaults for size and drawing, which each element overrides.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// IFrameQualityAware, SampleAppUIButton, SampleAppUIInfoLabel, SampleAppUIOverlay, SampleAppUIScanLine 등이 이 것을 상속받아서 만들어짐
/// </summary>
public abstract class ISampleAppUIElement {

    /// <summary>
    /// 폰트 로드
    /// </summary>
    public Font font {
        get 
        {
            // Screens over 260 dpi get the larger font, and a 1200 by 1848 screen also gets it
            // whatever its dpi. Each read loads the font from Resources again.
            if ((Screen.dpi > 260)) {
                return Resources.Load("SourceSansPro-Regular_big_xhdpi") as Font;
            }
            else if ((Screen.height == 1848) && (Screen.width == 1200)) {
                return Resources.Load("SourceSansPro-Regular_big_xhdpi") as Font;
            }
            else {
                return Resources.Load("SourceSansPro-Regular") as Font;
            }
        }
    }

    /// <summary>
    /// 비율 중 Height 리턴
    /// </summary>
    public virtual float Height
    {
        get { return 0f; }
        // The setter ignores the value, so Height reads 0 unless overridden.
        set 
        {
            return;
        }
    }

    /// <summary>
    /// 너비 비율 리턴
    /// </summary>
    public virtual float Width
    {
        get {
            return 0f; }
        // Width behaves the same way: the value is dropped and 0 is returned unless a subclass
        // overrides it.
        set 
        {
            return;
        }
    }

    /// <summary>
    /// <para>Draw 함수를 오버라이딩해서 사용함.</para>
    /// </summary>
    public virtual void Draw()
    {
        return;
    }
}
