/*
 * Drives the first level through GameManager and its UI controller. Time moves with Engine.Run,
 * and physics contacts are replaced by SendMessage calls, some of them through Hit. The tests
 * check the timer, the win and fail paths, stars and unlocks, watchers, thrown projectiles, item
 * and prompt feedback, the cut-scene timeline and the touch buttons. Some tests add their own
 * objects with Make and run one frame before acting.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TimerCountsDownOnlyWhileStartedAndFailsAtZero()
    {
        GameManager gm = Level();
        // Before LevelStarted the clock holds, so after a second the display still shows the full
        // five minutes.
        Engine.Run(1f);
        Assert.Equal("5:00", TextOf(gm.uicontroller.timer_UI));
        gm.LevelStarted();
        // 1.5 s after the start leaves 298.5 s, which is expected to show as 4:58, in whole
        // seconds.
        Engine.Run(1.5f);
        Assert.Equal("4:58", TextOf(gm.uicontroller.timer_UI));
        gm.StopTimeUI();
        Engine.Run(1f);
        Assert.Equal("4:58", TextOf(gm.uicontroller.timer_UI));
        gm.StartTimeUI();
        // 0.01 s left and a 0.1 s step push the clock past zero. The display is expected to read
        // 0:00 and the game to end at once.
        gm.currentTimeValue = 0.01f;
        Engine.Run(0.1f);
        Assert.Equal("0:00", TextOf(gm.uicontroller.timer_UI));
        Assert.True(gm.gameEnded);
        // The fail panel is checked two seconds later, so its text is expected only after a delay.
        Engine.Run(2f);
        Assert.Equal("Time's up!", TextOf(gm.uicontroller.LevelFailedPanel));
        Assert.False(gm.uicontroller.timer_UI.activeSelf);
    }

    [Fact]
    public void OnlyTheFirstFailureCounts()
    {
        GameManager gm = Level();
        // TimeOver comes first, so the catches and the objective failure after it must keep the
        // Time's up! text and play no Gong.
        gm.TimeOver();
        gm.GotCaught();
        gm.GotCaughtSpecial();
        gm.ObjectiveFailed();
        Engine.Run(6f);
        Assert.Equal("Time's up!", TextOf(gm.uicontroller.LevelFailedPanel));
        Assert.Equal(0, Played(gm, "Gong"));
    }

    [Fact]
    public void ObjectivesFireTheirEventsAndCompleteTheLevelOnTheExactCount()
    {
        GameManager gm = Level();
        gm.LevelStarted();
        // With the threshold at one, the first objective fires the certain-number event, and the
        // level still needs a second objective.
        gm.noOfObjectivesForCertainEvents = 1;
        var certain = Counter(gm.GetComponent<CustomEventsScript>().CertainNumberOfObjectivesCompletedEvents);
        gm.AnotherObjectiveDone();
        Assert.Equal(1, certain());
        Engine.Run(3f);
        Assert.True(gm.uicontroller.timer_UI.activeSelf);
        Assert.False(gm.uicontroller.LevelCompletePanel.activeSelf);

        gm.AnotherObjectiveDone();
        Assert.False(gm.uicontroller.timer_UI.activeSelf);
        Assert.False(gm.minimapCam.activeSelf);
        Assert.False(gm.player.GetComponent<FirstPersonController>().tc.controllerEnabled);
        // 2.1 s after the last objective the complete panel shows. A nearly full clock gives three
        // stars and unlocks level 2.
        Engine.Run(2.1f);
        Assert.True(gm.uicontroller.LevelCompletePanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(2, Played(gm, "success"));
        // The certain-number event stays at one firing after the second objective.
        Assert.Equal(1, certain());
        // Running the clock out after completion must not bring up the fail panel.
        gm.currentTimeValue = 0f;
        Engine.Run(2.1f);
        Assert.False(gm.uicontroller.LevelFailedPanel.activeSelf);
    }

    [Fact]
    public void ProgressKeepsTheBestStarsAndStopsAtTheLastLevel()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 5);
        GameManager gm = Level();
        // With 100 s left two stars are expected. The stored unlock of 5 is not lowered by
        // finishing level 1.
        gm.currentTimeValue = 100f;
        gm.uicontroller.LevelComplete();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level1Stars"));
        // A later finish with 10 s left must not lower the stored two stars.
        gm.currentTimeValue = 10f;
        gm.uicontroller.LevelComplete();
        Assert.Equal(2, PlayerPrefs.GetInt("Level1Stars"));

        // Level10 reuses the first level's builder under a new name, so its stars go under
        // Level10Stars.
        Engine.RegisterScene("Level10", Scenes.BuildLevel1);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level10");
        // An untimed level earns three stars even with 1 s left, and finishing level ten unlocks
        // nothing past ten.
        Scenes.gameManager.isTimedLevel = false;
        Scenes.gameManager.currentTimeValue = 1f;
        Scenes.gameManager.uicontroller.LevelComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level10Stars"));
    }

    [Fact]
    public void LevelCompletesWhenAllEnemiesAreDefeated()
    {
        GameManager gm = Level();
        gm.allKilledComplete = true;
        // With two enemies, one kill and 1.1 s leave the level open, and the second kill completes
        // it.
        gm.levelEnemies = 2;
        gm.EnemyKilled();
        Engine.Run(1.1f);
        Assert.False(gm.uicontroller.LevelCompletePanel.activeSelf);
        gm.EnemyKilled();
        Engine.Run(1.1f);
        Assert.True(gm.uicontroller.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void WatcherCatchesAnUnhiddenPlayer()
    {
        GameManager gm = Level();
        GameObject enemy = GameObject.Find("Enemy");
        // The player's collider goes to the sight trigger as a physics contact would.
        GameObject.Find("SightCollider").SendMessage("OnTriggerEnter", Player);
        Assert.True(enemy.transform.Find("EnemyCam").GetComponent<Camera>().enabled);
        // No main camera is expected while the enemy camera shows the catch.
        Assert.Null(Camera.main);
        Assert.False(gm.player.transform.Find("BodyModel").gameObject.activeSelf);
        Assert.True(gm.player.transform.Find("PlayerCaughtModel").gameObject.activeSelf);
        Assert.False(gm.player.GetComponent<FirstPersonController>().enabled);
        Assert.Null(GameObject.Find("ThrowAnimation"));
        Assert.True(enemy.GetComponent<Animator>().GetBool("Attack"));
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        // The fail text appears only after about five seconds of the catch view.
        Engine.Run(5.1f);
        Assert.Equal("You got caught!", TextOf(gm.uicontroller.LevelFailedPanel));
    }

    [Fact]
    public void HidingPlayerPassesTheWatcher()
    {
        GameManager gm = Level();
        // A hiding player passes the same sight trigger without ending the game, and the main
        // camera stays on.
        gm.player.GetComponent<HDK_Hiding>().Hiding = true;
        GameObject.Find("SightCollider").SendMessage("OnTriggerEnter", Player);
        Assert.False(gm.gameEnded);
        Assert.True(Camera.main);
    }

    [Fact]
    public void DetentionWatcherCatchesOnceAndClearsItsAnimator()
    {
        GameManager gm = Level();
        // The detention teacher is built here with the Enemy tag, a sleeping animator, a disabled
        // camera and a sight child. One frame runs before the trigger.
        GameObject teacher = Make("Teacher", tag: "Enemy");
        teacher.AddComponent<NavMeshAgent>();
        teacher.AddComponent<HDK_Enemy>();
        Animator animator = teacher.AddComponent<Animator>();
        animator.parameters = new[] { new AnimatorControllerParameter { name = "SittingSleeping" } };
        animator.SetBool("SittingSleeping", true);
        GameObject cam = Make("TeacherCam", teacher);
        cam.AddComponent<Camera>().enabled = false;
        cam.AddComponent<AudioListener>();
        PlayerDetectedDetention sight = Make("Sight", teacher).AddComponent<PlayerDetectedDetention>();
        var detected = Counter(sight.detectedEvents);
        Engine.Frame();

        // Two stays in a row give one detection and one Gong, so only the first stay acts.
        sight.gameObject.SendMessage("OnTriggerStay", Player);
        sight.gameObject.SendMessage("OnTriggerStay", Player);
        Assert.Equal(1, detected());
        Assert.Equal(1, Played(gm, "Gong"));
        Assert.False(animator.GetBool("SittingSleeping"));
        Assert.True(cam.GetComponent<Camera>().enabled);
        Engine.Run(5.1f);
        Assert.Equal("You got caught in detention!", TextOf(gm.uicontroller.LevelFailedPanel));
    }

    [Fact]
    public void ObjectiveFailedFailsOnceAndStopsTheTimer()
    {
        GameManager gm = Level();
        gm.LevelStarted();
        // A failed objective stops the clock, so the time left must match before and after 2.1 s.
        gm.ObjectiveFailed();
        Assert.False(gm.gameStarted);
        float timeLeft = gm.currentTimeValue;
        Engine.Run(2.1f);
        Assert.Equal(timeLeft, gm.currentTimeValue);
        Assert.Equal("Objective failed!", TextOf(gm.uicontroller.LevelFailedPanel));
    }

    [Fact]
    public void EquippedItemsFireTheirEvents()
    {
        GameManager gm = Level();
        CustomEventsScript events = gm.GetComponent<CustomEventsScript>();
        // Listeners turn the key and lock-pick events into flags on a HasObject added to the
        // player.
        HasObject has = gm.player.AddComponent<HasObject>();
        events.KeyPickedEvents.AddListener(() => has.setHasKey(true));
        events.LockPickedEvents.AddListener(() => has.setHasLockPick(true));
        var other = Counter(events.OtherObjectPickedEvents);
        gm.OnItemEquipped("Stone");
        Assert.False(has.hasKey || has.hasLockPick || other() > 0);
        gm.OnItemEquipped("Key");
        gm.OnItemEquipped("LockPick");
        gm.OnItemEquipped("Cube");
        // Stone fires no event. Cube and OtherInteractable both count as other objects, giving 2,
        // and each of the five equips plays Equip once.
        gm.OnItemEquipped("OtherInteractable");
        Assert.True(has.hasKey && has.hasLockPick);
        Assert.Equal(2, other());
        Assert.Equal(5, Played(gm, "Equip"));
    }

    [Fact]
    public void InteractPromptShowsAndTapsOncePerLanding()
    {
        GameManager gm = Level();
        gm.RayOnInteractableObject();
        // A second call while the ray stays on the object plays no new Tap. Leaving and landing
        // again plays the second Tap.
        gm.RayOnInteractableObject();
        Assert.True(gm.uicontroller.interactPrompt.activeSelf);
        Assert.Equal(1, Played(gm, "Tap"));
        gm.RayNotOnInteractableObject();
        Assert.False(gm.uicontroller.interactPrompt.activeSelf);
        gm.RayOnInteractableObject();
        Assert.Equal(2, Played(gm, "Tap"));
    }

    [Fact]
    public void CutScenesPlayInTurnThenTheTutorialOpens()
    {
        GameManager gm = Level();
        CutSceneManager_New cutScenes = gm.GetComponent<CutSceneManager_New>();
        // Expected timeline: camera text by 1.1 s, then gone with the fade panel showing by 5.1 s.
        // Black text 0 by 7.1 s, and the second intro cut scene replacing the first by 9.1 s. Its
        // black text by 16.1 s, then the tutorial, the minimap GUI, fog off and the props gone by
        // 18.1 s.
        cutScenes.StartCutScenes(0);
        Engine.Run(1.1f);
        Assert.True(cutScenes.cutscenes_Texts_Cam[0].activeSelf);
        Engine.Run(4f);
        Assert.False(cutScenes.cutscenes_Texts_Cam[0].activeSelf);
        Assert.True(gm.uicontroller.FadePanel.activeSelf);
        Engine.Run(2f);
        Assert.True(cutScenes.cutscenes_Texts_Black[0].activeSelf);
        Engine.Run(2f);
        Assert.False(cutScenes.Intro_CutScenes[0].activeSelf);
        Assert.True(cutScenes.Intro_CutScenes[1].activeSelf);
        Assert.False(gm.uicontroller.Tutorial_Intro_Panel.activeSelf);
        Engine.Run(7f);
        Assert.True(cutScenes.cutscenes_Texts_Black[1].activeSelf);
        Engine.Run(2f);
        Assert.True(gm.uicontroller.Tutorial_Intro_Panel.activeSelf);
        Assert.True(gm.minimapCam.GetComponent<GUIManager>().enabled);
        Assert.False(RenderSettings.fog);
        Assert.Null(GameObject.Find("CutScenes_Samaan"));
    }

    static void Hit(string projectile, string target)
    {
        // Both objects are looked up by name with GameObject.Find, so each must be active. The
        // projectile gets a collision carrying the target's collider.
        GameObject.Find(projectile).SendMessage("OnCollisionEnter", new Collision(GameObject.Find(target).GetComponent<Collider>()));
    }

    [Fact]
    public void StoneKnocksOutAnEnemyAndIsDestroyedTwoSecondsLater()
    {
        GameManager gm = Level();
        GameObject enemy = GameObject.Find("Enemy");
        var other = Counter(gm.GetComponent<CustomEventsScript>().OtherEvents);
        Hit("Stone", "Enemy");
        // A stone hit knocks the enemy out: agent, collider and AI are off, StoneHit is set, the
        // sight collider is gone and OtherEvents fires once.
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled || enemy.GetComponent<Collider>().enabled);
        Assert.False(enemy.GetComponent<HDK_Enemy>().enabled);
        Assert.True(enemy.GetComponent<Animator>().GetBool("StoneHit"));
        Assert.Null(GameObject.Find("SightCollider"));
        Assert.Equal(1, other());
        // The stone still exists at 1.9 s and is gone by 2.1 s.
        Engine.Run(1.9f);
        Assert.True(GameObject.Find("Stone"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Stone"));
    }

    [Fact]
    public void StoneAtTeacherCatchesAndAtCamerasAndExtrasCountsObjectives()
    {
        GameManager gm = Level();
        gm.noOfObjectivesInLevel = 9;
        var camDestroyed = Counter(gm.GetComponent<CustomEventsScript>().CamDestroyedEvents);
        // The camera hit leaves Smoke and fires CamDestroyedEvents once. With nine objectives in
        // the level, the camera and the extra enemy each count one, giving 2.
        Hit("Stone", "Telecamera");
        Assert.True(GameObject.Find("Smoke"));
        Assert.Equal(1, camDestroyed());
        Hit("Stone", "ExtraEnemy");
        Assert.True(GameObject.Find("ExtraEnemy").GetComponent<Animator>().GetBool("isHit"));
        Assert.Equal(2, gm.noOfObjectivesDone);
        // A hit on the player counts nothing and plays no StoneHit, so the stone's own source
        // holds two plays.
        Hit("Stone", "Player");
        Assert.Equal(2, gm.noOfObjectivesDone);
        Assert.Equal(2, Played(GameObject.Find("Stone").transform, "StoneHit"));

        // Renamed with a T_ prefix, the same enemy is handled as the teacher, and a hit ends the
        // game as a catch.
        GameObject.Find("Enemy").name = "T_Enemy";
        Hit("Stone", "T_Enemy");
        Assert.True(gm.gameEnded);
        Assert.False(gm.player.transform.Find("BodyModel").gameObject.activeSelf);
        Engine.Run(5.1f);
        Assert.Equal("You got caught!", TextOf(gm.uicontroller.LevelFailedPanel));
    }

    [Fact]
    public void EggHitsAnExtraEnemyOnceAndBreaks()
    {
        GameManager gm = Level();
        gm.noOfObjectivesInLevel = 9;
        GameObject extra = GameObject.Find("ExtraEnemy");
        Engine.Frame();
        Hit("Egg", "ExtraEnemy");
        Assert.True(extra.GetComponent<Animator>().GetBool("EggHit"));
        Assert.False(extra.GetComponent<Animator>().GetBool("Walking"));
        // The hit clears the extra's tag, stops its walking and agent, and moves the counter to 1
        // / 1. A second egg adds no objective.
        Assert.Equal("Untagged", extra.tag);
        Assert.False(extra.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal("1 / 1", TextOf(GameObject.Find("CamCounter")));
        Hit("Egg", "ExtraEnemy");
        Assert.Equal(1, gm.noOfObjectivesDone);
        // The egg is gone a quarter second after the hits.
        Engine.Run(0.25f);
        Assert.Null(GameObject.Find("Egg"));
    }

    [Fact]
    public void ThrowButtonAimsInsideTheAreaAndThrowsAProjectile()
    {
        Level();
        GameObject button = GameObject.Find("ThrowButton");
        ThrowButtonScript throwButton = button.GetComponent<ThrowButtonScript>();
        // Outside the throw area the button does not start aiming.
        throwButton.OnThrowButtonDown();
        Assert.False(ThrowButtonScript.isAiming);

        GameObject.Find("ThrowArea").SendMessage("OnTriggerEnter", Player);
        throwButton.OnThrowButtonDown();
        // Inside the area, aiming swaps the normal axis for the mouse axis and shows the casting
        // image.
        Assert.True(ThrowButtonScript.isAiming);
        Assert.True(GameObject.Find("CastingImage"));
        Assert.False(throwButton.normalAxis.activeSelf || !throwButton.MouseAxis.activeSelf);
        Assert.False(throwButton.normalAxis.GetComponent<TouchController>().controllerEnabled);
        Assert.True(throwButton.MouseAxis.GetComponent<TouchController>().controllerEnabled);

        throwButton.OnThrowButtonUp();
        // Release plus one frame spawns a stone clone moving at Vector3.forward * 15, that is (0,
        // 0, 15). The controls are swapped back.
        Engine.Frame();
        GameObject stone = GameObject.Find("Stone(Clone)");
        Assert.Equal(Vector3.forward * 15f, stone.GetComponent<Rigidbody>().velocity);
        Assert.NotNull(stone.GetComponent<ThrowableObjectScript>());
        Assert.True(throwButton.normalAxis.activeSelf && !throwButton.MouseAxis.activeSelf);
        Assert.True(throwButton.normalAxis.GetComponent<TouchController>().controllerEnabled);
        Assert.False(ThrowButtonScript.isAiming);

        // Leaving the area makes the throw button non-interactable.
        GameObject.Find("ThrowArea").SendMessage("OnTriggerExit", Player);
        Assert.False(button.GetComponent<Button>().interactable);
    }

    [Fact]
    public void RunButtonRunsWhileHeld()
    {
        GameManager gm = Level();
        RunningButtonScript run = Make("RunButton").AddComponent<RunningButtonScript>();
        Engine.Frame();
        // Held, the player's speed is expected at 10, and it goes back to 5 on release.
        run.OnRunButtonDown();
        Assert.Equal(10f, gm.player.GetComponent<FirstPersonController>().speed);
        run.OnRunButtonUp();
        Assert.Equal(5f, gm.player.GetComponent<FirstPersonController>().speed);
    }
}
