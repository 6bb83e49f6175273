/*
 * Reacts to a thrown projectile's collisions by the hit object's tag: in stone mode an enemy is
 * either knocked out or, when its name contains "T_", counts as catching the player; extra enemies
 * and cameras count as objectives; anything else only plays a sound. In the other mode, only extra
 * enemies react. Each path plays a one-shot clip loaded from Resources, then DestroyAfterBounce
 * removes the projectile after 2 s for a stone or 0.2 s otherwise. The GameManager object is
 * looked up by name on every collision.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.AI;

public class ThrowableObjectScript : MonoBehaviour {
    public Boolean isStone = true; 

    void OnCollisionEnter(Collision coll)
    {
       GameObject gameManager = GameObject.Find("GameManager");
            if (isStone)
            {
                if (coll.collider.CompareTag("Enemy"))
                {
               // Hitting an enemy whose name contains "T_" is treated as being caught by it rather
               // than as a knockout.
               if (coll.gameObject.name.Contains("T_"))
               {
                   GameObject Enemy = coll.collider.gameObject;
                   //***Audios section***
                   AudioClip audio = Resources.Load<AudioClip>("Audio/hit");
                   gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                             //***Audios section***
                   StartCoroutine(GotCaught(Enemy));
                   // Reuses the enemy's sight-trigger ChangeCam to move the view to that enemy's
                   // camera.
                   Enemy.GetComponentInChildren<PlayerDetected>().ChangeCam(GameObject.Find("Player").gameObject);
                   GameObject.Find("GameManager").GetComponent<GameManager>().GotCaught();
                   GameObject throwPlatform = GameObject.Find("ThrowAnimation");
                   if (throwPlatform != null)
                       throwPlatform.SetActive(false);
               }
               else
                   {
                       Debug.Log("Enemy hit");
                       GameObject Enemy = coll.collider.gameObject;
                       //***Audios section***
                       AudioClip audio = Resources.Load<AudioClip>("Audio/hit");
                       gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                                 //***Audios section***
                       Enemy.GetComponent<NavMeshAgent>().enabled = false;
                       Enemy.GetComponent<Animator>().SetBool("isChasing", false);
                       Enemy.GetComponent<Animator>().SetBool("Attack", false);
                       Enemy.GetComponent<Animator>().SetTrigger("StoneHit");
                       // With the collider off, later projectiles cannot hit this enemy again.
                       Enemy.GetComponent<Collider>().enabled = false;
                       foreach (MonoBehaviour script in Enemy.GetComponents<MonoBehaviour>())
                       {
                           script.enabled = false;
                       }

                       Enemy.transform.FindChild("SightCollider").gameObject.SetActive(false);
                       Enemy.transform.FindChild("SightColliderVisible").gameObject.SetActive(false);
                       gameManager.GetComponent<CustomEventsScript>().InvokeOtherEvents();
                   }
               }
               else if (coll.collider.CompareTag("ExtraEnemy"))
               {
                   Debug.Log("Enemy hit");
                   //***Audios section***
                   AudioClip audio = Resources.Load<AudioClip>("Audio/hit");
                   gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                             //***Audios section***
                   GameObject Enemy = coll.collider.gameObject;
                   Enemy.GetComponent<Animator>().SetTrigger("isHit");
                   // Disabling the collider means the same extra enemy counts as an objective only
                   // once.
                   Enemy.GetComponent<Collider>().enabled = false;
                   foreach (MonoBehaviour script in Enemy.GetComponents<MonoBehaviour>())
                   {
                       script.enabled = false;
                   }
                   gameManager.GetComponent<GameManager>().AnotherObjectiveDone();
               }
               else if (coll.collider.CompareTag("Telecamera"))
               {
                   Debug.Log("Cam Hit");
                   //***Audios section***
                   AudioClip audio = Resources.Load<AudioClip>("Audio/StoneHit");
                   gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                             //***Audios section***
                   GameObject telecamera = coll.collider.gameObject;
                   telecamera.GetComponent<Animator>().SetTrigger("CamHit");
                   // The Smoke child must exist under the camera object, or FindChild returns null
                   // and the call throws.
                   telecamera.GetComponent<Transform>().FindChild("Smoke").gameObject.SetActive(true);
                   telecamera.GetComponent<Collider>().enabled = false;
                   gameManager.GetComponent<GameManager>().AnotherObjectiveDone();
                   gameManager.GetComponent<CustomEventsScript>().InvokeCameraDestroyedEvents();
               }
               else
               {
                   //***Audios section***
                   AudioClip audio = Resources.Load<AudioClip>("Audio/StoneHit");
                   gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                             //***Audios section***
               }
               // The two-second delay also gives the one-shot clip time to play, since destroying
               // the object removes its AudioSource.
               StartCoroutine(DestroyAfterBounce(2f));
           }
           else
           {
               if (coll.collider.CompareTag("ExtraEnemy"))
               {
                   Debug.Log("Enemy hit");
                   GameObject Enemy = coll.collider.gameObject;
                   //***Audios section***
                   AudioClip audio = Resources.Load<AudioClip>("Audio/EggBreaking");
                   gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                             //***Audios section***

                   if (Enemy.GetComponent<NavMeshAgent>())
                   {
                       Enemy.GetComponent<NavMeshAgent>().enabled = false;
                   }
                   // SendMessage calls SetAnimState on every script of the enemy that has it.
                   Enemy.SendMessage("SetAnimState", "EggHit");

                   // Clearing the tag stops later eggs from matching "ExtraEnemy", so each enemy
                   // counts once.
                   Enemy.tag = "Untagged";
                   gameManager.GetComponent<GameManager>().AnotherObjectiveDone();
                   gameManager.GetComponent<GameManager>().uicontroller.gameObject.GetComponent<CustomCameraCounter>().UpdateCounter();
               }
               else
               {//***Audios section***
                   AudioClip audio = Resources.Load<AudioClip>("Audio/EggBreaking");
                   gameObject.GetComponent<AudioSource>().PlayOneShot(audio);//play audio
                                                                             //***Audios section***
               }
            
               StartCoroutine(DestroyAfterBounce(0.2f));
           }
    }

    IEnumerator DestroyAfterBounce(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    /// <summary>
    /// Calls PlayerDetected once per frame for as long as this projectile exists.
    /// </summary>
    IEnumerator GotCaught(GameObject Enemy)
    {
        while (true)
        {
            Enemy.GetComponent<HDK_Enemy>().PlayerDetected();
            yield return new WaitForEndOfFrame();
        }
    }
}
