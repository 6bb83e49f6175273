/*
 * Drives one scripted play-through as top-level statements. It registers the code-built scenes,
 * loads the menu, advances simulated time with Engine.Run and Engine.Frame, and prints a labelled
 * state line through Step after each stage. The stages must run in this order because each one
 * reads objects that the previous stage created. Scenes.menu and Scenes.gameManager are reassigned
 * whenever their scene is built, so they are read right after the load that fills them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: the host's part. Builds the scenes, runs frames and plays one pass as a user would.
Scenes.Register();
SceneManager.LoadScene(Scenes.Menu);
// The logo is captured once and read after both runs, so both splash lines report the same Image:
// first after 2 seconds, then after 7 more.
Image logo = GameObject.Find("Logo").GetComponent<Image>();
Engine.Run(2f);
Step("splash", "logo at " + logo.transform.localPosition + ", alpha " + logo.color.a);
Engine.Run(7f);
Step("splash", "faded out, alpha " + logo.color.a);

MainMenuController menu = Scenes.menu;
Step("main menu", "level 1 open " + Open(menu, 0) + ", level 2 open " + Open(menu, 1) + ", play item shown " + menu.MMItems[0].activeSelf);
menu.PlayButton();
Engine.Run(6f);
Step("level select", "LS panel " + menu.LSPanel.activeSelf + ", level grid shown " + menu.LSItems[0].activeSelf);
menu.LoadLevel(1);
Engine.Run(11.5f);
Step("load level", "scene " + SceneManager.GetActiveScene().name + ", NUMBER " + PlayerPrefs.GetInt("NUMBER"));

GameManager gm = Scenes.gameManager;
gm.GetComponent<CutSceneManager_New>().StartCutScenes(0);
Engine.Run(19f);
Step("cut-scenes", "tutorial panel " + gm.uicontroller.Tutorial_Intro_Panel.activeSelf + ", minimap " + gm.minimapCam.GetComponent<GUIManager>().enabled + ", fog " + RenderSettings.fog);
gm.LevelStarted();
Engine.Run(2f);
Step("level started", "timer " + gm.uicontroller.timer_UI.GetComponentInChildren<Text>().text);

Throw(GameObject.Find("Telecamera"));
Step("stone at the Telecamera", "smoke " + GameObject.Find("Smoke").activeSelf + ", objectives " + gm.noOfObjectivesDone);
// Swapping the template to the Egg makes ThrowingScript clone an egg on the next throw, so Throw
// looks up "Egg(Clone)" instead of "Stone(Clone)".
GameObject.Find("ThrowAnimation").GetComponent<ThrowingScript>().throwable = GameObject.Find("Egg");
Throw(GameObject.Find("ExtraEnemy"));
Step("egg at the ExtraEnemy", "counter " + gm.uicontroller.GetComponent<CustomCameraCounter>().CounterUI.GetComponentInChildren<Text>().text + ", objectives " + gm.noOfObjectivesDone);
Engine.Run(3f);
Step("level complete", "LevelCompletePanel " + gm.uicontroller.LevelCompletePanel.activeSelf + ", LevelsUnlocked " + PlayerPrefs.GetInt("LevelsUnlocked") + ", Level1Stars " + PlayerPrefs.GetInt("Level1Stars"));

SceneManager.LoadScene(Scenes.Menu);
// The reload destroyed the old menu objects and rebuilt them, so one frame lets the new behaviours
// start, and menu must be read from Scenes again.
Engine.Frame();
menu = Scenes.menu;
Step("main menu again", "level 2 open " + Open(menu, 1) + ", level 1 stars lit " + menu.allLevels[0].transform.Find("FilledStars").GetChild(2).gameObject.activeSelf);

static void Step(string step, string state)
{
    Debug.Log("== " + step + ": " + state);
}

static bool Open(MainMenuController menu, int index)
{
    return menu.allLevels[index].GetComponent<Button>().interactable;
}

// Into the throw area, press and release the throw button; the projectile flies and hits the target.
static void Throw(GameObject target)
{
    // The trigger is sent by name with the player's collider, which simulates the player walking
    // into the throw area.
    GameObject.Find("ThrowArea").SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
    ThrowButtonScript button = GameObject.Find("ThrowButton").GetComponent<ThrowButtonScript>();
    button.OnThrowButtonDown();
    button.OnThrowButtonUp();
    // One frame lets ThrowingScript.Update run and clone the throwable before the clone is looked
    // up by name.
    Engine.Frame();
    string projectile = GameObject.Find("ThrowAnimation").GetComponent<ThrowingScript>().throwable.name + "(Clone)";
    // The hit is faked the same way, with a Collision built from the target's own collider.
    GameObject.Find(projectile).SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()));
    Engine.Run(0.5f);
}
