using UnityEngine;
using UnityEngine.SceneManagement;

public class ExtraStudentsWalk : MonoBehaviour {
    public Transform NextWaypoint;

    // Start is called before the first frame update
    void Start() {
        
    }

    void OnTriggerStay(Collider coll) {
        if (coll.gameObject.CompareTag("ExtraStudent")) {
            coll.gameObject.transform.LookAt(NextWaypoint);
            // Vector3.forward is a world-space axis, so the student is pushed along world +Z at 1
            // unit per second whichever way LookAt turned it.
            coll.gameObject.GetComponent<Rigidbody>().velocity = Vector3.forward * 1f;
        }
    }
}
