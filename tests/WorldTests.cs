/*
 * Tests that drive the game's scripts through a simulated engine: each test builds GameObjects
 * with Make or takes them from Level(), advances frames or seconds with Engine, and delivers Unity
 * messages with SendMessage. It then checks animator bools, active flags, UI text and colours,
 * played sounds and logged lines. Counter, Logged, Played and TextOf from the GameTest base turn
 * events, log output and audio into values the asserts can compare. Several timed scripts are
 * tested by setting their countdown to 0.01 so that the next short run makes it expire.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// The Text sits on a child named name + "Text", so scripts and asserts must find it with
    /// GetComponentInChildren or TextOf.
    /// </summary>
    static GameObject WithText(string name)
    {
        GameObject go = Make(name);
        Make(name + "Text", go).AddComponent<Text>();
        return go;
    }

    /// <summary>
    /// Covers one full sleep cycle. The timer is frozen before LevelStarted, a sleeping phase with
    /// a 4 to 7 second countdown follows, and waking up restores the sight colliders.
    /// </summary>
    [Fact]
    public void SleepingTeacherSwitchesPhasesOnlyWhileTheLevelRuns()
    {
        GameManager gm = Level();
        GameObject teacher = Make("Teacher");
        Animator animator = teacher.AddComponent<Animator>();
        AudioSource snoring = teacher.AddComponent<AudioSource>();
        DetentionTeacherCustomScript script = teacher.AddComponent<DetentionTeacherCustomScript>();
        script.sleepTimerObject = WithText("SleepTimer");
        script.zzzImageUI = Make("ZzzUI", active: false);
        script.zzzImageWorld = Make("ZzzWorld", active: false);
        script.sightCollider = Make("Sight");
        script.sightColliderVisible = Make("SightVisible");
        // The first frame is enough for the teacher to put a clip named "Snoring" on its
        // AudioSource.
        Engine.Frame();
        Assert.Equal("Snoring", snoring.clip.name);
        // After 0.1 s the value is still 0.01, so the countdown does not tick until the level has
        // started.
        script.currentTimeValue = 0.01f;
        Engine.Run(0.1f);
        Assert.Equal(0.01f, script.currentTimeValue);

        // Once the level has started, the 0.01 countdown runs out within one frame. The label then
        // shows "0:00" in green, and the zzz markers and snoring switch on.
        gm.LevelStarted();
        Engine.Frame();
        Assert.Equal("0:00", TextOf(script.sleepTimerObject));
        Assert.Equal(Color.green, script.sleepTimerObject.GetComponentInChildren<Text>().color);
        Assert.True(script.zzzImageUI.activeSelf && script.zzzImageWorld.activeSelf && snoring.isPlaying);
        // The sitting-sleeping animation and the hidden sight colliders show up one frame after
        // the phase change. By then the new sleep duration has been drawn within 4 to 7 seconds.
        Engine.Frame();
        Assert.True(animator.GetBool("SittingSleeping"));
        Assert.False(script.sightCollider.activeSelf || script.sightColliderVisible.activeSelf);
        Assert.InRange(script.currentTimeValue, 4f, 7f);

        // A second forced expiry wakes the teacher. The animation stops, the sight comes back, the
        // zzz and snoring stop, and the label turns red.
        script.currentTimeValue = 0.01f;
        Engine.Run(0.04f);
        Assert.False(animator.GetBool("SittingSleeping"));
        Assert.True(script.sightCollider.activeSelf);
        Assert.False(script.zzzImageUI.activeSelf || snoring.isPlaying);
        Assert.Equal(Color.red, script.sleepTimerObject.GetComponentInChildren<Text>().color);
    }

    /// <summary>
    /// Two forced expiries in a row alternate the phases. The first shows the safe image and hides
    /// both sight objects. The second reverses that and turns the timer label red.
    /// </summary>
    [Fact]
    public void ShowerWatcherTurnsItsSightOffAndOnInPhases()
    {
        GameManager gm = Level();
        ShowerPersonCustomScript script = Make("ShowerPerson").AddComponent<ShowerPersonCustomScript>();
        script.gameObject.AddComponent<Animator>();
        script.lookTimerObject = WithText("LookTimer");
        script.isSafeImageUI = Make("Safe", active: false);
        script.sightCollider = Make("Sight");
        script.sightColliderVisible = Make("SightVisible");
        gm.LevelStarted();
        Engine.Frame();
        script.currentTimeValue = 0.01f;
        Engine.Run(0.04f);
        Assert.True(script.isSafeImageUI.activeSelf);
        Assert.False(script.sightCollider.activeSelf || script.sightColliderVisible.activeSelf);
        script.currentTimeValue = 0.01f;
        Engine.Run(0.04f);
        Assert.False(script.isSafeImageUI.activeSelf);
        Assert.True(script.sightCollider.activeSelf && script.sightColliderVisible.activeSelf);
        Assert.Equal(Color.red, script.lookTimerObject.GetComponentInChildren<Text>().color);
    }

    /// <summary>
    /// The trigger fires only for tags in activatorTags. Each UpdatePointText call steps to the
    /// next hint and types it out, and it stays on the last hint once the end is reached.
    /// </summary>
    [Fact]
    public void TriggerAreaFiresForListedTagsAndHintsTypeInTurn()
    {
        GameManager gm = Level();
        GameObject area = Make("Area");
        area.AddComponent<AudioSource>();
        CustomTriggerActionScript script = area.AddComponent<CustomTriggerActionScript>();
        script.activatorTags = new List<string> { "Player" };
        script.PointText = new[] { "Find the key", "Hi", "Go" };
        script.PointUI = Make("PointUI");
        Text hint = Make("PointText", script.PointUI).AddComponent<Text>();
        hint.gameObject.AddComponent<AutoType>();
        GameObject next = Make("Next", script.PointUI);
        var entered = Counter(script.TriggerEnter_Events);
        var exited = Counter(script.TriggerExit_Events);
        Engine.Frame();

        // The Telecamera collider from the level is not tagged "Player", so no enter event is
        // raised.
        area.SendMessage("OnTriggerEnter", GameObject.Find("Telecamera").GetComponent<Collider>());
        Assert.Equal(0, entered());
        // One enter and one exit by the player give exactly one event of each kind, and the area's
        // AudioSource starts playing.
        area.SendMessage("OnTriggerEnter", Player);
        area.SendMessage("OnTriggerExit", Player);
        Assert.Equal(1, entered());
        Assert.Equal(1, exited());
        Assert.True(area.GetComponent<AudioSource>().isPlaying);

        // The first call shows "H", the first letter of the second entry "Hi". So the call moves
        // past index 0 before typing, and the typing shows one character at a time.
        script.UpdatePointText();
        Assert.Equal("H", hint.text);
        // The second call reaches the last hint, "Go", which is fully typed after 0.2 s, and the
        // Next object is hidden.
        script.UpdatePointText();
        Engine.Run(0.2f);
        Assert.Equal("Go", hint.text);
        Assert.False(next.activeSelf);
        // A call while already on the last entry leaves "Go" in place. The uicontroller still
        // counts three "Tap" plays, one per call.
        script.UpdatePointText();
        Assert.Equal("Go", hint.text);
        Assert.Equal(3, Played(gm.uicontroller, "Tap"));
    }

    /// <summary>
    /// Without ObjectToAnimate, the door call only logs "Animator not set". Once the animator is
    /// set, each door method drives its own bool.
    /// </summary>
    [Fact]
    public void DoorsLockersAndAlarmAnimateWithSound()
    {
        GameObject door = Make("Door");
        door.AddComponent<AudioSource>();
        EnvironmentAnimator environment = door.AddComponent<EnvironmentAnimator>();
        Assert.Contains("Animator not set", Logged(environment.OpenMainDoor));
        environment.ObjectToAnimate = door.AddComponent<Animator>();
        environment.OpenMainDoor();
        environment.OpenPrincipalOfficeDoor();
        Assert.True(environment.ObjectToAnimate.GetBool("OpenMainDoor") && environment.ObjectToAnimate.GetBool("OpenPOfficeDoor"));
        environment.CloseMainDoor();
        Assert.False(environment.ObjectToAnimate.GetBool("OpenMainDoor"));
        // After both cafe doors are opened, only OpenCafeDoor2 reads true.
        environment.OpenCafeDoor1();
        environment.OpenCafeDoor2();
        Assert.False(environment.ObjectToAnimate.GetBool("OpenCafeDoor1"));
        Assert.True(environment.ObjectToAnimate.GetBool("OpenCafeDoor2"));
        environment.OpenShowerDoor();
        Assert.True(environment.ObjectToAnimate.GetBool("ShowerDoor"));
        // Five "DoorOpen" plays are counted for the six calls made after the animator was set,
        // which include CloseMainDoor.
        Assert.Equal(5, Played(door.transform, "DoorOpen"));

        environment.fireAlarm = Make("FireAlarm", active: false);
        environment.fireAlarm.AddComponent<Animator>();
        // RingAlarm activates the hidden alarm object, sets its RingAlarm bool and plays "Alarm"
        // once from the door's audio.
        environment.RingAlarm();
        Assert.True(environment.fireAlarm.activeSelf);
        Assert.True(environment.fireAlarm.GetComponent<Animator>().GetBool("RingAlarm"));
        Assert.Equal(1, Played(door.transform, "Alarm"));
    }

    /// <summary>
    /// The goal counts only colliders tagged MoneyCrate. Leaving and re-entering brings the count
    /// back to the goal, which fires the fulfilled events again.
    /// </summary>
    [Fact]
    public void CratesAtTheGoalFireTheirEventsAgainAfterLeavingAndComingBack()
    {
        GameManager gm = Level();
        DropLocationScript drop = Make("Drop").AddComponent<DropLocationScript>();
        drop.goalNumberCrates = 2;
        drop.gameManagerObjectiveNumberToInvokeCertainEvents = 1;
        var fulfilled = Counter(drop.ConditionFullfilledEvents);
        var objectives = Counter(drop.GameManagerObjectivesFulfilledEvents);
        Collider first = Make("Crate1", tag: "MoneyCrate").AddComponent<Collider>();
        Collider second = Make("Crate2", tag: "MoneyCrate").AddComponent<Collider>();
        // With crate 1 inside and the player ignored, the count is 1 of 2. Crate 2 reaches 2 of 2,
        // fires the fulfilled event once and is parented under the drop object.
        drop.gameObject.SendMessage("OnTriggerEnter", first);
        drop.gameObject.SendMessage("OnTriggerEnter", Player);
        Assert.Equal(0, fulfilled());
        drop.gameObject.SendMessage("OnTriggerEnter", second);
        Assert.Equal(1, fulfilled());
        // The objective events stay silent here because noOfObjectivesDone has not been set to 1,
        // the value in gameManagerObjectiveNumberToInvokeCertainEvents.
        Assert.Equal(0, objectives());
        Assert.Equal(drop.transform, second.transform.parent);

        // With noOfObjectivesDone set to 1, the exit lowers the count to 1 and the re-entry raises
        // it back to 2. That fires the fulfilled event a second time and the objective event once.
        gm.noOfObjectivesDone = 1;
        drop.gameObject.SendMessage("OnTriggerExit", second);
        drop.gameObject.SendMessage("OnTriggerEnter", second);
        Assert.Equal(2, fulfilled());
        Assert.Equal(1, objectives());
    }

    [Fact]
    public void ExtrasStartInTheirStateAndSwitchToOneState()
    {
        GameObject extra = Make("Extra");
        Animator animator = extra.AddComponent<Animator>();
        // SetAnimState can only act on parameters listed here: "Walking" and "Sitting".
        animator.parameters = new[] { new AnimatorControllerParameter { name = "Walking" }, new AnimatorControllerParameter { name = "Sitting" } };
        ExtrasScript script = extra.AddComponent<ExtrasScript>();
        script.walkingStart = true;
        Engine.Frame();
        Assert.True(animator.GetBool("Walking"));
        script.SetAnimState("Sitting");
        Assert.True(animator.GetBool("Sitting"));
        Assert.False(animator.GetBool("Walking"));
        // For an unknown name, a "doesnt exist" line is logged, and Sitting is still cleared.
        Assert.Contains("doesnt exist", Logged(() => script.SetAnimState("Dancing")));
        Assert.False(animator.GetBool("Sitting"));
    }

    /// <summary>
    /// Covers the waypoint loop. A student ignores waypoints other than its current target, turns
    /// back to W0 after W1, and stops walking while the player is inside its trigger.
    /// </summary>
    [Fact]
    public void StudentsWalkTheirWaypointLoopAndArePushedAlong()
    {
        GameObject student = Make("Student", tag: "ExtraStudent");
        NavMeshAgent agent = student.AddComponent<NavMeshAgent>();
        Animator animator = student.AddComponent<Animator>();
        student.AddComponent<Rigidbody>();
        Collider[] waypoints = { Make("W0", tag: "Waypoint").AddComponent<Collider>(), Make("W1", tag: "Waypoint").AddComponent<Collider>() };
        waypoints[1].transform.position = new Vector3(0, 0, 8);
        student.AddComponent<ExtraStudentsWalking>().waypoints = new[] { waypoints[0].transform, waypoints[1].transform };
        Collider player = Make("Player", tag: "Player").AddComponent<Collider>();
        Engine.Frame();
        // The student is heading for W0, so touching W1 leaves the destination at W0's zero
        // position.
        student.SendMessage("OnTriggerEnter", waypoints[1]);
        Engine.Frame();
        Assert.Equal(Vector3.zero, agent.destination);
        student.SendMessage("OnTriggerEnter", waypoints[0]);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 8), agent.destination);
        student.SendMessage("OnTriggerEnter", waypoints[1]);
        Engine.Frame();
        Assert.Equal(Vector3.zero, agent.destination);
        student.SendMessage("OnTriggerEnter", player);
        Assert.False(animator.GetBool("Walking"));
        student.SendMessage("OnTriggerExit", player);
        Assert.True(animator.GetBool("Walking"));

        // For the walk area the trace is: NextWaypoint at (0,0,8) minus the student at (-8,0,8)
        // gives (8,0,0). This yields a unit velocity and a facing of (1,0,0).
        GameObject walkArea = Make("WalkArea");
        walkArea.AddComponent<ExtraStudentsWalk>().NextWaypoint = waypoints[1].transform;
        student.transform.position = new Vector3(-8, 0, 8);
        walkArea.SendMessage("OnTriggerStay", student.AddComponent<Collider>());
        Assert.Equal(new Vector3(1, 0, 0), student.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new Vector3(1, 0, 0), student.transform.forward);
    }

    /// <summary>
    /// The enemy's index moves only when the point it is currently heading for is touched. From the
    /// second point it wraps back to 0.
    /// </summary>
    [Fact]
    public void PatrolAdvancesOnlyAtItsCurrentPoint()
    {
        Level();
        HDK_Enemy enemy = GameObject.Find("Enemy").GetComponent<HDK_Enemy>();
        Collider enemyCollider = enemy.GetComponent<Collider>();
        // Point2 is not the current target, so destPoint stays 0.
        GameObject.Find("Point2").SendMessage("OnTriggerEnter", enemyCollider);
        Assert.Equal(0, enemy.destPoint);
        // Reaching Point1 advances destPoint to 1 and sends the agent to (10,0,0).
        GameObject.Find("Point1").SendMessage("OnTriggerEnter", enemyCollider);
        Assert.Equal(1, enemy.destPoint);
        Assert.Equal(new Vector3(10, 0, 0), enemy.GetComponent<NavMeshAgent>().destination);
        GameObject.Find("Point2").SendMessage("OnTriggerEnter", enemyCollider);
        Assert.Equal(0, enemy.destPoint);
    }

    /// <summary>
    /// GetHit is still off at 1.4 s after enabling and on by 1.6 s, which brackets a 1.5 s delay.
    /// </summary>
    [Fact]
    public void GetHitPlaysOneAndAHalfSecondsAfterEnable()
    {
        GameObject actor = Make("Actor", active: false);
        Animator animator = actor.AddComponent<Animator>();
        actor.AddComponent<GetHitAnimation>().getHitLevel = true;
        actor.SetActive(true);
        Engine.Run(1.4f);
        Assert.False(animator.GetBool("GetHit"));
        Engine.Run(0.2f);
        Assert.True(animator.GetBool("GetHit"));
    }

    [Fact]
    public void SmallUIHelpersHideTweenTitleAndCount()
    {
        Button button = Make("Button").AddComponent<Button>();
        HideForSecondsScript hide = button.gameObject.AddComponent<HideForSecondsScript>();
        // The button is not interactable straight after the call and is interactable again by 3.1
        // s.
        hide.HideObjectCaller();
        Assert.False(button.interactable);
        Engine.Run(3.1f);
        Assert.True(button.interactable);

        GameObject item = Make("Item", active: false);
        item.AddComponent<EasyTween>();
        // PlayAnim activates the inactive item that carries the EasyTween.
        item.AddComponent<PlayUIAnim>().PlayAnim();
        Assert.True(item.activeSelf);

        ChangeLevelDescription description = Make("Zone").AddComponent<ChangeLevelDescription>();
        description.titleText = Make("Title").AddComponent<Text>();
        description.title = "Gym";
        // Any 2D collider entering the zone shows the title, and any exit clears the text to
        // empty.
        description.gameObject.SendMessage("OnTriggerEnter2D", Make("Pointer").AddComponent<Collider2D>());
        Assert.Equal("Gym", description.titleText.text);
        description.gameObject.SendMessage("OnTriggerExit2D", Make("Pointer").AddComponent<Collider2D>());
        Assert.Equal("", description.titleText.text);

        CustomCameraCounter counter = Make("Counter").AddComponent<CustomCameraCounter>();
        counter.CounterUI = WithText("CounterUI");
        // Two updates display "2 / 6", so each call adds one against a total of six.
        counter.UpdateCounter();
        counter.UpdateCounter();
        Assert.Equal("2 / 6", TextOf(counter.CounterUI));
    }

    [Fact]
    public void RaycastGizmoLogsTheAngleToThePlayer()
    {
        // With the player at (0,0,5) and the eye at (5,0,0) under Enemy, one frame logs a rotation
        // line that reads 90.
        Level();
        GameObject.Find("Player").transform.position = new Vector3(0, 0, 5);
        GameObject eye = Make("Eye", GameObject.Find("Enemy"));
        eye.transform.position = new Vector3(5, 0, 0);
        eye.AddComponent<RaycastEnemy>();
        Assert.Contains("rotation \t\t1 = 90", Logged(() => Engine.Frame()));
    }
}
