/*
 * A scripted rocket that homes on the player at a fixed 2 units per frame. On its first trigger
 * contact with the Player it starts a tutorial sequence: it passes damage equal to the player
 * car's health minus 1 and reveals a child of the current level. It then waits for the transform
 * and fly-mode flags, shows six-second up and down flying prompts, and destroys itself. Children 1
 * and 2 are hidden on impact because the rocket object has to stay alive to run the sequence.
 */
using UnityEngine;
using System.Collections;

public class LaunchRocketAT_Player : MonoBehaviour
{
    public GameObject damageParticles;
    bool once = false;
    bool lookAt_Target;

    void Update()
    {
        transform.LookAt(Gameplay_Script_Handler.gsh.player.transform);
        // Clamp leaves 2 unchanged, so the step is 2 units per frame, not scaled by frame time.
        transform.position += Mathf.Clamp(2f, 1f, 15f) * transform.forward;
        if (lookAt_Target)
        {

            Gameplay_Script_Handler.gsh.playerRobot.transform.parent.GetChild(0).LookAt(
                                       Gameplay_Script_Handler.gsh.totalLevels[2].transform.GetChild(2).GetChild(
                                                                                                           0));
        }
    }
    void OnTriggerEnter(Collider col)
    {

        // once keeps later Player overlaps from restarting the sequence while the rocket still
        // exists.
        if (col.transform.CompareTag("Player") && once == false)
        {

            once = true;
            damageParticles.SetActive(true);

            Gameplay_Script_Handler.gsh.tranformButton.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            StartCoroutine(delayedEnabler());
        }

    }

    IEnumerator delayedEnabler()
    {
        // The damage passed is current health minus 1, for example 79 for a car at 80.
        Gameplay_Script_Handler.gsh.player.GetComponent<CarHealthExtension>().applyDamage
                                                                    (Gameplay_Script_Handler.gsh.player.GetComponent<CarHealthExtension>().healthLeft - 1f);
        yield return new WaitForSeconds(2f);

        // Uses the saved selected level index, while the aim in Update uses level 2.
        Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].transform.GetChild(2).gameObject.SetActive(
                                                                                                                                true);

        yield return new WaitForSeconds(1f);
        Gameplay_Script_Handler.gsh.train_UIStuff.SetActive(false);
        Gameplay_Script_Handler.gsh.tranformButton.GetComponent<Animator>().enabled = true;

        // WaitUntil checks every frame, so the sequence waits here until transformTrain is set,
        // and below until flyMode is set.
        yield return new WaitUntil(() => Gameplay_Script_Handler.gsh.transformTrain);

        Gameplay_Script_Handler.gsh.tranformButton.GetComponent<Animator>().enabled = false;
        Gameplay_Script_Handler.gsh.robot_UIStuff.transform.GetChild(4).GetComponent<Animator>().enabled = true;

        yield return new WaitUntil(() => Gameplay_Script_Handler.gsh.flyMode);

        Gameplay_Script_Handler.gsh.tutoiralText.SetActive(true);
        Gameplay_Script_Handler.gsh.robot_UIStuff.transform.GetChild(4).GetComponent<Animator>().enabled = false;
        Gameplay_Script_Handler.gsh.tutorial_joystick.SetActive(true);
        Gameplay_Script_Handler.gsh.tutorial_upward.SetActive(true);
        Gameplay_Script_Handler.gsh.tutorial_joystick.GetComponent<Animator>().SetBool("joytick_up", true);
        Gameplay_Script_Handler.gsh.tutorial_upward.GetComponent<Animator>().SetBool("fly_up", true);
        Gameplay_Script_Handler.gsh.tutoiralText.GetComponent<UnityEngine.UI.Text>().text =
            "Swipe up and move joystick forward to move the robot upward";

        // Each flying prompt stays for six seconds; after the downward prompt all tutorial UI is
        // hidden.
        yield return new WaitForSeconds(6f);
        Gameplay_Script_Handler.gsh.tutorial_upward.GetComponent<Animator>().SetBool("fly_up", false);
        Gameplay_Script_Handler.gsh.tutorial_joystick.GetComponent<Animator>().SetBool("joytick_up", false);
        Gameplay_Script_Handler.gsh.tutorial_joystick.GetComponent<Animator>().SetBool("joytick_down", true);
        Gameplay_Script_Handler.gsh.tutorial_upward.GetComponent<Animator>().SetBool("fly_down", true);
        Gameplay_Script_Handler.gsh.tutoiralText.GetComponent<UnityEngine.UI.Text>().text =
            "Swipe down and move joystick forward to move the robot downward";

        yield return new WaitForSeconds(6f);
        Gameplay_Script_Handler.gsh.tutorial_joystick.SetActive(false);
        Gameplay_Script_Handler.gsh.tutorial_upward.SetActive(false);
        Gameplay_Script_Handler.gsh.tutoiralText.SetActive(false);
        lookAt_Target = true;
        Destroy(gameObject);
    }
}
