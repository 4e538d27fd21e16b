using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The train and the enemy vehicles: health, the comet, enemy bullets and range combat.</summary>
public class VehicleTests
{
    readonly Level level = Level.Build();

    public VehicleTests() => Level.Run(0.1f);

    [Fact]
    public void Damage_FillsTheHudWithHealthOverTotal_AndShowsFireAt15()
    {
        level.trainHealth.applyDamage(80);
        Assert.Equal(0.2f, level.trainHealthBar.fillAmount, 0.001);
        Assert.False(level.trainHealth.fires.activeSelf);
        level.trainHealth.applyDamage(5);
        Assert.True(level.trainHealth.fires.activeSelf);
    }

    [Fact]
    public void EnemyAtZero_ExplodesOnce_StopsThePlayersGun_HidesButtons_AndIsGoneAfterTwoSeconds()
    {
        level.truck.transform.position = new Vector3(0, 0, 25);
        Level.Run(0.1f);
        level.trainGun.fireButton_State(true);
        level.truckHealth.applyDamage(150);
        level.truckHealth.applyDamage(10);
        Assert.Single(Level.Clones("EnemyTruckExplosion"));
        Assert.Equal(500, level.truck.GetComponent<Rigidbody>().force.y);
        Assert.True(level.truck.GetComponent<AudioSource>().isPlaying);
        Assert.False(level.trainGun.gunStartFiring);
        Assert.False(level.gameplay.fireButtonInRange.activeSelf);
        Assert.False(level.gameplay.rocketButtonInRange.activeSelf);
        Level.Run(1.9f);
        Assert.True(level.truck);
        Level.Run(0.2f);
        Assert.False(level.truck);
    }

    [Fact]
    public void TrainAtZero_GetsTheLevelFailedDialog_AndNeverExplodes()
    {
        level.trainHealth.applyDamage(100);
        Assert.True(level.gameplay.levelFailed_Dialog.activeSelf);
        Assert.False(level.gameplay.train_UIStuff.activeSelf);
        Assert.Empty(Level.Clones("TrainExplosion"));
    }

    [Fact]
    public void Comet_TrainEntering_TurnsOnChildFiveOfTheSelectedLevel()
    {
        var comet = level.gameplay.totalLevels[2].transform.GetChild(5).gameObject;
        Assert.False(comet.activeSelf);
        level.train.transform.position = level.cometZone.transform.position;
        Level.Run(0.1f);
        Assert.True(comet.activeSelf);
    }

    [Fact]
    public void EnemyBullet_HittingTheTrain_SpawnsAnExplosion_HidesItself_AndBothGoAfterFourSeconds()
    {
        level.tank.transform.position = new Vector3(25, 0, 0);
        Level.Run(0.3f);
        var bullet = Level.Clones("TankRocket")[0];
        var explosion = Assert.Single(Level.Clones("Explosion"));
        Assert.False(bullet.GetComponent<MeshRenderer>().enabled);
        Level.Run(4);
        Assert.False(bullet);
        Assert.False(explosion);
    }

    [Fact]
    public void TruckInRange_ShowsButtons_GunsFaceEachOther_ExchangeFire_AndLeavingRestores()
    {
        level.truck.transform.position = new Vector3(25, 0, 0);
        Level.Run(0.1f);
        Assert.True(level.gameplay.fireButtonInRange.activeSelf);
        Assert.True(level.gameplay.rocketButtonInRange.activeSelf);
        Assert.Equal(150, level.truckHealth.healthLeft);
        Assert.True(level.truckGun.gunStartFiring);
        Assert.True(level.trainHealth.healthLeft < 100);
        Assert.Equal(1, level.trainGun.transform.parent.forward.x, 0.001);
        Assert.Equal(-1, level.truckGun.transform.parent.forward.x, 0.001);

        level.trainGun.fireButton_State(true);
        Level.Run(0.2f);
        Assert.True(level.truckHealth.healthLeft < 150);

        level.truck.transform.position = new Vector3(0, 0, 200);
        Level.Run(0.1f);
        Assert.False(level.truckGun.gunStartFiring);
        Assert.Equal(1, level.trainGun.transform.parent.forward.z, 0.001);
        Assert.Equal(1, level.truckGun.transform.parent.forward.z, 0.001);
        Assert.False(level.gameplay.fireButtonInRange.activeSelf);
        Assert.False(level.gameplay.rocketButtonInRange.activeSelf);

        float truckHealth = level.truckHealth.healthLeft;
        level.tank.transform.position = new Vector3(25, 0, 0);
        Level.Run(0.1f);
        Assert.Equal(truckHealth, level.truckHealth.healthLeft);
        Assert.False(level.truckGun.gunStartFiring);
        level.tank.transform.position = new Vector3(300, 0, 0);
        Level.Run(2);
        float tankHealth = level.tankHealth.healthLeft;
        level.truck.transform.position = new Vector3(25, 0, 0);
        Level.Run(0.1f);
        Assert.Equal(tankHealth, level.tankHealth.healthLeft);
        Assert.Single(Level.Clones("TankRocket"));
    }

    [Fact]
    public void TruckGun_StopsOnceTheTruckHasNoHealth()
    {
        level.truck.transform.position = new Vector3(25, 0, 0);
        Level.Run(0.1f);
        level.truckHealth.healthLeft = 0;
        Level.Run(0.1f);
        Assert.False(level.truckGun.gunStartFiring);
    }

    [Fact]
    public void TankInRange_FiresAgainAfterItsCooldown_TakesThePlayersFire_AndStopsWhenItLeaves()
    {
        level.tank.transform.position = new Vector3(25, 0, 0);
        level.trainGun.fireButton_State(true);
        Level.Run(0.1f);
        Assert.Single(Level.Clones("TankRocket"));
        Assert.True(level.tankHealth.healthLeft < 400);
        Level.Run(1.6f);
        Assert.Equal(2, Level.Clones("TankRocket").Length);
        level.tank.transform.position = new Vector3(300, 0, 0);
        Level.Run(2);
        Assert.Equal(2, Level.Clones("TankRocket").Length);
        Assert.Equal(1, level.trainGun.transform.parent.forward.z, 0.001);
        Assert.False(level.gameplay.fireButtonInRange.activeSelf);
    }
}
