using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's UI: timer, fade and tutorial panels, the interact prompt and the result panels. A
/// completed level saves the progress that the main menu reads.
/// </summary>
public class UIController : MonoBehaviour {

    public GameObject timer_UI;
    public GameObject FadePanel;
    public GameObject Tutorial_Intro_Panel;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public GameObject interactPrompt;
    public AudioClip buttonPress;
    // The main menu lists this many levels in allLevels.
    public int totalLevels = 10;

    public void LevelComplete()
    {
        LevelCompletePanel.SetActive(true);

        // The scene is "Level" plus its number, as MainMenuController loads it.
        int level = int.Parse(SceneManager.GetActiveScene().name.Substring("Level".Length));
        if (PlayerPrefs.GetInt("LevelsUnlocked", 1) < level + 1)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Mathf.Min(level + 1, totalLevels));
        }

        // 3 stars with more than half the time left, 2 with more than a quarter, else 1.
        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        int stars = 3;
        if (gm.isTimedLevel)
        {
            float timeLeft = gm.currentTimeValue / gm.totalLevelTime;
            stars = timeLeft > 0.5f ? 3 : (timeLeft > 0.25f ? 2 : 1);
        }
        if (stars > PlayerPrefs.GetInt("Level" + level + "Stars", 0))
        {
            PlayerPrefs.SetInt("Level" + level + "Stars", stars);
        }
    }

    /// <summary>
    /// failedHow: 0 time over, 1 caught, 2 caught in detention, 4 objective failed.
    /// </summary>
    public void LevelFailed(int failedHow)
    {
        LevelFailedPanel.SetActive(true);
        string message;
        switch (failedHow)
        {
            case 0:
                message = "Time's up!";
                break;
            case 1:
                message = "You got caught!";
                break;
            case 2:
                message = "You got caught in detention!";
                break;
            default:
                message = "Objective failed!";
                break;
        }
        LevelFailedPanel.GetComponentInChildren<Text>().text = message;
    }

    public void RayOnInteractableObject()
    {
        interactPrompt.SetActive(true);
    }

    public void RayNotOnInteractableObject()
    {
        interactPrompt.SetActive(false);
    }
}
