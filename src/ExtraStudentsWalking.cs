/*
 * Moves this object along a looping list of waypoints with a NavMeshAgent, sending the current
 * target's position every frame. Reaching the targeted waypoint's trigger advances the index. A
 * Player entering its trigger sets the Walking animation off, and leaving sets it back on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class ExtraStudentsWalking : MonoBehaviour
{
    public Transform[] waypoints;
    int currentWaypoint = 0;

    Transform currentTarget;
    NavMeshAgent agent;
    Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        agent = this.gameObject.GetComponent<NavMeshAgent>();
        currentTarget = waypoints[currentWaypoint];
        anim = this.gameObject.GetComponent<Animator>();
    }

    void Update() {
        if(currentTarget!=null)
            agent.SetDestination(currentTarget.position);
    }

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.CompareTag("Player"))
        {
            anim.SetBool("Walking",false);
        }
        else if (coll.gameObject.CompareTag("Waypoint")) {
            // Only the waypoint currently aimed at advances the index; touching any other waypoint
            // leaves it unchanged.
            if (waypoints[currentWaypoint] == coll.gameObject.transform) {
                // Wraps at the end: with 3 waypoints, index 2 goes back to 0.
                if (currentWaypoint >= waypoints.Length - 1) {
                    currentWaypoint = 0;
                }
                else {
                    currentWaypoint++;
                }
            }
            currentTarget = waypoints[currentWaypoint];
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if(coll.gameObject.CompareTag("Player"))
        {
            anim.SetBool("Walking",true);
        }
    }
}
