/*
 * Counts frame time from the overlay's creation and closes the loading overlay through
 * LoadingManager once ten seconds pass.
 */
using UnityEngine;

/// <summary>
/// LoadingObjectScript 는 로딩을 그리는 역할을 함.
/// </summary>
public class LoadingObjectScript : MonoBehaviour {

    private float CountdownTimer = 0;

    // 로딩을 타임아웃 시키기 위해 필요. 10초동안 로딩이 풀리지 않으면 강제로 로딩 해제
    const float TimeoutSecs = 10f;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        /* 
         * LoadingManager 에서 Hide 함수가 호출되면 Destroy 가 불려져서 LoadingObjectScript 객체도 강제로 파괴됨.
         */
        // Timeout 10sec
        CountdownTimer += Time.deltaTime;
        // At 60 fps, about 600 frames of 1/60 s reach this point. Each new overlay starts its own
        // timer at zero, so every Show gets a full ten seconds.
        if (CountdownTimer >= TimeoutSecs)
        {
            // Loading timeout exceed 10sec. Remove loading immediately.
            LoadingManager.Hide();
        }
	}
}
