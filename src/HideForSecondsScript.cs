/*
 * Makes this object's Button non-interactable for noOfSeconds, then interactable again; each call
 * starts its own independent wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideForSecondsScript : MonoBehaviour
{
    public float noOfSeconds = 3;

    public void HideObjectCaller()
    {
        StartCoroutine(HideObject());
    }

    IEnumerator HideObject()
    {
        this.gameObject.GetComponent<Button>().interactable =false;
        yield return new WaitForSeconds(noOfSeconds);
        this.gameObject.GetComponent<Button>().interactable = true;
    }
}
