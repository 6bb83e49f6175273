/*
 * Switches touch input between moving and aiming: pressing the throw button disables the normal
 * axis controller and enables the mouse-axis one, and releasing it throws and switches back.
 * isAiming is static, so any code can read whether aiming is under way. Both handlers do nothing
 * while the Button is not interactable, e.g. outside a throw area.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ThrowButtonScript : MonoBehaviour {

    public static bool isAiming;
    public GameObject normalAxis;
    public GameObject MouseAxis;
    private GameObject player;
    private ThrowingScript throwingScript;
    private TouchController tcNormal;
    private TouchController tcMouse;

	// Use this for initialization
	void Start () {
        isAiming = false;
        player = GameObject.Find("Player");
        // FindChild searches only direct children, so the path
        // Player/CamHolder/Camera/ThrowAnimation must match the hierarchy exactly.
        throwingScript = player.transform.FindChild("CamHolder").FindChild("Camera").FindChild("ThrowAnimation").gameObject.GetComponent<ThrowingScript>();
        tcNormal = normalAxis.GetComponent<TouchController>();
        tcMouse = MouseAxis.GetComponent<TouchController>();
	}

    public void OnThrowButtonDown()
    {
        if(GetComponent<Button>().interactable)
        {
            throwingScript.SetCastingImage();
            // Resetting before disabling stops input left on the old controller from carrying over
            // into the next mode.
            tcNormal.ResetController();
            tcNormal.DisableController();
            normalAxis.SetActive(false);

            tcMouse.EnableController();
            MouseAxis.SetActive(true);

            isAiming = true;
        }
    }

    public void OnThrowButtonUp()
    {
        if (GetComponent<Button>().interactable)
        {
            // Releasing the button is what sets off the throw.
            throwingScript.SetThrowButton(true);
            tcMouse.ResetController();
            tcMouse.DisableController();
            MouseAxis.SetActive(false);

            tcNormal.EnableController();
            normalAxis.SetActive(true);

            isAiming = false;
        }
    }
}
