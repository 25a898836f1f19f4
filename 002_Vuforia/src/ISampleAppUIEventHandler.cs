using UnityEngine;

/// <summary>
/// 초기화 함수(Bind)와 Release 함수(UnBind)를 가지고 있으며 이벤트 핸들링을 수행한다. MainMenu와 AboutPage가 이를 상속하여 사용함.
/// </summary>
public abstract class ISampleAppUIEventHandler : MonoBehaviour {

    // X 나 백 버튼 을 누르는 등으로 Tap Gesture 가 들어올때 처리할 이벤트 핸들러
    public abstract event System.Action CloseView;

    // i 버튼을 누를때 처리할 이벤트 핸들러
    public abstract event System.Action GoToAboutPage;

    /// <summary>
    /// Bind 초기화 함수
    /// </summary>
    public abstract void Bind();

    /// <summary>
    /// Bind에서 등록한 이벤트 핸들러들의 등록 해제
    /// </summary>
    public abstract void UnBind();

    /// <summary>
    /// 화면 Refresh
    /// </summary>
    /// <param name="tf">벡터트 방향 플래그(True면 가로로 그림)</param>
    public abstract void UpdateView(bool tf);

    /// <summary>
    /// AutoFocus 실행 과 함께 InfoLabel 변경
    /// </summary>
    public abstract void TriggerAutoFocus();
}
