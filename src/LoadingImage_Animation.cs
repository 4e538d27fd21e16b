/*
 * Turns this object about Z by rotationSpeed degrees per second, decreasing the angle when
 * counterClock is set and increasing it otherwise, and sets X and Y to zero every frame.
 */
using UnityEngine;

public class LoadingImage_Animation : MonoBehaviour
{

    public bool counterClock;
    public float rotationSpeed;

    void Update()
    {
        if (counterClock)
        {
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - Time.deltaTime * rotationSpeed);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + Time.deltaTime * rotationSpeed);
        }

    }
}
