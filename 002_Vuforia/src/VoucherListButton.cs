/*
 * One row of the voucher list: it holds the row's UI parts and voucher data. It forwards clicks to
 * the NewRedeemUI on the object named "UI" and shows or hides the redeemed banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoucherListButton : MonoBehaviour {
	public Button button;
	public Text title;
	public Text description;
	public Image image;
	public GameObject redeemedBanner;
	public string id;
	public int index;
	public string date;

	public void ButtonClicked() {
		NewRedeemUI UI = GameObject.Find ("UI").GetComponent<NewRedeemUI> ();
		UI.ButtonClicked (this);
	}

	public void SetRedeemed(bool isRedeemed) {
		if (isRedeemed)
			redeemedBanner.SetActive(true);
		else
			redeemedBanner.SetActive(false);
	}
}
