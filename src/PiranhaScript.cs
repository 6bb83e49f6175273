/*
 * Plays a logo splash once per application run, because the static flag outlives scene reloads and
 * later Awake calls skip it. The logo is made transparent at once, then after one second the logo
 * and background fade to full over three seconds, stay briefly and fade out over two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PiranhaScript : MonoBehaviour {

    private static bool GameStart = true;

    public Image Logo;
    public GameObject BG;
    public GameObject ParentObject;
    public GameObject BGMainMenuSound;


    void Awake()
    {
        if (GameStart)
        {
            GameStart = false;

            Logo.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.0f, false);
            StartCoroutine(StartAnim());

        }
    }




    IEnumerator StartAnim()
    {
        yield return new WaitForSeconds(1f);

        Logo.transform.localPosition = Vector3.zero;
        Logo.GetComponent<Image>().CrossFadeAlpha(1.0f, 3.0f, false);
        BG.GetComponent<Image>().CrossFadeAlpha(1.0f, 3.0f, false);

        yield return new WaitForSeconds(5f);

        Logo.GetComponent<Image>().CrossFadeAlpha(0.0f, 2f, false);
        BG.GetComponent<Image>().CrossFadeAlpha(0.0f, 2f, false);

        yield return new WaitForSeconds(2f);
    }

}
