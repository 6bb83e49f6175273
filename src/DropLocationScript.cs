/*
 * Counts money crates inside a 3D trigger zone and, when the count reaches the goal, parents those
 * crates to the zone and fires completion events. A second event list fires only if the
 * GameManager's completed-objective count equals the configured number at that moment. Crates
 * leaving the zone are removed from both the count and the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 using UnityEngine.Events;
using System;

public class DropLocationScript : MonoBehaviour 
{
    [SerializeField]
    int currentNumberCrates = 0;
    public int goalNumberCrates = 3;
    public int gameManagerObjectiveNumberToInvokeCertainEvents = 999;

    List<GameObject> crates = new List<GameObject>();

	void OnTriggerEnter (Collider coll)
    {
        if (coll.gameObject.CompareTag("MoneyCrate"))
        {
            currentNumberCrates++;
            crates.Add(coll.gameObject);
            Debug.Log("I AM YOUR FATHER");

            // Equality is checked on each entry; with goal 3, a crate that leaves and re-enters
            // brings the count back to 3 and fires the completion again.
            if (currentNumberCrates == goalNumberCrates)
            {
                Debug.Log("3 agaye hain, bus karo!");
                StartCoroutine(DoNecessaryThings());
            }
        }
   }

    [Serializable]
    public class TriggerEvents : UnityEvent
    {}

    [SerializeField]
    public TriggerEvents ConditionFullfilledEvents;
    [SerializeField]
    public TriggerEvents GameManagerObjectivesFulfilledEvents;


    IEnumerator DoNecessaryThings()
    {
        
        foreach (GameObject g in crates)
        {
            // Parenting makes the collected crates move with the zone object.
            g.transform.parent = this.gameObject.transform;
        }

        ConditionFullfilledEvents.Invoke();
        
        // The GameManager is found by object name each time completion fires.
        if (GameObject.Find("GameManager").gameObject.GetComponent<GameManager>().noOfObjectivesDone == gameManagerObjectiveNumberToInvokeCertainEvents)
        {
            GameManagerObjectivesFulfilledEvents.Invoke();
        }

       
        yield return new WaitForEndOfFrame();

    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("MoneyCrate"))
        {
            currentNumberCrates--;
            crates.Remove(coll.gameObject);
            Debug.Log("I AM NO LONGER YOUR FATHER");
        }
    }



}
