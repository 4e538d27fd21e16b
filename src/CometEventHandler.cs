/*
 * When a Player-tagged collider enters this trigger, activates the child at index 5 of the level
 * object chosen by selectedLevel_Prefs.
 */
using UnityEngine;

public class CometEventHandler : MonoBehaviour {

	//---------------------------------------------------------------
	// COMET FALL !
	//---------------------------------------------------------------
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.CompareTag ("Player")) {

			Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].transform.GetChild(5).gameObject.SetActive(true);

		}

		
	}

}
