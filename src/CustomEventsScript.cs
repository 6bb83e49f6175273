/*
 * Groups several inspector-wired UnityEvent lists so other objects or UI can fire them by name
 * through public methods. Each method logs a message and then invokes its one list. Nothing here
 * calls these methods itself, so the listeners added in the inspector decide what each event does.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class CustomEventsScript : MonoBehaviour {

    /// <summary>
    /// Non-generic UnityEvent subclass marked Serializable so Unity can show and save its listeners
    /// in the inspector.
    /// </summary>
    [Serializable]
    public class TriggerEvents : UnityEvent { };

    [SerializeField]
    public TriggerEvents KeyPickedEvents;
    [SerializeField]
    public TriggerEvents LockPickedEvents;
    [SerializeField]
    public TriggerEvents OtherObjectPickedEvents;
    [SerializeField]
    public TriggerEvents OtherEvents;
    [SerializeField]
    public TriggerEvents CamDestroyedEvents;
    [SerializeField]
    public TriggerEvents CertainNumberOfObjectivesCompletedEvents;




    public void InvokeKeyPickedEvents()
    {
        Debug.Log("Key picked");
        KeyPickedEvents.Invoke();
    }

    public void InvokeLockPickedEvents()
    {
        Debug.Log("Lock pick picked");
        LockPickedEvents.Invoke();
    }

    public void InvokeOtherObjectPickedEvents()
    {
        Debug.Log("Cube equipped");
        OtherObjectPickedEvents.Invoke();
    }

    public void InvokeOtherEvents()
    {
        Debug.Log("Other events invoked");
        OtherEvents.Invoke();
    }

    public void InvokeCameraDestroyedEvents()
    {
        Debug.Log("Sec cam destroyed invoked");
        CamDestroyedEvents.Invoke();
    }

    public void InvokeCertainNumberOfObjectivesCompletedEvents()
    {
        Debug.Log("Sec cam destroyed invoked");
        CertainNumberOfObjectivesCompletedEvents.Invoke();
    }

}
