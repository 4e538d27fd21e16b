/*
 * Switches the level's HUD between its states. Awake shows the selected level and publishes this
 * instance in the static gsh. transformButton_Clicked swaps the train UI for the robot UI and
 * shows the robot, and flyButton_Clicked sets fly mode and starts the robot's fly particles.
 * level_fail_dailoug hides every gameplay button before it shows the fail dialog. transformTrain
 * and flyMode are only ever set to true here.
 */
using UnityEngine;

/// <summary>
/// Level HUD: the in-range buttons, the train to robot switch, the tutorial's objects and the
/// level-fail dialog.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
    public GameObject player;
    public GameObject playerRobot;
    public GameObject fireButtonInRange;
    public GameObject rocketButtonInRange;
    public GameObject tranformButton;
    public GameObject train_UIStuff;
    public GameObject robot_UIStuff;
    public GameObject tutoiralText;
    public GameObject tutorial_joystick;
    public GameObject tutorial_upward;
    public GameObject levelFailed_Dialog;
    public GameObject[] totalLevels;
    public int selectedLevel_Prefs;
    public bool transformTrain;
    public bool flyMode;

    public static Gameplay_Script_Handler gsh;

    void Awake()
    {
        gsh = this;
        // selectedLevel_Prefs indexes totalLevels directly, so it must lie from 0 to Length - 1;
        // with 2 and three levels, the third is shown.
        totalLevels[selectedLevel_Prefs].SetActive(true);
    }

    public void transformButton_Clicked()
    {
        transformTrain = true;
        train_UIStuff.SetActive(false);
        robot_UIStuff.SetActive(true);
        playerRobot.SetActive(true);
    }

    public void flyButton_Clicked()
    {
        flyMode = true;
        playerRobot.GetComponent<HeroControllerExtension>().SetFlyParticles(true);
    }

    public void hide_all_game_play_buttons()
    {
        train_UIStuff.SetActive(false);
        robot_UIStuff.SetActive(false);
        fireButtonInRange.SetActive(false);
        rocketButtonInRange.SetActive(false);
        tranformButton.SetActive(false);
    }

    public void level_fail_dailoug()
    {
        hide_all_game_play_buttons();
        levelFailed_Dialog.SetActive(true);
    }
}
