/*
 * A detention variant of the sight trigger: while a non-hiding player stays inside, it clears the
 * parent animator's parameters and calls PlayerDetected every physics step. The first time, it
 * switches to the enemy's camera, fires the inspector-assigned detectedEvents, calls
 * GameManager.GotCaughtSpecial and hides the throw animation object. anim is set in Start and
 * OnTriggerStay depends on it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.AI;

public class PlayerDetectedDetention : MonoBehaviour
{
    [Serializable]
    public class TriggerEvents : UnityEvent
    {

    }

    public TriggerEvents detectedEvents;

    private Boolean detected = false;

    void OnTriggerStay(Collider coll)
    {
        if (coll.CompareTag("Player") && !coll.gameObject.GetComponent<HDK_Hiding>().Hiding)
        {
            // Every animator parameter is set to false through SetBool, so the enemy drops
            // whatever state its bools were holding.
            foreach (AnimatorControllerParameter parameter in anim.parameters)
            {
                anim.SetBool(parameter.name, false);
            }
            gameObject.transform.parent.GetComponent<HDK_Enemy>().PlayerDetected();
            // Unlike the per-step calls above, the camera switch, events and catch report happen
            // only once.
            if (!detected)
            {
                detected = true;
                ChangeCam(coll.gameObject);
                detectedEvents.Invoke();
                GameObject.Find("GameManager").GetComponent<GameManager>().GotCaughtSpecial();
                try
                {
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

    public void ChangeCam(GameObject player)
    {
        gameObject.transform.parent.GetComponentInChildren<Camera>().enabled = true;
        gameObject.transform.parent.GetComponentInChildren<Camera>().gameObject.GetComponent<AudioListener>().enabled = true;
        Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
        Camera.main.enabled = false;

        player.transform.Find("BodyModel").gameObject.SetActive(false);
        player.transform.Find("PlayerCaughtModel").gameObject.SetActive(true);

        foreach(MonoBehaviour script in player.GetComponents<MonoBehaviour>())
        {
            script.enabled = false;
        }

        foreach (MonoBehaviour script in player.transform.Find("CamHolder").gameObject.GetComponents<MonoBehaviour>())
        {
            script.enabled = false;
        }
    }

    Animator anim;
    void Start()
    {
        // GetComponentInParent checks this object first and then its ancestors.
        anim = gameObject.GetComponentInParent<Animator>();
    }
}
