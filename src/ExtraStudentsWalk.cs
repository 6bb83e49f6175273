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
            // Pushed at 1 unit per second along the way LookAt turned it.
            coll.gameObject.GetComponent<Rigidbody>().velocity = coll.gameObject.transform.forward * 1f;
        }
    }
}
