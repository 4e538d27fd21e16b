/*
 * On spawn, collects every object tagged Enemy, picks the nearest as its target or falls back to
 * the object tagged RocketDistraction, and after a quarter second starts turning toward the target
 * each frame. It moves a fixed distance per frame, not scaled by frame time. On any collision it
 * spawns the explosion prefab, hides itself, and applies damage that depends on the tags of both
 * objects.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Rocket aimed at the closest object tagged Enemy, or flown straight ahead when none is found.
/// </summary>
public class HomingMissile_Launcher : MonoBehaviour
{
    public GameObject closestTarget;
    public GameObject rocketLauncher;
    public GameObject explosion;
    public GameObject noTarget;
    public GameObject target;
    public GameObject[] enemiesInScene;
    GameObject closestEnemy;
    public float velocity;
    public bool enemyFound;

    Vector3 vDirection;
    RaycastHit hit;
    public bool followTarget;

    void Start()
    {
        followTarget = false;
        // With velocity 2, Update moves Clamp(2 + 1, 1, 15) = 3 units along forward each frame.
        velocity = 2f;

        // The enemy list is taken once here, so enemies that appear later are never targeted.
        enemiesInScene = GameObject.FindGameObjectsWithTag("Enemy");

        rocketLauncher = GameObject.FindWithTag("Launcher");

        noTarget = GameObject.FindGameObjectWithTag("RocketDistraction");
        fireRocket();

    }


    IEnumerator delayedFollowTarget()
    {

        yield return new WaitForSeconds(0.25f);
        followTarget = true;

    }
    void Update()
    {

        // Steering needs a real enemy; with none, target stays null and the rocket flies straight
        // even though closestTarget holds the distraction object.
        if (target != null)
        {
            if (followTarget)
            {
                // If the chosen enemy is destroyed, target then compares equal to null under
                // Unity's object check and the rocket goes back to straight flight.
                transform.LookAt(closestTarget.transform);
            }

            transform.position += Mathf.Clamp(velocity + 1f, 1f, 15f) * transform.forward;
        }
        else if (target == null)
        {
            transform.position += Mathf.Clamp(velocity + 1f, 1f, 15f) * transform.forward;

        }
    }
    void fireRocket()
    {
        if (enemiesInScene.Length > 0 && enemiesInScene[0] != null)
        {
            closestTarget = findClosestTarget();
            enemyFound = true;
            target = closestTarget;

        }
        else
        {
            closestTarget = noTarget;
        }

        StartCoroutine(delayedFollowTarget());
    }

    GameObject findClosestTarget()
    {
        // Starting at infinity lets the first non-null enemy win; a later one replaces it only
        // when strictly closer, so ties keep the earlier one.
        float closestDistance = Mathf.Infinity;
        foreach (GameObject enemy in enemiesInScene)
        {
            if (enemy != null && Vector3.Distance(enemy.transform.position, transform.position) < closestDistance)
            {
                closestDistance = Vector3.Distance(enemy.transform.position, transform.position);
                closestEnemy = enemy;
            }
        }
        return closestEnemy;
    }



    void OnCollisionEnter(Collision col)
    {
        followTarget = false;
        // An Enemy hit first gets CharacterDamage damage and then the explosion; any other hit
        // only explodes.
        if (col.transform.CompareTag("Enemy"))
        {

            ApplyDamage(col.gameObject);
            CreateExplosion();
        }
        else
        {
            CreateExplosion();
        }

        // Car damage by tag: a Rocket hitting the Player deals 2 to 5, and one hitting an Enemy
        // that has CarHealthExtension deals 200 to 220, in addition to the call above.
        if (col.transform.tag == "Player" && transform.tag == "Rocket")
        {
            col.gameObject.GetComponent<CarHealthExtension>().applyDamage(Random.Range(2f, 5f));
        }
        else if (col.transform.tag == "Enemy" && transform.tag == "Rocket" && col.gameObject.GetComponent<CarHealthExtension>())
        {
            col.gameObject.GetComponent<CarHealthExtension>().applyDamage(Random.Range(200f, 220f));
        }
    }
    void ApplyDamage(GameObject enemy)
    {

        if (enemy.GetComponent<CharacterDamage>())
        {

            // The int overload of Random.Range excludes its maximum, so the damage is 100 to 199,
            // with the player robot passed as the source.
            enemy.GetComponent<CharacterDamage>().ApplyDamage(Random.Range(100, 200), Vector3.zero,
                                                                         Vector3.zero,
                                                                         Gameplay_Script_Handler.gsh.playerRobot.transform, true, false);
        }
        Debug.Log(enemy + "    Damage");


    }
    void CreateExplosion()
    {
        GameObject eff = Instantiate(explosion, transform.position, transform.rotation);
        GetComponent<AudioSource>().Play();

        // The rocket is hidden and stops colliding instead of being destroyed so its explosion
        // sound can play; it and the effect are removed after 5 seconds.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.GetComponent<Collider>().enabled = false;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Destroy(eff, 5.0f);
        Destroy(gameObject, 5.0f);
    }

    public void DestroyGameobject()
    {
        Destroy(gameObject);
    }
}
