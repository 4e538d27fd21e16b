using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera by a random offset that decays by shakeDecay a frame, then puts it back.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float shakeIntensity;
    public float shakeDecay;
    public bool isShakeRunning;

    public void DoShake()
    {
        StartCoroutine(shake());
    }

    IEnumerator shake()
    {
        isShakeRunning = true;
        Vector3 originPosition = transform.position;
        for (float intensity = shakeIntensity; intensity > 0; intensity -= shakeDecay)
        {
            transform.position = originPosition + intensity * new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            yield return null;
        }
        transform.position = originPosition;
        isShakeRunning = false;
    }
}
