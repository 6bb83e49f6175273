// Replacement for the enemy AI package's HDK_Hiding: tells whether the player is hiding.
using UnityEngine;

public class HDK_Hiding : MonoBehaviour {

    public bool Hiding;
}
