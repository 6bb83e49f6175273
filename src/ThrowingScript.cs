using UnityEngine;

/// <summary>
/// On the player's throwing hand. The throw button sets a flag and the next Update launches a copy
/// of the throwable (stone or egg) forward from the hand.
/// </summary>
public class ThrowingScript : MonoBehaviour {

    public GameObject throwable;
    public GameObject castingImage;
    public float throwForce = 15f;

    bool throwButton;

    public void SetCastingImage()
    {
        castingImage.SetActive(true);
    }

    public void SetThrowButton(bool pressed)
    {
        throwButton = pressed;
    }

    void Update()
    {
        if (throwButton)
        {
            throwButton = false;
            castingImage.SetActive(false);
            GameObject thrown = Instantiate(throwable, transform.position, Quaternion.identity);
            thrown.GetComponent<Rigidbody>().velocity = transform.forward * throwForce;
        }
    }
}
