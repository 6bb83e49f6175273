/*
 * Stores a delay that callers pass to Invoke before PlayAnim toggles the item's tween.
 */
using UnityEngine;

public class PlayUIAnim : MonoBehaviour {

	public float delay;

	void Start () {}

	public void PlayAnim(){
		GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
}
