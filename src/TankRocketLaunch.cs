using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy tank's turret: fires a rocket while delay is set, then sets it again after fireDelay.
/// </summary>
public class TankRocketLaunch : MonoBehaviour
{
    public bool delay;
    public GameObject rocket;
    public GameObject rocketSpawn_Point;
    public float fireDelay;

    public void tankFire()
    {
        delay = false;
        Instantiate(rocket, rocketSpawn_Point.transform.position, transform.rotation);
        StartCoroutine(reloadRocket());
    }

    IEnumerator reloadRocket()
    {
        yield return new WaitForSeconds(fireDelay);
        delay = true;
    }
}
