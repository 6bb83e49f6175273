/*
 * Acts as a patrol point: an Enemy entering advances to its next point only if this is its current
 * destination.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToNextPoint : MonoBehaviour {
    void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.CompareTag("Enemy")) {
            var enemy = coll.gameObject;
            if (enemy.GetComponent<HDK_Enemy>().points[enemy.GetComponent<HDK_Enemy>().destPoint] == this.gameObject.transform)
                coll.gameObject.GetComponent<HDK_Enemy>().GotoNextPoint();
        }
    }
}
