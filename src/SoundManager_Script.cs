using UnityEngine;

/// <summary>
/// Holds the level's other sound effects, which the guns stop while they fire.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public AudioSource[] otherSfx;

    public static SoundManager_Script _instance;

    void Awake()
    {
        _instance = this;
    }

    public void otherSfx_SoundsStop()
    {
        for (int i = 0; i < otherSfx.Length; i++)
        {
            otherSfx[i].Stop();
        }
    }
}
