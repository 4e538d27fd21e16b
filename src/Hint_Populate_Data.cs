/*
 * Shows a random hint from hint_data in this object's Text every two seconds, but only when the
 * static enableHints is already true when Start runs.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class Hint_Populate_Data : MonoBehaviour
{

    public string[] hint_data;
    public int display_hintNumber;
    public int previousHint;
    public static bool enableHints;

    void Start()
    {
        if (enableHints)
        {
            // -1 matches no index, so the first pick is always displayed.
            previousHint = -1;
            StartCoroutine(showHint());
        }
    }


  
    IEnumerator showHint()
    {
        // A repeat of the hint just shown is drawn again on the next frame.
        display_hintNumber = Random.Range(0, hint_data.Length);

        if (display_hintNumber != previousHint)
        {
            GetComponent<Text>().text = "Hint: " + hint_data[display_hintNumber];
            previousHint = display_hintNumber;
            yield return new WaitForSeconds(2f);
            // Each pass starts a new coroutine instead of looping, so hints keep changing while
            // the object is active.
            StartCoroutine(showHint());
        }
        else
        {
            yield return null;
            StartCoroutine(showHint());
        }

    }

}
