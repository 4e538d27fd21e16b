using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyBullet_Handler : MonoBehaviour
{
		public GameObject simpleExplosion;
		bool once=false;
		// Update is called once per frame
		void Update ()
		{
				// Moves three units per frame, so the bullet's speed depends on the frame rate.
				transform.position += 3 * transform.forward;     //	transform.forward is a vector that contains direction the gameobject is travelling
				
		}
		void OnTriggerEnter(Collider col)
		{
				if(col.transform.CompareTag("Player") && !once)
				{
						once=true;
						
						StartCoroutine(delayedDestroy());
						
				}
		}
		
		IEnumerator delayedDestroy()
		{
				GameObject explosion=Instantiate(simpleExplosion,transform.position,transform.rotation);
				
				
				// The bullet is hidden rather than destroyed, so this coroutine lives on to remove
				// the explosion after four seconds.
				this.GetComponent<MeshRenderer>().enabled=false;
				
				yield return new WaitForSeconds(4);
				
				Destroy(explosion);
				Destroy(this.gameObject);
		}
}
