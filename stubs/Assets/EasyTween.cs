// Replacement for the UI tween package's EasyTween: opens (activates) its object when closed, closes it when open.
using UnityEngine;

public class EasyTween : MonoBehaviour {

    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
