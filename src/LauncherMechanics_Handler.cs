/*
 * Fires a rocket from a UI button. A click disables the button, plays the launch sound, and spawns
 * the rocket prefab one second later. Meanwhile LateUpdate fills a cooldown overlay by refillRate
 * each frame and enables the button again once the overlay is full.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class LauncherMechanics_Handler : MonoBehaviour
{

    public bool rocketLaunched;
    public GameObject rocketSpawn_Point;
    public GameObject rocket;
    public GameObject rocketLaunch_Button;
    public float refillRate;

    public void rocketLauncher_Clicked()
    {
        rocketLaunched = true;
        rocketLaunch_Button.transform.GetChild(0).gameObject.SetActive(true);
        // The overlay is child 0 of the button, and setting its fill to 0 starts the cooldown.
        rocketLaunch_Button.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        rocketLaunch_Button.GetComponent<Button>().interactable = false;
        StartCoroutine(delayedRocketFire());


    }

    void LateUpdate()
    {
        if (rocketLaunched == true)
        {
            // The fill grows by refillRate each frame; at 0.01 it takes 100 frames, and because
            // Image clamps fillAmount to 1, the else branch runs on the next frame.
            if (rocketLaunch_Button.transform.GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                rocketLaunch_Button.transform.GetChild(0).GetComponent<Image>().fillAmount += refillRate;

            }
            else if (rocketLaunch_Button.transform.GetChild(0).GetComponent<Image>().fillAmount > 0.9f)
            {
                rocketLaunched = false;
                rocketLaunch_Button.GetComponent<Button>().interactable = true;
                rocketLaunch_Button.transform.GetChild(0).gameObject.SetActive(false);
                rocketLaunch_Button.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;

            }

        }


    }

    IEnumerator delayedRocketFire()
    {
        GetComponent<AudioSource>().Play();
        // The rocket spawns at the spawn point's position and rotation as they are one second
        // after the click.
        yield return new WaitForSeconds(1f);

        Instantiate(rocket, rocketSpawn_Point.transform.position, rocketSpawn_Point.transform.rotation);

    }
}
