using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DetentionTeacherCustomScript : MonoBehaviour {

	public GameObject sleepTimerObject;
	public GameObject touchController;

	public GameObject zzzImageUI;
	public GameObject zzzImageWorld;

	public GameObject sightCollider;
	public GameObject sightColliderVisible;

	public float minimumSleepTime = 4f;
	public float maximumSleepTime = 7f;

	public float currentTimeValue;

	private AudioClip snoring;
	private AudioSource audioSource;	

	bool isAsleep;

	Animator anim;
	GameManager gm;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		gm = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
		// The first phase is awake, since isAsleep starts false; every phase lasts a random time
		// between minimumSleepTime and maximumSleepTime seconds.
		currentTimeValue = Random.Range(minimumSleepTime,maximumSleepTime);
		sleepTimerObject.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);

		snoring = Resources.Load<AudioClip>("Audio/Snoring");
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = snoring;
	}
	
	// Update is called once per frame
	void Update () {
		// Game has started
		if ((gm.gameStarted) && (!gm.gameEnded))
		{
			// The timer is counting down
			if (currentTimeValue>0)
			{
				currentTimeValue -= Time.deltaTime;
				sleepTimerObject.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
			}
			// The timer is finished and the teacher is asleep, wake up
			else if (isAsleep)
			{
				// StartCoroutine runs the body up to its first yield at once, so the new state and
				// timer apply before the check below.
				StartCoroutine(WakeUp());

			}
			// The timer is finished and the teacher is awake, sleep again
			else
			{
				StartCoroutine(SleepAgain());
			}

			// If time is going negative, display 0 to user, adjust other effects
			if (currentTimeValue<0)
			{
				// The formatter would show -1:00 here, because Floor takes a slightly negative
				// value down to minus one minute.
				sleepTimerObject.GetComponentInChildren<Text>().text = string.Format("{0:0}:{1:00}", 0, 0);

				// If the teacher is about to wake up, remove the zzz effects and stop snoring
				if (isAsleep)
				{
					// Runs on the frame the timer first drops below zero; the state switch itself
					// happens on the next frame.
					sleepTimerObject.GetComponentInChildren<Text>().color = Color.red;
					zzzImageUI.SetActive(false);
					zzzImageWorld.SetActive(false);
					audioSource.Stop();
				}
				// If the teacher is about to fall asleep, show the zzz effects and start snoring
				else
				{
					sleepTimerObject.GetComponentInChildren<Text>().color = Color.green;
					zzzImageUI.SetActive(true);
					zzzImageWorld.SetActive(true);
					audioSource.Play();
				}
			}
		}	
	}

	// Calculate the time left on the timer and return in a clean format
	string getFormattedTime(float timeInSeconds)
	{
		// For 65.7 seconds: Floor(65.7 / 60) = 1 and (int)65.7 % 60 = 5, giving 1:05.
		int minutes = (int)Mathf.Floor(currentTimeValue / 60);
		int seconds = (int)currentTimeValue % 60;
		string formatted = string.Format("{0:0}:{1:00}",minutes,seconds);

		return formatted;
	}

	IEnumerator WakeUp()
	{
		anim.SetBool("SittingSleeping", false);
		sightCollider.SetActive(true);
		sightColliderVisible.SetActive(true);
		isAsleep = false;
		currentTimeValue = Random.Range(minimumSleepTime, maximumSleepTime);
		yield return new WaitForEndOfFrame();
	}

	IEnumerator SleepAgain()
	{
		anim.SetBool("SittingSleeping", true);
		sightCollider.SetActive(false);
		sightColliderVisible.SetActive(false);
		isAsleep = true;
		currentTimeValue = Random.Range(minimumSleepTime, maximumSleepTime);
		yield return new WaitForEndOfFrame();
	}
}
