/*
 * Aims the player's minigun at enemies inside a trigger volume and lets those enemies aim back,
 * with damage traded on each physics step while they overlap. All three handlers act only when the
 * other collider is tagged Enemy and this object is tagged EnemyRange. OnTriggerEnter picks out
 * the enemy truck's gun or the enemy tank's turret by name and child index, stores their
 * rotations, and shows the in-range rocket and fire buttons. OnTriggerStay aims, applies damage
 * and switches enemy fire on or off. OnTriggerExit restores the stored rotations, clears the
 * cached reference and hides the buttons.
 */
using UnityEngine;

public class GunAutoLook : MonoBehaviour
{

    public GameObject MiniGun;
    public bool temp;
    public GameObject MiniGunEnemy;
    public GameObject TankEnemyUpper;
    private Quaternion enemyTankRotation;
    private Quaternion trainGunRotation;
    private Quaternion enemyGunRotation;

    /// <summary>
    /// Set by the first instance whose Start runs; later instances leave it unchanged.
    /// </summary>
    public static GunAutoLook instance;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Captured once at start; OnTriggerExit and miniGun_Default_Postion turn the minigun back
        // to this rotation.
        trainGunRotation = MiniGun.transform.rotation;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy" && gameObject.tag == "EnemyRange")
        {
            // Enemies are told apart by exact GameObject name, so an enemy with any other name
            // caches nothing but still shows the buttons below.
            if (other.name == "EnemyTruck")
            {
                // The truck's gun is taken as child 0, and its firing handler is read later from
                // that gun's child 4.
                MiniGunEnemy = other.transform.GetChild(0).gameObject;
                enemyGunRotation = MiniGunEnemy.transform.rotation;

            }
            else if (other.name == "EnemyTank")
            {
                TankEnemyUpper = other.transform.GetChild(1).gameObject;
                enemyTankRotation = TankEnemyUpper.transform.rotation;
                // Setting delay makes OnTriggerStay call tankFire on each physics step while the
                // tank stays in range.
                TankEnemyUpper.transform.GetComponent<TankRocketLaunch>().delay = true;

            }

            Gameplay_Script_Handler.gsh.rocketButtonInRange.SetActive(true);
            Gameplay_Script_Handler.gsh.fireButtonInRange.SetActive(true);
        }
    }
    void OnTriggerStay(Collider other)
    {
        float healthOfOtherObject = 0;
        if (other.gameObject.tag == "Enemy" && gameObject.tag == "EnemyRange")
        {

            // Runs on every physics step of overlap, so the aim follows the moving enemy and each
            // damage call below repeats at that rate.
            MiniGun.transform.LookAt(other.transform);
            if (MiniGunEnemy)
            {
                MiniGunEnemy.transform.LookAt(transform);
            }

            if (TankEnemyUpper != null)
            {
                TankEnemyUpper.transform.LookAt(transform);
                // The player's firing handler sits at MiniGun child 4; while it reports
                // gunStartFiring, the tank body (the turret's parent) takes 1 to 3 damage per
                // step.
                if (MiniGun.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().gunStartFiring)
                {
                    TankEnemyUpper.transform.parent.GetComponent<CarHealthExtension>().applyDamage(Random.Range(1.0f, 3.0f));
                }

                if (TankEnemyUpper.transform.GetComponent<TankRocketLaunch>().delay)
                {
                    TankEnemyUpper.transform.GetComponent<TankRocketLaunch>().tankFire();
                }
            }


            // Health is read from CarHealthExtension when present, otherwise from
            // CharacterDamage.hitPoints.
            if (other.GetComponent<CarHealthExtension>())
            {

                healthOfOtherObject = other.GetComponent<CarHealthExtension>().healthLeft;
            }
            else
            {
                healthOfOtherObject = other.GetComponent<CharacterDamage>().hitPoints;
            }

            // At zero or above only a log is written; below zero the truck's gun is switched off,
            // and the block further down sets its fire state again.
            if (healthOfOtherObject >= 0)
            {
                Debug.Log(other.gameObject.name + "Is Other Object");
            }
            else if (MiniGunEnemy)
            {
                MiniGunEnemy.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().fireButton_State(false);
            }
            if (MiniGunEnemy)
            {
                Debug.Log("Value Of gunStartFiring in GunAutoLook is " + MiniGun_FireScript_Handler1.instance.gunStartFiring);

                if (MiniGun.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().gunStartFiring)
                {

                    MiniGunEnemy.transform.parent.GetComponent<CarHealthExtension>().applyDamage(Random.Range(1.0f, 5.0f));
                }
            }

            if (MiniGunEnemy)
            {
                Debug.Log("In MiniGun Check");
                Debug.Log(other.gameObject.name + " Is Other Object");
                // The truck keeps firing only while the overlapped enemy's health is above zero,
                // so a health of exactly 0 logs above and then switches fire off here.
                if (healthOfOtherObject > 0)
                {
                    MiniGunEnemy.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().fireButton_State(true);
                }
                else
                {
                    MiniGunEnemy.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().fireButton_State(false);
                }
            }
            // Each step of overlap also costs this object's parent 0.01 to 0.1 health.
            transform.parent.GetComponent<CarHealthExtension>().applyDamage(Random.Range(0.01f, 0.1f));
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Enemy" && gameObject.tag == "EnemyRange")
        {
            // Only the enemy that left is reset, and the truck gun gets back the rotation stored
            // when it entered.
            if (MiniGunEnemy && other.name == "EnemyTruck")
            {
                MiniGunEnemy.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().fireButton_State(false);
                MiniGun.transform.rotation = trainGunRotation;
                MiniGunEnemy.transform.rotation = enemyGunRotation;
                MiniGunEnemy = null;

            }
            else if (TankEnemyUpper != null && other.name == "EnemyTank")
            {

                // Clearing delay and the turret stops the tank's rocket fire once it leaves range.
                TankEnemyUpper.transform.GetComponent<TankRocketLaunch>().delay = false;
                TankEnemyUpper = null;
            }

            // The minigun aim and both buttons are reset on any enemy exit, even if another enemy
            // is still inside the volume.
            miniGun_Default_Postion();

            Gameplay_Script_Handler.gsh.rocketButtonInRange.SetActive(false);
            Gameplay_Script_Handler.gsh.fireButtonInRange.SetActive(false);


        }
    }

    /// <summary>
    /// Restores only the minigun rotation and leaves any cached enemy reference in place.
    /// </summary>
    public void miniGun_Default_Postion()
    {
        MiniGun.transform.rotation = trainGunRotation;

    }


}
