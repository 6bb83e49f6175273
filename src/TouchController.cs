using UnityEngine;

/// <summary>
/// The touch pad that moves the player or the look/aim. Its axis is read while it is enabled.
/// </summary>
public class TouchController : MonoBehaviour {

    public float horizontal;
    public float vertical;
    public bool controllerEnabled = true;

    public void ResetController()
    {
        horizontal = 0;
        vertical = 0;
    }

    public void DisableController()
    {
        controllerEnabled = false;
    }

    public void EnableController()
    {
        controllerEnabled = true;
    }
}
