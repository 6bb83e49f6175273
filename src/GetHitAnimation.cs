/*
 * When enabled with getHitLevel set, waits 1.5 seconds, then sets the Animator's GetHit bool; each
 * enable starts a new wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetHitAnimation : MonoBehaviour
{
    public bool getHitLevel = false;

    void OnEnable() {
        Debug.Log("Enabled");
        if (getHitLevel)
        {
            StartCoroutine(WaitThenPlayGetHit());
        }
    }

    IEnumerator WaitThenPlayGetHit()
    {
        yield return new WaitForSeconds(1.5f);
        this.gameObject.GetComponent<Animator>().SetBool("GetHit",true);
    }
}
