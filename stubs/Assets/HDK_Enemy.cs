// Replacement for the enemy AI package's HDK_Enemy: patrols its points and turns on the player when detected.
using UnityEngine;
using UnityEngine.AI;

public class HDK_Enemy : MonoBehaviour {

    public Transform[] points;
    // Index of the current destination in points.
    public int destPoint;

    void Start()
    {
        if (points.Length > 0)
            GetComponent<NavMeshAgent>().SetDestination(points[destPoint].position);
    }

    public void GotoNextPoint()
    {
        destPoint = (destPoint + 1) % points.Length;
        GetComponent<NavMeshAgent>().SetDestination(points[destPoint].position);
    }

    public void PlayerDetected()
    {
        GetComponent<NavMeshAgent>().enabled = false;
        transform.LookAt(GameObject.Find("Player").transform);
        GetComponent<Animator>().SetBool("Attack", true);
    }
}
