using UnityEngine;

public class RepositionBtn : MonoBehaviour {

	public void run(){
		int a;
		int HowManyIcon = this.GetComponentsInChildren<SelectIcon> ().Length;
		Vector3 videoPosition = this.GetComponentInChildren<VideoPlaybackBehaviour> ().transform.localPosition;
		Vector3 videoSize = this.GetComponentInChildren<VideoPlaybackBehaviour> ().transform.localScale;
		float iconSize = (float)(videoSize.x/HowManyIcon);
		if (HowManyIcon == 0) {
			return;
		}
		if (HowManyIcon == 1) {
			SelectIcon ani = this.GetComponentsInChildren<SelectIcon>() [0];
			ani.transform.localPosition = new Vector3(0, (float)0.01, -(((((-videoSize.z-iconSize/4)/2)/1+iconSize/4/1))*10));
			ani.transform.localScale = new Vector3(-((float)((float)videoSize.x / HowManyIcon))/4, (float)0.00001, -(float)iconSize/4);
			if(ani.gameObject.name == "ViewVoucher")
			{
				ani.transform.localScale = new Vector3(-(float)iconSize/2, (float)0.00001, -(float)iconSize/4);
			}
		} else {
			// Make sure the posion correct
			if(HowManyIcon % 2 == 0)
			{
				for (a = 0; a < HowManyIcon; a++) {
					this.GetComponentsInChildren<SelectIcon> () [a].transform.localPosition = new Vector3((float)((videoSize.x/HowManyIcon/2 - a * 2 * (videoSize.x/HowManyIcon/2)))*10, (float)0.01, -(((((-videoSize.z-iconSize/2)/2)/1+iconSize/2/1))*10));
					this.GetComponentsInChildren<SelectIcon> () [a].transform.localScale = new Vector3(-(float)((float)(videoSize.x / HowManyIcon))/2, (float)0.00001, -(float)iconSize/2);
				}
			}
			else
			{
				for (a = 0; a < HowManyIcon; a++) {
					this.GetComponentsInChildren<SelectIcon> () [a].transform.localPosition = new Vector3((float)((videoSize.x/HowManyIcon - a * (videoSize.x/HowManyIcon)))*10, (float)0.01, -(((((-videoSize.z-iconSize/2)/2)/1+iconSize/2/1))*10));
					this.GetComponentsInChildren<SelectIcon> () [a].transform.localScale = new Vector3(-(float)((float)(videoSize.x / HowManyIcon))/2, (float)0.00001, -(float)iconSize/2);
				}
			}
			float outOfIcon = (float)((videoPosition.x - videoSize.x*10)/2);

			if(a == 0)
			{
				return;
			}


			if(this.GetComponentsInChildren<SelectIcon> () [a-1].transform.localPosition.x < outOfIcon)
			{
				for (int i= 0; i < HowManyIcon; i++) {
					this.GetComponentsInChildren<SelectIcon> () [i].transform.localPosition = new Vector3(this.GetComponentsInChildren<SelectIcon> () [i].transform.localPosition.x + (float)(videoSize.x / HowManyIcon)*10, (float)0.01, -(((((-videoSize.z-iconSize/2)/2)/1+iconSize/2/1))*10));
				}
			}
		}
	}
}
