using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Watcher that alternates between busy (sight colliders off) and looking (sight colliders on).
/// Each phase lasts a random 4–7 s and counts down only while the game is running.
/// </summary>
public class ShowerPersonCustomScript : MonoBehaviour {

    public GameObject lookTimerObject;
    public GameObject isSafeImageUI;
    public float currentTimeValue;
    public GameObject sightCollider;
    public GameObject sightColliderVisible;
    //Don't change these parameters
    public float minimumSleepTime = 4f;
    /// <summary>
    /// Random.Range on floats can return either bound.
    /// </summary>
    public float maximumSleepTime = 7f;

    
    /// <summary>
    /// isBusy starts false, so the first expiry turns sight off. The opening phase keeps whatever
    /// collider state the scene sets.
    /// </summary>
    private bool isBusy = false;
    Animator anim;
    GameManager gm;

    // Use this for initialization
    void Start () {
        anim = gameObject.GetComponent<Animator>();
        gm = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
        //Get a random start time for the enemy to look around
        currentTimeValue = Random.Range(minimumSleepTime, maximumSleepTime);
        lookTimerObject.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
    }

        // Update is called once per frame
        void Update () {
            if (gm.gameStarted && !gm.gameEnded)
            {
                //Update the time of the enemy's look
                if (currentTimeValue > 0)
                {
                    currentTimeValue -= Time.deltaTime;
                    lookTimerObject.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
                }else
                {
                    //If current time is done, change the look status of the character
                    if (isBusy)
                    {
                        // Both coroutines reroll the timer before their first yield. The value is
                        // therefore positive again within this same frame, and the toggle fires
                        // once per expiry.
                        StartCoroutine(startLooking());
                    }
                    else
                    {
                        StartCoroutine(ShowerAgain());
                    }
                }

                //Update UI based on the status of the character
                if (currentTimeValue < 0)
                {
                    lookTimerObject.GetComponentInChildren<Text>().text = string.Format("{0:0}:{1:00}", 0, 0);
                    if (isBusy)
                    {
                        lookTimerObject.GetComponentInChildren<Text>().color = Color.red;
                        isSafeImageUI.SetActive(false);
                    }
                    else
                    {
                        lookTimerObject.GetComponentInChildren<Text>().color = Color.green;
                        isSafeImageUI.SetActive(true);
                    }
                }
            }
        }

    private string getFormattedTime(float timeInSeconds)
    {
        // For example, 65.7 s shows "1:05". Seconds are truncated, not rounded.
        int minutes = (int)Mathf.Floor(currentTimeValue / 60);
        int seconds = (int)currentTimeValue % 60;
        string time = string.Format("{0:0}:{1:00}", minutes, seconds);

        return time;
    }

    //Turn on the Sight Collider
    IEnumerator startLooking()
    {
        sightCollider.SetActive(true);
        sightColliderVisible.SetActive(true);
        isBusy = false;

        currentTimeValue = UnityEngine.Random.Range(minimumSleepTime, maximumSleepTime);
        yield return new WaitForEndOfFrame();

        
    }

    //Turn Off the Sight Collider
    IEnumerator ShowerAgain()
    {
        sightCollider.SetActive(false);
        sightColliderVisible.SetActive(false);
        isBusy = true;

        currentTimeValue = UnityEngine.Random.Range(minimumSleepTime, maximumSleepTime);
        yield return new WaitForEndOfFrame();
    }
}
