// Replacement for the UI tween package's TweenPosition: moves its object to `to`, or back to `from`.
using UnityEngine;

public class TweenPosition : MonoBehaviour {

    public Vector3 from;
    public Vector3 to;

    public void PlayForward()
    {
        transform.localPosition = to;
    }

    public void PlayReverse()
    {
        transform.localPosition = from;
    }
}
