/*
 * Drives the main menu and level-select screens: Start loads saved progress and settings from
 * PlayerPrefs, then the button handlers start coroutines that stagger UI tweens, cross-fade
 * through FadePanel and switch panels on timers. Level loading runs through LoadingLevel, both
 * directly and after a rewarded video, and it raises the persisted "NUMBER" counter that MMToLS
 * later reads to decide whether to show the rate panel. Ad calls go to the shared ConsoliAds
 * instance. Most transitions depend on EasyTween.OpenCloseObjectAnimation toggling a panel, so a
 * pair of calls opens and then closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// Count of playable levels; Start enables the first this-many entries of allLevels, so
	/// allLevels must hold at least that many.
	/// </summary>
	public int LevelsUnlocked;
	public AudioClip Button_Sound;

	public GameObject[] MMItems;
	public GameObject MMPanel;

	public GameObject[] LSItems;
	public GameObject LSPanel;

	public GameObject FadePanel;

	public GameObject[] allLevels;

	public GameObject rateUsPanel;

	public GameObject rewardPanel;
	public GameObject rewardFailPanel;

	public static bool selectionshow = false;

	public GameObject loading;
	public GameObject NG_Splash;

	public GameObject SettingsPanel;
	public Button lowQ;
	public Button highQ;
	public int graphicsQuality; //0=low, 1=high

	[SerializeField]
	public int numberOfTimes;
	/// <summary>
	/// Level number read by ShowRewardedPopup and AdWatchedLoadLevel; it has to be set before the
	/// reward popup opens.
	/// </summary>
	public int levelSelected;
    public GameObject crossPromoImage;
    public GameObject appExitPopUp;
	private void OnEnable () {
	}

	private void Start () {
		// The menu coroutines wait with WaitForSeconds, which uses scaled time, so a timeScale of
		// 0 left over from a level would stall every transition.
		Time.timeScale = 1;

		// Defaults for a first run are one unlocked level, high graphics and a zero level-load
		// count.
		LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked",1);
		graphicsQuality = PlayerPrefs.GetInt ("Graphics", 1);
		numberOfTimes = PlayerPrefs.GetInt("NUMBER",0);

		// Both calls rewrite the same preference and set the two buttons' states; a stored value
		// other than 0 or 1 leaves the buttons as they are.
		if (graphicsQuality == 1) { HighQ (); }
		else if (graphicsQuality == 0) { LowQ (); }

		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        

		// Invoke schedules each item's tween after its own delay, so the items enter one after
		// another.
		for (int a = 0; a < MMItems.Length; a++) {
			MMItems [a].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim",MMItems [a].GetComponent<PlayUIAnim> ().delay);
		}

		for (int b = 0; b < LevelsUnlocked; b++) {
			allLevels [b].GetComponent<Button> ().interactable = true;
			Transform filledStars = allLevels [b].transform.Find ("FilledStars");

			// Activates star children 0 through the saved count minus one, so "Level2Stars" = 3
			// turns on children 0, 1 and 2, and 0 stars turns on none.
			for (int d = 0; d <= PlayerPrefs.GetInt ("Level" + (b + 1) + "Stars", 0) - 1; d++) {
				filledStars.GetChild (d).gameObject.SetActive (true);
			}
		}
	}

	public void PlayButton(){
		gameObject.GetComponent<AudioSource>().PlayOneShot (Button_Sound);
		StartCoroutine ("MMToLS");
	}

	public void More(){
		gameObject.GetComponent<AudioSource>().PlayOneShot (Button_Sound);
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	public void Rate(){
		// The flag is set before the store opens, and MMToLS reads it to stop offering the rate
		// panel.
		PlayerPrefs.SetInt ("RATED", 1);
		gameObject.GetComponent<AudioSource>().PlayOneShot (Button_Sound);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
	}
    public void PrivacyPolicy()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://www.studio.example/privacy.html");
    }



	/// <summary>
	/// Waits one second before the interstitial so the request comes after the fade has started.
	/// </summary>
	IEnumerator CallAdLoadingScene1()
	{
		yield return new WaitForSeconds(1f);

        ConsoliAds.Instance.ShowInterstitial(1);
    }
	
	public IEnumerator MMToLS(){
		for (int a = 0; a < MMItems.Length; a++) {
			MMItems [a].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim",MMItems [a].GetComponent<PlayUIAnim> ().delay);
		}
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		yield return new WaitForSeconds (1);
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        
        // numberOfTimes grows by one on each level load; after two loads the next trip to level
        // select offers the rate panel, unless rated, and resets the counter to 0.
        if (numberOfTimes >= 2)
        {
            if (PlayerPrefs.GetInt("RATED", 0) == 0) {
                rateUsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }

            numberOfTimes = 0;
            PlayerPrefs.SetInt("NUMBER", numberOfTimes);
        }
       


        // Timeline from here: ad after 1 s, loading screen for 3 s, then a fade and 1 s more
        // before the level-select panel appears.
        StartCoroutine(CallAdLoadingScene1());
		loading.SetActive (true);
		MMPanel.SetActive (false);
		yield return new WaitForSeconds (3);
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		yield return new WaitForSeconds (1);

		LSPanel.SetActive (true);
		loading.SetActive (false);
		for (int a = 0; a < LSItems.Length; a++) {
			LSItems [a].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim",LSItems [a].GetComponent<PlayUIAnim> ().delay);
		}
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        crossPromoImage.GetComponent<TweenPosition>().PlayForward();
	}


	public void BackToMM(){
		gameObject.GetComponent<AudioSource>().PlayOneShot (Button_Sound);
		StartCoroutine ("LSToMM");
	}

	public IEnumerator LSToMM(){
		for (int a = 0; a < LSItems.Length; a++) {
			LSItems [a].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim",LSItems [a].GetComponent<PlayUIAnim> ().delay);
		}
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		yield return new WaitForSeconds (1);
		// Panels swap while the fade is covering the screen, one second after it started.
		LSPanel.SetActive (false);
		MMPanel.SetActive (true);

		for (int a = 0; a < MMItems.Length; a++) {
			MMItems [a].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim",MMItems [a].GetComponent<PlayUIAnim> ().delay);
		}
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
        // Reversing the tween undoes the PlayForward from MMToLS.
        crossPromoImage.GetComponent<TweenPosition>().PlayReverse();
    }



	public void ShowRewardedPopup()
	{

		// Levels 3 to 10 each get their own offer text; any other value keeps whatever text the
		// panel already shows.
		if (levelSelected == 3) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to get coffee! (Walk speed increase)";
		} else if (levelSelected == 4) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to unlock a larger minimap! (Helps keep you away from enemies)";
		} else if (levelSelected == 5) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to get an energy drink! (Run speed increase)";
		} else if (levelSelected == 6) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to unlock throwing ability!";
		} else if (levelSelected == 7) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to get a coffee and an energy drink! (Walk and run speed increase)";
		} else if (levelSelected == 8) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to unlock eggs!";
		} else if (levelSelected == 9) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to get coffee! (Walk speed increase)";
		} else if (levelSelected == 10) {
			rewardPanel.GetComponentInChildren<Text>().text = "Watch video to get a coffee and an energy drink! (Walk and run speed increase)";
		}


		rewardPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

	public void WatchVideoPressed()
	{
		// The result is read from the static rewardWatched flag after a fixed 1 s wait. It is cleared
		// first, so only a reward for this video counts.
		ConsoliAds.rewardWatched = false;
		ConsoliAds.Instance.ShowRewardedVideo(6);
		StartCoroutine ("AdWatchedLoadLevel");
	}

	IEnumerator AdWatchedLoadLevel()
	{
		yield return new WaitForSeconds (1f);
		// Only a reward flagged within the fixed one-second wait counts; if the flag is still
		// false then, the fail panel opens.
		if (ConsoliAds.rewardWatched) {
			StartCoroutine ("LoadingLevel", levelSelected);
			// Each later reward needs a fresh watch.
			ConsoliAds.rewardWatched = false;
		} else {
			rewardFailPanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		}
	}

	public void LoadLevel(int levelno){
		StartCoroutine ("LoadingLevel", levelno);
        // The interstitial is requested at once, while LoadingLevel is still in its first fade.
        ConsoliAds.Instance.ShowInterstitial(2);
    }

	public IEnumerator LoadingLevel(int levelno){
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		yield return new WaitForSeconds (1);
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		LSPanel.SetActive (false);
		MMPanel.SetActive (false);
		loading.SetActive (true);
        ConsoliAds.Instance.HideBanner();
        // The assignment inside the call both raises the field and saves the new value.
        PlayerPrefs.SetInt ("NUMBER", numberOfTimes = numberOfTimes + 1);
		yield return new WaitForSeconds (10.0f);

        // Loads a scene named by the number, e.g. levelno 4 loads "Level4", after 11 s in total.
        SceneManager.LoadScene ("Level" + levelno);
	}

	public void Settings(){
		SettingsPanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}

	public void LowQ(){
		PlayerPrefs.SetInt ("Graphics", 0);
		lowQ.interactable = false;
		highQ.interactable = true;
	}

	public void HighQ(){
		PlayerPrefs.SetInt ("Graphics", 1);
		lowQ.interactable = true;
		highQ.interactable = false;
	}
	
    void OnApplicationQuit()
    {
        // Time.time is the number of seconds since the application started.
        ConsoliAds.Instance.LogScreen("American High School Gangster :Application ending after " + Time.time + " seconds");
    }

    /// <summary>
    /// senderParam comes from the UI as "popup", "Yes" or "No". Any other string is ignored.
    /// </summary>
    public void AppExitClicked(string senderParam)
    {
        switch (senderParam)
        {
            case "popup":
               // The ad is requested only when an instance exists; the popup opens either way.
               if (ConsoliAds.Instance)
                        ConsoliAds.Instance.ShowInterstitial(8);
                appExitPopUp.SetActive(true);
                break;
            case "Yes":
                Application.Quit();
                break;
            case "No":
                appExitPopUp.SetActive(false);
                break;
            default:
                break;
        }
    }
}
