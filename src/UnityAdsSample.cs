using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class UnityAdsSample : MonoBehaviour
{
	private static UnityAdsSample myInstance;

	// Use this for initialization
	void Start()
	{
		// Makes sure there is only one of these and that it isn't
		// removed between scenes.
		if (myInstance == false)
		{
			myInstance = this;
			DontDestroyOnLoad(gameObject);

			StartCoroutine(InitializeUnity());
		}
	}

	IEnumerator InitializeUnity()
	{
		yield return new WaitForSeconds(3);
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
	}

	public void ShowUnityVideo()
	{
		StopCoroutine("ShowAdWhenReady");
		StartCoroutine("ShowAdWhenReady");
	}

	IEnumerator ShowAdWhenReady()
	{
		// Checks once per frame and shows the ad as soon as one is ready; a new call replaces a wait
		// still running.
		while (!Advertisement.IsReady())
		{
			yield return null;
		}
		Advertisement.Show();
	}
}
