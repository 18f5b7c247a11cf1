/*
 * For a tenth of a second after it starts, reloads the current level if it touches a
 * GenCollision-tagged trigger, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenCollisionChecker : MonoBehaviour {

	public IEnumerator  Start ()
    {
        yield return new WaitForSeconds (0.1f);
        Destroy (gameObject);
	}
	
	public void  OnTriggerEnter ( Collider  Check  ){
        if (Check.gameObject.tag == "GenCollision") {
			Application.LoadLevel (Application.loadedLevel);
		}
	}

}
