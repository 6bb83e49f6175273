// Replacement for the standard first-person controller, with the game's touch pad (tc) and run button.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public TouchController tc;
        public float m_WalkSpeed = 5f;
        public float m_RunSpeed = 10f;
        public float speed = 5f;

        public void SetRunButton(bool isRunning)
        {
            speed = isRunning ? m_RunSpeed : m_WalkSpeed;
        }
    }
}
