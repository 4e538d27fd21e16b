// The start: loads the menu and the level as their scenes would (Level), then plays through every
// feature, delivering the clicks, contacts and animation events that Unity would, and prints what the
// player sees. What each feature computes, the game's own scripts compute.
using System;
using System.Linq;
using UnityEngine;

var level = Level.Build();
var store = level.store;
var gameplay = level.gameplay;

void Show(string what) => Console.WriteLine("== " + what);
// Uses activeInHierarchy, so an object that is active itself but sits under a hidden parent reads
// as hidden.
string Shown(GameObject gameObject) => gameObject.activeInHierarchy ? "shown" : "hidden";
string Train() => $"train health {level.trainHealth.healthLeft:0.0}, HUD {level.trainHealthBar.fillAmount:0.00}, train fire {Shown(level.trainHealth.fires)}";
string Buttons() => $"fire button {Shown(gameplay.fireButtonInRange)}, rocket button {Shown(gameplay.rocketButtonInRange)}";
// Counts every live EmptyShell copy, whichever gun spawned it; the muzzle flash is child 0 of the
// barrel.
string Gun(MiniGun_FireScript_Handler2 gun) => $"firing {gun.gunStartFiring}, barrel at {gun.miniGun_FrontSideRotator.transform.eulerAngles.z:0} degrees, shells {Level.Clones("EmptyShell").Length}, "
    + $"tracer {gun.bulletTracer.GetComponent<ParticleSystem>().emission.enabled}, muzzle flash {gun.miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled}, "
    + $"sound {gun.GetComponent<AudioSource>().isPlaying}, camera shaking {level.shakeCamera.isShakeRunning}, other sound effects playing {level.otherSfx.isPlaying}";

// Steps 5 frames before reading the menu, whose coin text and button states
// Menus_Script_Handler.Start fills in.
Level.Run(0.1f);
Show($"Menu: coins {level.coinsText.text}, level buttons open {string.Join(" ", level.menu.levelButtons.Select(b => b.interactable))}, Remove Ads button {Shown(store.RemoveAdsButton)}");
int reward = store.assignCoinsPerLevel(0);
store.setTotalCoins(store.getTotalCoins() + reward);
Show($"Level 1 won: reward {reward}, coins {store.getTotalCoins()}; product 1 costs {store.returnCostOfProduct(1)}, affordable {store.buyProduct(1)}");
store.showRewardedAd();
Show($"Rewarded ad watched: coins {store.getTotalCoins()}, menu shows {level.coinsText.text}");
store.buyInApp(2);
Show($"Coin pack through billing: coins {store.getTotalCoins()}, in-app sheet {Shown(store.inAppSheet)}");
store.RestoreButtonClick();
Show($"Restore: Remove Ads button {Shown(store.RemoveAdsButton)}");

level.loadingScreen.SetActive(true);
// Three spans of 2 seconds (100 frames each) with the screen shown, printing the hint and the
// spinner angle after each.
for (int i = 0; i < 3; i++)
{
    Level.Run(2);
    Show($"Loading: {level.hintText.text} (spinner at {level.spinner.transform.eulerAngles.z:0} degrees)");
}
level.loadingScreen.SetActive(false);

level.otherSfx.Play();
Show($"Level: {Train()}, {Buttons()}, other sound effects playing {level.otherSfx.isPlaying}");
// z 25 is inside the train's range trigger of radius 30; the truck began at z 200.
level.truck.transform.position = new Vector3(0, 0, 25);
Level.Run(0.1f);
Show($"Truck in range: {Buttons()}");
level.trainGun.fireButton_State(true);
Level.Run(0.4f);
Show($"Train gun: {Gun(level.trainGun)}");
Show($"Train gun faces {level.trainGun.transform.parent.eulerAngles.y:0} degrees, truck gun faces {level.truckGun.transform.parent.eulerAngles.y:0} degrees");
Show($"Truck health {level.truckHealth.healthLeft:0}, truck gun firing {level.truckGun.gunStartFiring}, {Train()}");
while (level.truckHealth.healthLeft > 0) Engine.Step();
Level.Run(0.1f);
Show($"Truck at {level.truckHealth.healthLeft:0}: fire {Shown(level.truckHealth.fires)}, explosions {Level.Clones("EnemyTruckExplosion").Length}, pushed up {level.truck.GetComponent<Rigidbody>().force.y}, sound {level.truck.GetComponent<AudioSource>().isPlaying}, {Buttons()}");
Show($"Train gun: {Gun(level.trainGun)}");
Level.Run(2);
// The cast to bool tests whether the object still exists after being destroyed.
Show($"Truck exists {(bool)level.truck}");

// x 25 brings the tank into the range of 30, as it did the truck.
level.tank.transform.position = new Vector3(25, 0, 0);
Level.Run(0.1f);
Show($"Tank in range: {Buttons()}");
level.trainGun.fireButton_State(true);
Level.Run(0.5f);
level.trainGun.fireButton_State(false);
var tankRockets = Level.Clones("TankRocket");
// Needs at least one tank rocket alive here, since element 0 is read.
Show($"Tank health {level.tankHealth.healthLeft:0}, tank rockets {tankRockets.Length}, first rocket shown {tankRockets[0].GetComponent<MeshRenderer>().enabled}, explosions {Level.Clones("Explosion").Length}, {Train()}");
level.launcher.rocketLauncher_Clicked();
Level.Run(0.5f);
Show($"Rocket button clicked: interactable {gameplay.rocketButtonInRange.GetComponent<UnityEngine.UI.Button>().interactable}, overlay {gameplay.rocketButtonInRange.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount:0.00}, rockets {GameObject.FindGameObjectsWithTag("Rocket").Length}");
Level.Run(0.6f);
// Rockets are tagged Rocket, so they are found by tag and not with Clones.
var rocket = GameObject.FindWithTag("Rocket").GetComponent<HomingMissile_Launcher>();
Show($"Rocket launched at {rocket.target}");
while (rocket.GetComponent<MeshRenderer>().enabled) Engine.Step();
Show($"Rocket hit: tank health {level.tankHealth.healthLeft:0}, rocket shown {rocket.GetComponent<MeshRenderer>().enabled}, explosions {Level.Clones("Explosion").Length}");
Level.Run(1.5f);
Show($"Rocket button interactable {gameplay.rocketButtonInRange.GetComponent<UnityEngine.UI.Button>().interactable}; tank rockets left {Level.Clones("TankRocket").Length}");
// x 300 is far past the range, so the next print shows the buttons with no enemy in range.
level.tank.transform.position = new Vector3(300, 0, 0);
Level.Run(0.1f);
Show($"Tank out of range: {Buttons()}, train gun aimed at {level.trainGun.transform.parent.eulerAngles}, {Train()}");
Level.Run(5);
Show($"Rocket exists {(bool)rocket}");

// The train sits on the comet zone's centre for 5 frames, then goes back to the origin.
level.train.transform.position = level.cometZone.transform.position;
Level.Run(0.1f);
// Part5 of the third level, the level that selectedLevel_Prefs 2 showed, started hidden.
Show($"Comet zone entered: comet {Shown(gameplay.totalLevels[2].transform.GetChild(5).gameObject)}");
level.train.transform.position = Vector3.zero;

level.tutorialRocket.SetActive(true);
// The tutorial rocket starts at z -60, 60 from the train at the origin.
Level.Run(1.5f);
Show($"Tutorial rocket hit: {Train()}, transform button {Shown(gameplay.tranformButton)}");
Level.Run(3.1f);
Show($"Tutorial: level part {Shown(gameplay.totalLevels[2].transform.GetChild(2).gameObject)}, train UI {Shown(gameplay.train_UIStuff)}, transform button animating {gameplay.tranformButton.GetComponent<Animator>().enabled}");
gameplay.transformButton_Clicked();
Level.Run(0.1f);
// Child 4 is FlyButton, after the four RobotButtons.
var flyButton = gameplay.robot_UIStuff.transform.GetChild(4).GetComponent<Animator>();
Show($"Transformed: robot {Shown(level.robot)}, robot UI {Shown(gameplay.robot_UIStuff)}, fly button animating {flyButton.enabled}");
gameplay.flyButton_Clicked();
Level.Run(0.1f);
var text = gameplay.tutoiralText.GetComponent<UnityEngine.UI.Text>();
Show($"Fly mode: fly particles {Shown(level.hero.flyParticles[0])}, fly button animating {flyButton.enabled}, tutorial says \"{text.text}\"");
Level.Run(6);
Show($"Tutorial says \"{text.text}\"");
Level.Run(6);
Show($"Tutorial text {Shown(gameplay.tutoiralText)}, tutorial rocket exists {(bool)level.tutorialRocket}");

// SendMessage delivers what the robot's animation events would, calling the named method on the
// robot's components.
level.robot.SendMessage("ShowWeaponary");
level.robot.SendMessage("pickupAnimHandler");
var controller = level.robot.GetComponent<HeroCtrl>();
Show($"Robot: minigun {Shown(level.hero.miniGun)}, rocket launcher {Shown(level.hero.rocketLauncher)}, picking up {controller.pickUpAnimator.GetBool("pickUp")}, moving animator on {controller.animator.enabled}");
level.robotGun.fireButton_State(true);
Level.Run(0.5f);
Show($"Robot gun: {Gun(level.robotGun)}");
level.robotGun.fireButton_State(false);
Level.Run(0.1f);
Show($"Robot gun: {Gun(level.robotGun)}");
level.hero.ApplyDamage(30);
Show($"Robot hit: health {level.hero.healthLeft}, HUD {level.robotHealthBar.fillAmount:0.00}, metal sound {level.hero.metalSound.isPlaying}");
level.hero.AddHealth(50);
Show($"Health picked up: health {level.hero.healthLeft}, HUD {level.robotHealthBar.fillAmount:0.00}");

level.tank.transform.position = new Vector3(25, 0, 0);
while (!gameplay.levelFailed_Dialog.activeSelf) Engine.Step();
Show($"Tank back in range: {Train()}, explosions of the train {Level.Clones("TrainExplosion").Length}, level failed dialog {Shown(gameplay.levelFailed_Dialog)}, {Buttons()}");
level.hero.ApplyDamage(200);
// Child 0 is RobotModel and child 2 is WreckedRobot.
Show($"Robot destroyed: model {Shown(level.robot.transform.GetChild(0).gameObject)}, wreck {Shown(level.robot.transform.GetChild(2).gameObject)}, robot UI {Shown(gameplay.robot_UIStuff)}");
Level.Run(3.1f);
Show($"Robot {Shown(level.robot)}, level failed dialog {Shown(gameplay.levelFailed_Dialog)}");
