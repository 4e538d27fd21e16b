/*
 * Drives a minigun's firing effects each frame from one flag, gunStartFiring, which
 * fireButton_State sets. While the flag is true, LateUpdate does several things: it spins the
 * barrel, enables the tracer particle emission, keeps a light camera shake going, plays the audio
 * source and shows the muzzle mesh. It also starts one self-repeating coroutine that drops a spent
 * shell every 0.1 seconds. When the flag goes false, LateUpdate stops the audio and hides the
 * muzzle and tracers, and the shell loop ends on its next tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGun_FireScript_Handler2 : MonoBehaviour {

    //This script is for the Robot's miniGun to be fired when the boss Fight starts
    public GameObject miniGun_FrontSideRotator;
    public GameObject emptyShellSpawn_location, emptyshells;
    public GameObject bulletTracer;
    public GameObject emptyShellSpawn_locationForGun2;
    public GameObject fireParticle;

    public float customFire_delay;
    public float barrelRotationSpeed;
    public bool firing;
    public bool stopping;

    private float healthOfEnemy = 1;
    private int layerMask = 8192;
    private Vector3 dummy = Vector3.zero;

    ParticleSystem pst;

    public bool gunStartFiring;
    private bool once;
    public Transform startPosition;

    public static MiniGun_FireScript_Handler2 instance;

    public GameObject greenCrossHair, redCrossHair;
    public ShakeCamera cam;

    public Material playerMat;
    public bool gunOne;
    Color temp;

    bool isTargetLocked;
    bool onceAgain;

    Transform newTarget;

    public Transform ParentTransform;
    public float radius;
    public Transform robotObject;
    public int yOffsetForRaycast;
    public LayerMask searchLayer;

    // Use this for initialization
    void Start() {

        // Only the first instance to start becomes the static reference.
        if(instance == null)
        {
            instance = this;
        }
        pst=bulletTracer.GetComponent<ParticleSystem>();
    }

    IEnumerator scanTarget()
    {
        yield return new WaitForSeconds(.5f);
        onceAgain = false;
        isTargetLocked = true;
    }

    void LateUpdate()
    {
        if (gunStartFiring)
        {
            fireBarrel_Rotation();

            firing = true;
            stopping = false;
            // once keeps the shell coroutine from being restarted every frame. It is reset when
            // firing stops, so each new burst starts exactly one loop.
            if (!once)
            {
                once = true;
                StopCoroutine("spawnEmptyBullets");
                StartCoroutine("spawnEmptyBullets");
            }

            var emission = pst.emission;
            emission.enabled = true;

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.otherSfx_SoundsStop();
            }

            // A shake is requested only when none is running, so a long burst keeps shaking
            // without restarting it each frame.
            if (!cam.isShakeRunning)
            {
                cam.shakeIntensity = .001f;
                cam.DoShake();
            }

            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();

            }
            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        }
        else if (!gunStartFiring)
        {
            newTarget = null;
            once = false;
            firing = false;
            stopping = true;

            GetComponent<AudioSource>().Stop();

            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            var emission = pst.emission;
            emission.enabled = false;
        }


    }

    IEnumerator spawnEmptyBullets()
    {
        yield return new WaitForSeconds(.1f);
        // This is checked after the wait, so no shell spawns if firing stopped during the 0.1
        // second delay.
        if (firing)
        {
            if (gunOne)
            {
                Instantiate(emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
            }
            else
            {
                Instantiate(emptyshells, emptyShellSpawn_locationForGun2.transform.position, emptyShellSpawn_locationForGun2.transform.rotation);
            }
            StartCoroutine("spawnEmptyBullets");
        }
    }

    public void fireButton_State(bool fire)
    {
        if(fire)
        {
            gunStartFiring = true;
        }
        else
        {
            gunStartFiring = false;
        }
    }

    void ApplyDamage(GameObject enemyObject)
    {
        if (gunStartFiring)
        {
            // Damage is a random integer from 3 to 7, because the int overload of Random.Range
            // excludes its upper bound.
            enemyObject.GetComponent<CharacterDamage>().
                ApplyDamage(UnityEngine.Random.Range(3, 8), Vector3.zero, Vector3.zero, Gameplay_Script_Handler.gsh.playerRobot.transform, true, false, null, 0f);

        }      
    }
   
    void fireBarrel_Rotation()
    {
        // The barrel turns barrelRotationSpeed degrees per second about local Z, independent of
        // frame rate.
        miniGun_FrontSideRotator.transform.Rotate(0, 0, Time.deltaTime * barrelRotationSpeed);

    }

    private void spawnParticle(Transform obj, Vector3 pos)
    {
        GameObject fire = Instantiate(fireParticle, pos, obj.rotation);

        // The effect is removed one second after it spawns.
        Destroy(fire, 1);
    }
}
