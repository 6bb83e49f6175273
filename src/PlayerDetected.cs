/*
 * Handles an enemy's sight trigger: the first time a player who is not hiding enters it, it starts
 * repeated detection calls to the parent's HDK_Enemy, switches view to the enemy's camera, reports
 * the catch to GameManager and hides the throw animation object. ChangeCam is public and is also
 * called when a thrown stone hits certain enemies. ZoomTo detaches the main camera and moves it
 * toward an enemy over a given time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PlayerDetected : MonoBehaviour
{

    private Boolean detected = false;

    void OnTriggerEnter(Collider coll)
    {
        // The collider must carry HDK_Hiding; a hiding player passes through unseen.
        if (coll.CompareTag("Player") && !coll.gameObject.GetComponent<HDK_Hiding>().Hiding)
        {
            Debug.Log("PlayerDetected");
            // The flag makes the catch sequence run only once per trigger, even if the player
            // enters again.
            if (!detected)
            {
                detected = true;
                // Keeps calling PlayerDetected about once per frame until this object is destroyed
                // or deactivated.
                StartCoroutine(RepeatedDetectedCall());
                ChangeCam(coll.gameObject);
                GameObject.Find("GameManager").GetComponent<GameManager>().GotCaught();
                try
                {
                    // GameObject.Find returns null when no active object has that name, and
                    // reading .gameObject from null throws, which the catch handles.
                    if (GameObject.Find("ThrowAnimation").gameObject)
                    {
                        GameObject throwPlatform = GameObject.Find("ThrowAnimation").gameObject;
                        throwPlatform.SetActive(false);
                    }
                }
                catch (NullReferenceException e)
                {
                    Debug.Log("Hand cant be found");
                }
            }

        }
    }

    IEnumerator RepeatedDetectedCall()
    {
        while (true)
        {
            gameObject.transform.parent.GetComponent<HDK_Enemy>().PlayerDetected();
            yield return new WaitForSeconds(0.005f);
        }
    }

    public void ChangeCam(GameObject player)
    {
        // Turns on the enemy's camera and listener before turning off the main ones, so one camera
        // and one listener stay active.
        gameObject.transform.parent.GetComponentInChildren<Camera>().enabled = true;
        gameObject.transform.parent.GetComponentInChildren<Camera>().gameObject.GetComponent<AudioListener>().enabled = true;
        Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
        Camera.main.enabled = false;

        player.transform.Find("BodyModel").gameObject.SetActive(false);
        player.transform.Find("PlayerCaughtModel").gameObject.SetActive(true);

        // Disabling every script on the player and on CamHolder stops movement and look input
        // after the catch.
        foreach (MonoBehaviour script in player.GetComponents<MonoBehaviour>())
        {
            script.enabled = false;
        }

        foreach (MonoBehaviour script in player.transform.Find("CamHolder").gameObject.GetComponents<MonoBehaviour>())
        {
            script.enabled = false;
        }
    }


    private IEnumerator ZoomTo(GameObject enemy, float time)
    {
        float elapsedTime = 0;

        GameObject Player = GameObject.Find("Player").gameObject;

        // Detaching the camera lets the lerp move it without the player's transform pulling it
        // back.
        Camera.main.transform.parent = null;

        Vector3 camInitialPos = Camera.main.transform.position;

        foreach (MonoBehaviour script in Player.GetComponents<MonoBehaviour>())
        {
            script.enabled = false;
        }

        foreach (MonoBehaviour script in Player.transform.Find("CamHolder").gameObject.GetComponents<MonoBehaviour>())
        {
            script.enabled = false;
        }


        while (elapsedTime < time)
        {

            // The lerp fraction is elapsed over total time, so with time 2 the camera is halfway
            // to the enemy after one second.
            Camera.main.transform.position = Vector3.Lerp(camInitialPos, enemy.transform.position, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

    }
}
