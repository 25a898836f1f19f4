/*
 * Loads the mymain scene when Escape is released or when BackButtonTapped is invoked.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour
{

		// Use this for initialization
		void Start()
		{
	
		}
	
		// Update is called once per frame
		void Update()
		{
				if (Input.GetKeyUp (KeyCode.Escape)) {
						Application.LoadLevel ("mymain");
				}
		}

		public void BackButtonTapped()
		{
				Application.LoadLevel ("mymain");
		}
}
