/*
 * Forwards presses and releases of a run button to the player's FirstPersonController, so running
 * lasts as long as the button is held; the player is found by name in Start.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class RunningButtonScript : MonoBehaviour {
    
    private FirstPersonController player;

	void Start () {
        player = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
    }

    public void OnRunButtonDown()
    {
        player.SetRunButton(true);
    }


    public void OnRunButtonUp()
    {
        player.SetRunButton(false);
    }
}
