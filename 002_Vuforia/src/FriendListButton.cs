/*
 * Holds inspector references to one friend entry's button, name label and picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendListButton:MonoBehaviour
{
	public Button button;
	public Text nameLabel;
	public Image profilePic;
}
