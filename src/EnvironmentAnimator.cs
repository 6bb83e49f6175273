/*
 * Drives the door, locker and fire-alarm animations of a scene from public methods meant to be
 * called by other objects or events. Each open/close pair flips one bool parameter on the single
 * Animator in ObjectToAnimate, and the animator controller turns that state into motion. Open
 * methods also play a door sound through the AudioSource on this same GameObject. When
 * ObjectToAnimate is unassigned, every door method only logs a message, with no animation and no
 * sound. The alarm path is separate: RingAlarm shows fireAlarm, triggers its own Animator and
 * starts a coroutine that plays the alarm clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentAnimator : MonoBehaviour {
    /// <summary>
    /// One Animator shared by every door and locker; the calls below match parameter names such as
    /// OpenPOfficeDoor, OpenCafeDoor1 and ShowerDoor exactly against its controller.
    /// </summary>
    public Animator ObjectToAnimate;
    /// <summary>
    /// RingAlarm activates this object itself, so it can stay inactive in the scene until the alarm
    /// rings.
    /// </summary>
    public GameObject fireAlarm;
    // Open player locker.
    public void OpenPlayerLocker() {
        if (ObjectToAnimate != null) {
            // The clip is loaded by path from a Resources folder on every call, and PlayOneShot
            // needs an AudioSource on this GameObject; rapid repeated opens layer their sounds
            // rather than cutting each other off.
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            // The bool stays true until ClosePlayerLocker clears it; calling open again while
            // already open leaves the state unchanged but replays the sound.
            ObjectToAnimate.SetBool("OpenPlayerLocker", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close player locker.
    public void ClosePlayerLocker() {
        if (ObjectToAnimate != null) {
            // Closing only clears the bool and plays no sound, the same for every close method
            // here.
            ObjectToAnimate.SetBool("OpenPlayerLocker", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open nerd locker.
    public void OpenNerdLocker() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenNerdLocker", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close nerd locker.
    public void CloseNerdLocker() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenNerdLocker", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open gym locker.
    public void OpenGymLocker() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenGymLocker", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close gym locker.
    public void CloseGymLocker() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenGymLocker", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open main door.
    public void OpenMainDoor() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenMainDoor", true);
        } else {
            Debug.Log("Animator not set");
        }
    }
    // Close main door.
    public void CloseMainDoor() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenMainDoor", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open class door.
    public void OpenClassDoor() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenClassDoor", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close class door.
    public void CloseClassDoor() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenClassDoor", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open office door.
    public void OpenOfficeDoor() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenOfficeDoor", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close office door.
    public void CloseOfficeDoor() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenOfficeDoor", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open principal office door.
    public void OpenPrincipalOfficeDoor() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            // This pair uses the shortened parameter name OpenPOfficeDoor rather than the method's
            // name.
            ObjectToAnimate.SetBool("OpenPOfficeDoor", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close principal office door.
    public void ClosePrincipalOfficeDoor() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenPOfficeDoor", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open cafeteria door.
    public void OpenCafeDoor1() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenCafeDoor1", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close cafeteria door.
    public void CloseCafeDoor1() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenCafeDoor1", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open kitchen door.
    public void OpenCafeDoor2() {
        if (ObjectToAnimate != null) {
            // Clearing the cafeteria door's bool first means opening the kitchen door also closes
            // the cafeteria door, so this call never leaves both open. CloseCafeDoor2 does not
            // reopen it; that takes another OpenCafeDoor1 call.
            ObjectToAnimate.SetBool("OpenCafeDoor1", false);
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            ObjectToAnimate.SetBool("OpenCafeDoor2", true);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Close kitchen door.
    public void CloseCafeDoor2() {
        if (ObjectToAnimate != null) {
            ObjectToAnimate.SetBool("OpenCafeDoor2", false);
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Open shower door.
    public void OpenShowerDoor() {
        if (ObjectToAnimate != null) {
            AudioClip doorOpenSound = Resources.Load<AudioClip>("Audio/DoorOpen");
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(doorOpenSound);
            // A trigger is consumed by the transition that uses it rather than held like the
            // bools, which is why there is no close method; any return to closed is left to the
            // controller.
            ObjectToAnimate.SetTrigger("ShowerDoor");
        } else {
            Debug.Log("Animator not set");
        }
    }

    // Ring the fire alarm.
    public void RingAlarm() {
        // The object is activated before its Animator is triggered, because an Animator on an
        // inactive object does not evaluate and would not act on the trigger.
        fireAlarm.SetActive(true);
        fireAlarm.GetComponent<Animator>().SetTrigger("RingAlarm");
        // Passing true selects the branch of AlarmSound that waits one frame.
        AlarmSoundCaller(true);
    }
    /// <summary>
    /// Starts AlarmSound as a coroutine on this MonoBehaviour, so it stops if this component is
    /// disabled or destroyed.
    /// </summary>
    public void AlarmSoundCaller(bool isLong) {
        StartCoroutine(AlarmSound(isLong));
    }
    /// <summary>
    /// Both branches load and start the same Alarm clip at once. longLength only sets how long the
    /// coroutine lingers afterward: one frame when true, two seconds when false. No code follows
    /// either wait.
    /// </summary>
    public IEnumerator AlarmSound(bool longLength) {
        if (longLength) {
            AudioClip alarm = Resources.Load<AudioClip>("Audio/Alarm");

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(alarm);
            yield return new WaitForEndOfFrame();

        } else {
            AudioClip alarm = Resources.Load<AudioClip>("Audio/Alarm");

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(alarm);
            yield return new WaitForSeconds(2.0f);
        }
    }
}
