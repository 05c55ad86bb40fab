/*
 * Shows the objective panel. Start sets the level's goal text, hides the timer and calls scaleDown
 * after 7 s; scaleDown restores the timer, sets the Animator's "complete" flag and deactivates the
 * panel 1.2 s later. scaleUp, called from DestinationPoint.returnToGame, brings the panel back
 * with new text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

	public Text dialogText;
	public GamePlayManager gpm;
	void Start () {
		gpm.time.gameObject.SetActive (false);
		// For levels outside 1 to 8, dialogText keeps whatever text it already holds.
		switch (GameConstants.activeLevel) {
		case 1:
			dialogText.text = "Deliver Two Pizza Deliveries";
			break;
		case 2:
			dialogText.text = "Deliver Two Pizza Deliveries";
			break;
		case 3:
			dialogText.text = "Deliver Three Pizza Deliveries";
			break;
		case 4:
			dialogText.text = "Deliver One Pizza Deliveries";
			break;
		case 5:
			dialogText.text = "Deliver Two Pizza Deliveries";
			break;
		case 6:
			dialogText.text = "Deliver One Pizza Delivery then Pick up One Pizza Delivery and Deliver it";
			break;
		case 7:
			dialogText.text = "Deliver Two Pizza Deliveries then Pick up One Pizza Delivery and Deliver it";
			break;
		case 8:
			dialogText.text = "Deliver Two Pizza Deliveries then Pick up Two Pizza Delivery and Deliver it";
			break;
		default:
			break;
		}
		Invoke ("scaleDown", 7f);
	}

	public void scaleDown()
	{
		gpm.time.gameObject.SetActive (true);
		this.gameObject.GetComponent<Animator> ().SetBool ("complete", true);
		Invoke ("hideDialog", 1.2f);
	}

	public void scaleUp(string textToDisplay)
	{
		// Reactivates the panel before setting the text and clearing "complete", then reuses the
		// scaleDown and hideDialog chain, so the message stays 3.5 s plus the 1.2 s hide delay.
		this.gameObject.SetActive (true);
		dialogText.text = textToDisplay;
		this.gameObject.GetComponent<Animator> ().SetBool ("complete", false);
		Invoke ("scaleDown", 3.5f);
	}

	public void hideDialog()
	{
		this.gameObject.SetActive (false);
	}
}
