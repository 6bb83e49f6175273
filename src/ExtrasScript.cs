/*
 * Starts each listed Animator bool parameter from the value set in the inspector. SetAnimState
 * later switches the character to a single state by clearing every Animator parameter and setting
 * the named one true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExtrasScript : MonoBehaviour
{
    public bool walkingStart = false;
	public bool runningStart=false;
	public bool explainingTalkStart=false;
	public bool questionTalkStart=false;
	public bool pointTalkStart = false;
	public bool sittingStart = false;
	public bool hitting1 = false;
	public bool hitting2 = false;
	public bool gettingHit =false;
	public bool scoldingStart = false;
	Animator animator;
    void Start()
    {
        animator = this.gameObject.GetComponent<Animator>();
		animator.SetBool("Walking", walkingStart);
		animator.SetBool("Running", runningStart);
		animator.SetBool("TalkingExplaining", explainingTalkStart);
		animator.SetBool("TalkingQuestion", questionTalkStart);
		animator.SetBool("TalkingPointing", pointTalkStart);
		animator.SetBool("Sitting", sittingStart);
		animator.SetBool("Hitting 1", hitting1);
		animator.SetBool("Hitting 2", hitting2);
		animator.SetBool("GettingHit", gettingHit);
		animator.SetBool("Scolding", scoldingStart);
    }

	public void SetAnimState(string parameterName)
	{
		bool found = false;
		// Every parameter in the controller is set false, whatever its name, so at most the
		// requested one stays on.
		foreach (AnimatorControllerParameter parameter in animator.parameters)
		{
			animator.SetBool(parameter.name, false);
			if (parameter.name == parameterName)
				found = true;
		}
		// This runs even when no parameter matched; the match only decides whether the message is
		// logged.
		animator.SetBool(parameterName, true);
		if (!found)
			Debug.Log("You entered a parameter name that doesnt exist");
	}
}
