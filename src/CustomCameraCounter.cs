/*
 * Keeps a running count of broken cameras for an on-screen counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomCameraCounter : MonoBehaviour {

    public GameObject CounterUI;
    public int noOfBrokenCams;
    public int totalCams = 6;

	void Start ()
    {

	}
	
    
    public void UpdateCounter()
    {
        noOfBrokenCams++;
        Text t = CounterUI.GetComponentInChildren<Text>();
        // Starting from 0, the third call shows "3 / 6" with the default total.
        t.text = noOfBrokenCams + " / " + totalCams;
    }
    
}
