/*
 * Holds three flags for whether the owner carries a key, a lock pick or another object.
 */
using UnityEngine;

public class HasObject : MonoBehaviour
{
    public bool hasKey = false;
    public bool hasLockPick = false;
    public bool hasOtherObject = false;

    public void setHasKey(bool val)
    {
        hasKey = val;
    }

    public void setHasLockPick(bool val)
    {
        hasLockPick = val;
    }

    public void setHasOtherObject(bool val)
    {
        hasOtherObject = val;
    }
}
