/*
 * Tracks a car's health, shows it as a HUD fill fraction, and reacts to damage from applyDamage.
 * At zero health, a Player-tagged car fails the level. Any other car explodes once, is launched
 * upward and destroyed, and the fire and rocket buttons are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarHealthExtension : MonoBehaviour
{
		public float healthLeft;
		public float totalHealth;
		public Image playerSliderHealth;
		public GameObject fires;
		
		public GameObject explosion;
		/// <summary>
		/// Keeps the explosion branch from running again on hits after health has already reached
		/// zero.
		/// </summary>
		bool once=true;
		void OnEnable()
		{
				UpdateHealthBar ();
		}
		public void applyDamage(float damage)
		{
				healthLeft -= damage;
				UpdateHealthBar ();
				
				
				
				if(healthLeft <= 0 && CompareTag("Player"))
				{
						Gameplay_Script_Handler.gsh.level_fail_dailoug();
				}
				else if(healthLeft<=0 && once)
				{
						once=false;
						GameObject _explosion=Instantiate(explosion,transform.position,transform.rotation);
						GetComponent<AudioSource>().Play();
						
						Destroy(_explosion,5);
						
						gameObject.GetComponent<Rigidbody>().AddForce(0,500,0);
						
						Destroy(gameObject,2);
						
						
						// Disabling firing of gun when enemy destroyed..
						GunAutoLook.instance.MiniGun.transform.GetChild(4).GetComponent<MiniGun_FireScript_Handler1>().fireButton_State(false);
						Gameplay_Script_Handler.gsh.fireButtonInRange.SetActive(false);
						Gameplay_Script_Handler.gsh.rocketButtonInRange.SetActive(false);
						
				}
				
				// The 15 threshold is a fixed amount of health, not a share of totalHealth.
				if (healthLeft <= 15) {
						
						if (fires)
								fires.SetActive (true);
				} else {
						
						if (fires)
								fires.SetActive (false);
				}
		}
		
		//---------------------------------------------------------------
		// Updating the player health in HUD !
		//---------------------------------------------------------------
		void UpdateHealthBar()
		{
				// For example, 30 health left of 120 total gives a fill of 0.25.
				if (playerSliderHealth)
						playerSliderHealth.fillAmount = healthLeft / 
						totalHealth;
		}
}
