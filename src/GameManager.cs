/*
 * Runs a level's timer, objective count and win/lose flow. Update counts currentTimeValue down
 * while isTimedLevel and gameStarted hold, writes it to the timer text, and calls TimeOver once it
 * reaches zero. Objective, enemy and pickup callbacks play sounds and raise CustomEventsScript
 * events. Reaching the objective count or a failure path calls LevelComplete_Direct or
 * LevelFailed_Direct, which disable the player controller, hide the other UI and start a delayed
 * coroutine that shows the result through UIController. gameEnded keeps each failure path from
 * running twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class GameManager : MonoBehaviour
{
	public GameObject minimapCam;
    public GameObject player;
	public GameObject player_Cam;

	public UIController uicontroller;

	public int enemiesDefeated;
	public int levelEnemies;
	public bool allKilledComplete;

	public GameObject directional_Light;

	int graphicsQuality;

	public int noOfObjectivesDone;
	[Tooltip("Level will complete if all objectives are completed")]
	public int noOfObjectivesInLevel=3;
	/// <summary>
	/// The certain-events hook fires only when the done count equals this exactly, so with the
	/// default 999 it fires only if that many objectives are done.
	/// </summary>
	public int noOfObjectivesForCertainEvents =999;
	public bool isTimedLevel = true;
    public float totalLevelTime = 300f;
	public float currentTimeValue;
	public bool gameEnded;
    public bool gameStarted;

	bool checkOnInteract;
    
    // Start is called before the first frame update
    void Start()
    {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		// Falls back to 1 when no Graphics value is saved.
		graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);
        
        currentTimeValue = totalLevelTime;
        // Shows the full time, such as 5:00 for 300 seconds, before LevelStarted lets it count.
        uicontroller.timer_UI.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
    }

    public void LevelStarted()
    {
        gameStarted = true;
    }

    public void StartTimeAgain()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
		if (isTimedLevel &&gameStarted)
		{
			if (currentTimeValue > 0)
			{
				currentTimeValue -= Time.deltaTime;
				uicontroller.timer_UI.GetComponentInChildren<Text>().text = getFormattedTime(currentTimeValue);
			}
			else
			{
				//Timer over
				TimeOver();
			}
			// The last subtraction can leave a small negative value such as -0.01, where
			// Floor(-0.01/60) gives -1 and would show "-1:00", so zero is written instead.
			if (currentTimeValue < 0)
			{
				uicontroller.timer_UI.GetComponentInChildren<Text>().text = string.Format("{0:0}:{1:00}", 0, 0);
			}
		}
	}
    public void StopTimeUI()
    {
        gameStarted = false;
    }

    public void StartTimeUI()
    {
        gameStarted = true;
    }

    /// <summary>
    /// checkOnInteract makes the tap sound play once each time the ray lands on an interactable,
    /// until RayNotOnInteractableObject clears it.
    /// </summary>
    public void RayOnInteractableObject() {
		if (checkOnInteract == false)
		{
			AudioClip clip = Resources.Load<AudioClip>("Audio/Tap");
			GetComponent<AudioSource>().PlayOneShot(clip);
			checkOnInteract = true;
		}
		uicontroller.RayOnInteractableObject();
	}
	
	public void RayNotOnInteractableObject() {
		checkOnInteract = false;
		uicontroller.RayNotOnInteractableObject();
	}

    /// <summary>
    /// Cube and OtherInteractable raise the same event; any other tag only plays the equip sound.
    /// </summary>
    public void OnItemEquipped(string tagName) {
		AudioClip clip = Resources.Load<AudioClip>("Audio/Equip");
		GetComponent<AudioSource>().PlayOneShot(clip);

		if (tagName.Equals("Cube"))
        {
            GetComponent<CustomEventsScript>().InvokeOtherObjectPickedEvents();
        }
        else if (tagName.Equals("LockPick"))
        {
            GetComponent<CustomEventsScript>().InvokeLockPickedEvents();
        }
        else if (tagName.Equals("OtherInteractable"))
        {
            GetComponent<CustomEventsScript>().InvokeOtherObjectPickedEvents();
        }
        else if (tagName.Equals("Key"))
        {
            GetComponent<CustomEventsScript>().InvokeKeyPickedEvents();
        }
    }

    private string getFormattedTime(float timeInSeconds)
    {
        // Works from currentTimeValue: 125.7 gives minute 2 and seconds 125 % 60 = 5, so "2:05".
        int minute = (int)Mathf.Floor(currentTimeValue / 60);
        int seconds = (int)currentTimeValue % 60;
        string formatted = string.Format("{0:0}:{1:00}", minute, seconds);

        return formatted;
    }

    /*
	 * 
	 * Called when another one objective is completed
	 * 
	 ++++++++++++++*/
    public void AnotherObjectiveDone()
    {
        noOfObjectivesDone++;

		AudioClip clip = Resources.Load<AudioClip>("Audio/success");
		GetComponent<AudioSource>().PlayOneShot(clip);
		// Both checks use equality, so each fires once, on the call that makes the count match.
		if (noOfObjectivesDone == noOfObjectivesForCertainEvents )
        {
            GetComponent<CustomEventsScript>().InvokeCertainNumberOfObjectivesCompletedEvents();
        }
        if (noOfObjectivesDone == noOfObjectivesInLevel)
        {
            LevelComplete_Direct(2);
        }
    }

    public void EnemyKilled()
    {
        enemiesDefeated++;
        CheckObjectives();
    }

    public void CheckObjectives()
    {
        // Counts only when allKilledComplete is set.
        if (allKilledComplete && enemiesDefeated == levelEnemies)
        {
            // Starts the coroutine directly, so unlike LevelComplete_Direct it leaves the other UI
            // children and the minimap active.
            StartCoroutine("LevelComplete", 1);
        }
    }
    
    public void TimeOver()
    {
        if (!gameEnded)
        {
            // Each failure path passes its own failedHow value on to UIController.LevelFailed.
            LevelFailed_Direct(2, 0);
            gameEnded = true;
        }
    }
    
    public void ObjectiveFailed()
    {
        if (!gameEnded)
        {
            LevelFailed_Direct(2, 4);
            gameEnded = true;
            gameStarted = false;
        }
    }

	public void GotCaught()
	{
		if (!gameEnded)
		{
			AudioClip clip = Resources.Load<AudioClip>("Audio/Gong");
			GetComponent<AudioSource>().PlayOneShot(clip);
			LevelFailed_Direct(5, 1);
			gameEnded = true;
		}
	}

	public void GotCaughtSpecial()
	{
		if (!gameEnded)
		{
			AudioClip clip = Resources.Load<AudioClip>("Audio/Gong");
			GetComponent<AudioSource>().PlayOneShot(clip);
			LevelFailed_Direct(5, 2);
			gameEnded = true;
		}
	}

	public IEnumerator LevelComplete(int delay)
    {
		// Ends the game here, so the timer stops and cannot fail the completed level.
		gameEnded = true;
		gameStarted = false;
		// The controller is disabled before the wait, so the player cannot move during the delay.
		player.GetComponent<FirstPersonController>().tc.DisableController();
		yield return new WaitForSeconds(delay);
        uicontroller.LevelComplete();
    }

    public IEnumerator LevelFailed(float delay,int failedHow)
    {
        yield return new WaitForSeconds(delay);
        // Time is frozen only when player is null or destroyed; with a live player, time keeps
        // running.
        if (player)
        {
        }
        else
        {
            Time.timeScale = 0f;
        }

        uicontroller.LevelFailed(failedHow);


    }

    public void LevelComplete_Direct(int delay)
    {
		player.GetComponent<FirstPersonController>().tc.ResetController();
		player.GetComponent<FirstPersonController>().tc.DisableController();
		// GameObject.Find needs an active object named MyUI; only its direct children other than
		// the complete panel are hidden.
		foreach (Transform child in GameObject.Find("MyUI").gameObject.transform)
        {
            if (!child.name.Equals("LevelCompletePanel"))
            {
                child.gameObject.SetActive(false);
            }
        }
		minimapCam.SetActive(false);
		StartCoroutine("LevelComplete", delay);
		
    }

    public void LevelFailed_Direct(float delay, int failedHow)
    {
		player.GetComponent<FirstPersonController>().tc.ResetController();
		player.GetComponent<FirstPersonController>().tc.DisableController();
		// Same as in LevelComplete_Direct, but keeping LevelFailedPanel visible.
		foreach (Transform child in GameObject.Find("MyUI").gameObject.transform)
        {
            if (!child.name.Equals("LevelFailedPanel"))
            {
                child.gameObject.SetActive(false);
            }
        }
		minimapCam.SetActive(false);
		StartCoroutine(LevelFailed(delay,failedHow));
    }
}
