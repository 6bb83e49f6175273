/*
 * While a collider tagged "Player" is inside this trigger, the throw button is interactable;
 * leaving the trigger makes it non-interactable again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeThrowInteractable : MonoBehaviour {

	public GameObject throwButton;

	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.CompareTag ("Player")) {
			Debug.Log ("Entered throw area");
			throwButton.GetComponent<Button> ().interactable = true;
		}
	}

	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.CompareTag ("Player")) {
			Debug.Log ("Exitted throw area");
			throwButton.GetComponent<Button> ().interactable = false;
		}
	}

}
