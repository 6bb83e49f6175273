/*
 * Plays a chain of cutscene objects one after another, each on a fixed timeline of about nine
 * seconds with optional camera and black-screen captions and a fade panel toggled out and back.
 * Three counters advance together after each scene, so caption i pairs with scene i when the chain
 * starts at 0. After the last scene it opens the tutorial intro panel, enables the minimap's
 * GUIManager, hides a named scene object if found and turns fog off. The UIController is found by
 * name in Start and must exist before a scene plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneManager_New : MonoBehaviour {

    public bool hasCutscene;
    public GameObject[] Intro_CutScenes;
    public GameObject[] cutscenes_Texts_Black;
    public GameObject[] cutscenes_Texts_Cam;

    public int currentCutScene = 0;
    public int currentText = 0;
    public int currentTextCam = 0;

    public void StartCutScenes(int cutSceneNo)
    {
        // Started by name, the same way PlayCutScene starts the next scene.
        StartCoroutine("PlayCutScene", cutSceneNo);
    }


    

    UIController uicontroller;

    void Start()
    {
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>(); 
    }

    public IEnumerator PlayCutScene(int cutSceneNo)
    {
        Intro_CutScenes[cutSceneNo].SetActive(true);
        yield return new WaitForSeconds(1f);

        // The camera caption is toggled open here and closed by the same call after the
        // four-second wait.
        if ((cutscenes_Texts_Cam.Length != 0) && (currentTextCam < cutscenes_Texts_Cam.Length))
        {
            cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }

        if (Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>())
        {
            Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>().Play();
        }
        yield return new WaitForSeconds(4f);
        if ((cutscenes_Texts_Cam.Length != 0) && (currentTextCam < cutscenes_Texts_Cam.Length))
        {
            cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }

        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(2f);

        if ((cutscenes_Texts_Black.Length != 0) && (currentText < cutscenes_Texts_Black.Length))
        {
            cutscenes_Texts_Black[currentText].SetActive(true);
        }
        
        yield return new WaitForSeconds(2f);
        if ((cutscenes_Texts_Black.Length != 0) && (currentText < cutscenes_Texts_Black.Length))
        {
            cutscenes_Texts_Black[currentText].SetActive(false);
        }

        Intro_CutScenes[cutSceneNo].SetActive(false);
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        // Incrementing before the check ends the chain: with three scenes, scenes 0, 1 and 2 play,
        // and the else branch runs when the counter reaches 3.
        currentCutScene++;
        currentText++;
        currentTextCam++;

       

        if (currentCutScene <= Intro_CutScenes.Length - 1)
        {
            StartCoroutine("PlayCutScene", currentCutScene);
        }

        else
        {
            uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            this.gameObject.GetComponent<GameManager>().minimapCam.GetComponent<GUIManager>().enabled = true;

            if(GameObject.Find("CutScenes_Samaan"))
            {
                GameObject.Find("CutScenes_Samaan").SetActive(false);
            }
            RenderSettings.fog = false;
        }
        
    }
    
}
