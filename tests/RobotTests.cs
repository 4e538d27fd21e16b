using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The robot and the tutorial that turns the train into it.</summary>
public class RobotTests
{
    readonly Level level = Level.Build();

    public RobotTests() => Level.Run(0.1f);

    void Transform()
    {
        level.gameplay.transformButton_Clicked();
        Level.Run(0.1f);
    }

    [Fact]
    public void Damage_FillsTheHudAndPlaysMetal_DeathHidesButtonsShowsWreck_ThenDialogAndRobotOff()
    {
        Transform();
        level.hero.ApplyDamage(40);
        Assert.Equal(0.6f, level.robotHealthBar.fillAmount, 0.001);
        Assert.True(level.hero.metalSound.isPlaying);
        level.hero.ApplyDamage(60);
        Assert.False(level.gameplay.robot_UIStuff.activeSelf);
        Assert.False(level.robot.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(level.robot.transform.GetChild(2).gameObject.activeSelf);
        Level.Run(2.9f);
        Assert.False(level.gameplay.levelFailed_Dialog.activeSelf);
        Level.Run(0.2f);
        Assert.True(level.gameplay.levelFailed_Dialog.activeSelf);
        Assert.False(level.robot.activeSelf);
    }

    [Fact]
    public void DeathSequence_RunsOnce()
    {
        Transform();
        level.hero.ApplyDamage(100);
        level.gameplay.robot_UIStuff.SetActive(true);
        level.hero.ApplyDamage(10);
        Assert.True(level.gameplay.robot_UIStuff.activeSelf);
    }

    [Fact]
    public void HealthPickUp_IsCappedAtTotal_AndRefreshesTheBar()
    {
        Transform();
        level.hero.ApplyDamage(50);
        level.hero.AddHealth(20);
        Assert.Equal(0.7f, level.robotHealthBar.fillAmount, 0.001);
        level.hero.AddHealth(50);
        Assert.Equal(100, level.hero.healthLeft);
        Assert.Equal(1f, level.robotHealthBar.fillAmount);
    }

    [Fact]
    public void AnimationEvents_ShowWeaponsAndEndThePickUp_FlyButtonTurnsOnParticles()
    {
        Transform();
        level.robot.SendMessage("ShowWeaponary");
        level.robot.SendMessage("pickupAnimHandler");
        Assert.True(level.hero.miniGun.activeSelf);
        Assert.True(level.hero.rocketLauncher.activeSelf);
        var controller = level.robot.GetComponent<HeroCtrl>();
        Assert.True(controller.animator.enabled);
        Assert.False(controller.pickUpAnimator.enabled);
        level.gameplay.flyButton_Clicked();
        Assert.All(level.hero.flyParticles, particles => Assert.True(particles.activeSelf));
    }

    [Fact]
    public void TutorialRocket_LeavesTheTrainAtOne_ThenWalksThroughTransformFlyAndHints()
    {
        var gameplay = level.gameplay;
        level.tutorialRocket.SetActive(true);
        Level.Run(1.5f);
        Assert.Equal(1, level.trainHealth.healthLeft, 0.001);
        Assert.True(gameplay.tranformButton.activeSelf);
        Level.Run(3.1f);
        Assert.True(gameplay.totalLevels[2].transform.GetChild(2).gameObject.activeSelf);
        Assert.False(gameplay.train_UIStuff.activeSelf);
        Assert.True(gameplay.tranformButton.GetComponent<Animator>().enabled);

        Transform();
        var flyButton = gameplay.robot_UIStuff.transform.GetChild(4).GetComponent<Animator>();
        Assert.False(gameplay.tranformButton.GetComponent<Animator>().enabled);
        Assert.True(flyButton.enabled);
        Assert.True(level.robot.activeSelf);

        gameplay.flyButton_Clicked();
        Level.Run(0.1f);
        var text = gameplay.tutoiralText.GetComponent<Text>();
        Assert.False(flyButton.enabled);
        Assert.StartsWith("Swipe up", text.text);
        Assert.True(gameplay.tutorial_joystick.GetComponent<Animator>().GetBool("joytick_up"));
        Level.Run(6);
        Assert.StartsWith("Swipe down", text.text);
        Assert.True(gameplay.tutorial_upward.GetComponent<Animator>().GetBool("fly_down"));
        Level.Run(6);
        Assert.False(gameplay.tutoiralText.activeSelf);
        Assert.False(gameplay.tutorial_joystick.activeSelf);
        Assert.False(level.tutorialRocket);
    }
}
