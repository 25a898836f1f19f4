/*
 * Arranges all SelectIcon children in a row below the child video plane, giving each a share of
 * the video's x scale. Icon positions are multiplied by 10 while their scales are not.
 */
using UnityEngine;

public class RepositionBtn : MonoBehaviour {

	public void run(){
		int iconIndex;
		int HowManyIcon = this.GetComponentsInChildren<SelectIcon> ().Length;
		// Needs a VideoPlaybackBehaviour somewhere under this object.
		Vector3 videoPosition = this.GetComponentInChildren<VideoPlaybackBehaviour> ().transform.localPosition;
		Vector3 videoSize = this.GetComponentInChildren<VideoPlaybackBehaviour> ().transform.localScale;
		// For example, an x scale of 1 with 4 icons gives an iconSize of 0.25.
		float iconSize = videoSize.x/HowManyIcon;
		if (HowManyIcon == 0) {
			return;
		}
		// A single icon is centred at x = 0 at a quarter of the video width; the ViewVoucher icon
		// gets twice that width.
		if (HowManyIcon == 1) {
			SelectIcon icon = this.GetComponentsInChildren<SelectIcon>() [0];
			icon.transform.localPosition = new Vector3(0, 0.01f, -(((((-videoSize.z-iconSize/4)/2)/1+iconSize/4/1))*10));
			icon.transform.localScale = new Vector3(-(videoSize.x / HowManyIcon)/4, 0.00001f, -iconSize/4);
			if(icon.gameObject.name == "ViewVoucher")
			{
				icon.transform.localScale = new Vector3(-iconSize/2, 0.00001f, -iconSize/4);
			}
		} else {
			// Make sure the posion correct
			if(HowManyIcon % 2 == 0)
			{
				// For an even count the step is w/n*10 and the row starts at half a step. With w =
				// 1 and n = 2 the icons sit at x = 2.5 and -2.5.
				for (iconIndex = 0; iconIndex < HowManyIcon; iconIndex++) {
					this.GetComponentsInChildren<SelectIcon> () [iconIndex].transform.localPosition = new Vector3((videoSize.x/HowManyIcon/2 - iconIndex * 2 * (videoSize.x/HowManyIcon/2))*10, 0.01f, -(((((-videoSize.z-iconSize/2)/2)/1+iconSize/2/1))*10));
					this.GetComponentsInChildren<SelectIcon> () [iconIndex].transform.localScale = new Vector3(-(videoSize.x / HowManyIcon)/2, 0.00001f, -iconSize/2);
				}
			}
			else
			{
				// For an odd count the middle icon sits at 0. With w = 0.9 and n = 3 the icons sit
				// at x = 3, 0 and -3.
				for (iconIndex = 0; iconIndex < HowManyIcon; iconIndex++) {
					this.GetComponentsInChildren<SelectIcon> () [iconIndex].transform.localPosition = new Vector3((videoSize.x/HowManyIcon - iconIndex * (videoSize.x/HowManyIcon))*10, 0.01f, -(((((-videoSize.z-iconSize/2)/2)/1+iconSize/2/1))*10));
					this.GetComponentsInChildren<SelectIcon> () [iconIndex].transform.localScale = new Vector3(-(videoSize.x / HowManyIcon)/2, 0.00001f, -iconSize/2);
				}
			}
			// With the video at x = 0 and w = 1 this gives -5. If the last icon lies to the left
			// of that value, every icon moves right by one step.
			float outOfIcon = (videoPosition.x - videoSize.x*10)/2;

			if(iconIndex == 0)
			{
				return;
			}


			if(this.GetComponentsInChildren<SelectIcon> () [iconIndex-1].transform.localPosition.x < outOfIcon)
			{
				for (int i= 0; i < HowManyIcon; i++) {
					this.GetComponentsInChildren<SelectIcon> () [i].transform.localPosition = new Vector3(this.GetComponentsInChildren<SelectIcon> () [i].transform.localPosition.x + (videoSize.x / HowManyIcon)*10, 0.01f, -(((((-videoSize.z-iconSize/2)/2)/1+iconSize/2/1))*10));
				}
			}
		}
	}
}
