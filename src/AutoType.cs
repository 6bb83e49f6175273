using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into this object's Text one letter at a time. Started and stopped by name
/// ("PlayText").
/// </summary>
public class AutoType : MonoBehaviour {

    public float letterPause = 0.05f;

    IEnumerator PlayText(string message)
    {
        Text text = GetComponent<Text>();
        text.text = "";
        foreach (char letter in message)
        {
            text.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
