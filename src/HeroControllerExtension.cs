/*
 * Keeps the player robot's health and health bar, plays a hit sound on damage, and on the first
 * drop to zero or below runs a death sequence that swaps the robot's model and opens the
 * level-fail dialog after three seconds. Other members show the weapons, toggle the flying
 * particles and reset the pickup animation through HeroCtrl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeroControllerExtension : MonoBehaviour
{
    public float healthLeft;
    public float totalHealth;
    public GameObject miniGun;
    public GameObject rocketLauncher;
    public Image playerSliderHealth;
    public GameObject[] flyParticles;
    public AudioSource metalSound;
    /// <summary>
    /// Guards the death sequence so further hits after health reaches zero do not start it again.
    /// </summary>
    bool once = false;

    void OnEnable()
    {
        // Refreshes the bar each time the object is enabled so it matches the current health.
        updateHealthBar();
    }

    void updateHealthBar()
    {
        // The fill is the fraction of health left, for example 40 of 160 gives 0.25.
        playerSliderHealth.fillAmount = healthLeft / totalHealth;
    }

    public void ApplyDamage(float damage)
    {
        // Health is not clamped here, so it can go below zero and AddHealth then adds from that
        // negative value.
        healthLeft -= damage;
        updateHealthBar();
        if (metalSound)
        {
            metalSound.Play();
            StartCoroutine(delayForMetalSound());
        }

        if (healthLeft <= 0 && once == false)
        {
            once = true;
            StartCoroutine(onRobotDeathAnim());

        }


    }


    IEnumerator delayForMetalSound()
    {

        yield return new WaitForSeconds(0.3f);

    }

    public IEnumerator onRobotDeathAnim()
    {
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        // Child 0 of the player robot is hidden and child 2 is placed at child 1's position and
        // rotation before being shown, replacing the live model.
        Gameplay_Script_Handler.gsh.playerRobot.transform.GetChild(0).gameObject.SetActive(false);
        Gameplay_Script_Handler.gsh.playerRobot.transform.GetChild(2).position = Gameplay_Script_Handler.gsh.playerRobot.transform.GetChild(1).position;
        Gameplay_Script_Handler.gsh.playerRobot.transform.GetChild(2).rotation = Gameplay_Script_Handler.gsh.playerRobot.transform.GetChild(1).rotation;
        Gameplay_Script_Handler.gsh.playerRobot.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        Debug.Log(gameObject.name + "Name Of This Object");
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
        // Disabling this object stops its coroutines, so this is the last step of the sequence.
        gameObject.SetActive(false);

    }

    public void pickupAnimHandler()
    {
        GetComponent<HeroCtrl>().SetPickUpAnimValue(false);
        GetComponent<HeroCtrl>().ChangeAnimator();
    }

    public void ShowWeaponary()
    {
        miniGun.SetActive(true);
        rocketLauncher.SetActive(true);
    }

    public void SetFlyParticles(bool check)
    {
        for (int i = 0; i < flyParticles.Length; i++)
        {
            flyParticles[i].SetActive(check);
        }
    }

    public void AddHealth(float amount)
    {
        // Caps health at totalHealth, for example 90 + 20 with total 100 gives 100.
        if ((healthLeft + amount) > totalHealth)
        {
            healthLeft = totalHealth;
        }
        else
        {
            healthLeft += amount;
        }
        updateHealthBar();
    }

    public void HandleLandingEffect()
    {

    }

}
