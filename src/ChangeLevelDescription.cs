/*
 * Shows the configured title in a UI text while a 2D collider is inside this trigger, and clears
 * it when one leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLevelDescription : MonoBehaviour {

    public Text titleText;
    public string title;

    void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log("Collision Detected");
        titleText.text = title;
       
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        Debug.Log("Collision exitted");
        titleText.text = string.Empty;
    }
}
