/*
 * Fires inspector-configured events when a collider whose tag is in the list enters or leaves this
 * 3D trigger, and pages through a sequence of text lines in a point UI. Entry also plays this
 * object's AudioSource when it has one. The UIController is looked up by object name in Start, so
 * UpdatePointText relies on Start having run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CustomTriggerActionScript : MonoBehaviour {

    [System.Serializable]
    public class TriggerEvents : UnityEvent { }

    public GameObject PointUI;
    public string[] PointText;
    /// <summary>
    /// Index into PointText of the current line; UpdatePointText only ever advances it.
    /// </summary>
    int text_Index = 0;
    public List<string> activatorTags;

    [SerializeField]
    public TriggerEvents TriggerEnter_Events;

    [SerializeField]
    public TriggerEvents TriggerEnterEvents_Disable;

    [SerializeField]
    public TriggerEvents TriggerExit_Events;

    [SerializeField]
    public TriggerEvents TriggerExitEvents_Disable;


    public UIController uicontroller;


    void Start()
    {
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }

    public void UpdatePointText()
    {
        uicontroller.GetComponent<AudioSource>().PlayOneShot(uicontroller.buttonPress);
        PointUI.transform.Find("PointText").GetComponent<AutoType>().StopCoroutine("PlayText");
        
        // Advances only while a later line exists: with three lines, calls move the index from 0
        // to 1 to 2 and hide Next at 2, and later calls only play the click and stop the typing.
        if (text_Index < PointText.Length - 1)
        {
            text_Index++;
            PointUI.transform.Find("PointText").GetComponent<AutoType>().StartCoroutine("PlayText", PointText[text_Index]);

            if (text_Index == PointText.Length -1)
            {
                PointUI.transform.Find("Next").gameObject.SetActive(false);
            }
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            TriggerEnter_Events.Invoke();

            if (gameObject.GetComponent<AudioSource>())
            {
                gameObject.GetComponent<AudioSource>().Play();
            }

        }

    }

    public void OnTriggerExit(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            TriggerExit_Events.Invoke();
        }

    }

}
