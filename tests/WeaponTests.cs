using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rocket button, the homing rocket and the miniguns.</summary>
public class WeaponTests
{
    readonly Level level = Level.Build();

    public WeaponTests() => Level.Run(0.1f);

    GameObject Launch()
    {
        level.launcher.rocketLauncher_Clicked();
        Level.Run(1.1f);
        return GameObject.FindWithTag("Rocket");
    }

    [Fact]
    public void RocketButton_Disables_RefillsByRate_SpawnsTheRocketAfterASecond_AndComesBackOnlyWhenFull()
    {
        var button = level.gameplay.rocketButtonInRange.GetComponent<Button>();
        var overlay = level.gameplay.rocketButtonInRange.transform.GetChild(0).GetComponent<Image>();
        level.launcher.rocketLauncher_Clicked();
        Assert.False(button.interactable);
        Assert.True(level.launcher.GetComponent<AudioSource>().isPlaying);
        Level.Run(0.9f);
        Assert.Equal(0.45f, overlay.fillAmount, 0.011);
        Assert.Null(GameObject.FindWithTag("Rocket"));
        Level.Run(1);
        Assert.NotNull(GameObject.FindWithTag("Rocket"));
        Assert.False(button.interactable);
        Level.Run(0.2f);
        Assert.True(button.interactable);
        Assert.False(overlay.gameObject.activeSelf);
    }

    [Fact]
    public void HomingRocket_AimsAtTheNearerEnemy_SteersAfterAQuarterSecond_AndHitsIt()
    {
        level.truck.transform.position = new Vector3(60, 0, 40);
        level.tank.transform.position = new Vector3(100, 0, 35);
        var rocket = Launch();
        Assert.Equal(level.truck, rocket.GetComponent<HomingMissile_Launcher>().target);
        Level.Run(0.1f);
        Assert.Equal(1, rocket.transform.forward.z, 0.001);
        Level.Run(1);
        Assert.False(rocket.GetComponent<MeshRenderer>().enabled);
        Assert.False(rocket.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(level.truckHealth.healthLeft <= 150 - 200);
        Assert.Equal(400, level.tankHealth.healthLeft);
        Assert.Single(Level.Clones("Explosion"));
        Level.Run(5);
        Assert.False(rocket);
    }

    [Fact]
    public void HomingRocket_WithNoEnemy_FliesStraight()
    {
        level.truck.SetActive(false);
        level.tank.SetActive(false);
        var rocket = Launch();
        Level.Run(1);
        Assert.Null(rocket.GetComponent<HomingMissile_Launcher>().target);
        Assert.Equal(1, rocket.transform.forward.z, 0.001);
        Assert.Equal(0, rocket.transform.position.x);
    }

    [Fact]
    public void HomingRocket_DamagesAnEnemyThatHasOnlyHitPoints()
    {
        level.truck.SetActive(false);
        level.tank.SetActive(false);
        var soldier = new GameObject("Soldier") { tag = "Enemy" };
        soldier.transform.position = new Vector3(0, 0, 40);
        soldier.AddComponent<Collider>();
        var hitPoints = soldier.AddComponent<CharacterDamage>();
        hitPoints.hitPoints = 300;
        Launch();
        Level.Run(1);
        Assert.InRange(hitPoints.hitPoints, 100, 200);
    }

    [Fact]
    public void MiniGun_FiringSpinsShellsAndTurnsOnEffects_StoppingTurnsThemOff()
    {
        var gun = level.trainGun;
        var flash = gun.miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>();
        var tracer = gun.bulletTracer.GetComponent<ParticleSystem>();
        level.otherSfx.Play();
        gun.fireButton_State(true);
        Level.Run(0.5f);
        Assert.NotEqual(1, gun.miniGun_FrontSideRotator.transform.rotation.w);
        Assert.InRange(Level.Clones("EmptyShell").Length, 4, 5);
        Assert.True(tracer.emission.enabled);
        Assert.True(flash.enabled);
        Assert.True(gun.GetComponent<AudioSource>().isPlaying);
        Assert.True(level.shakeCamera.isShakeRunning);
        Assert.False(level.otherSfx.isPlaying);

        gun.fireButton_State(false);
        Level.Run(0.2f);
        int shells = Level.Clones("EmptyShell").Length;
        Level.Run(0.5f);
        Assert.Equal(shells, Level.Clones("EmptyShell").Length);
        Assert.False(tracer.emission.enabled);
        Assert.False(flash.enabled);
        Assert.False(gun.GetComponent<AudioSource>().isPlaying);
    }
}
