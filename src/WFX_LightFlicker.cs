/*
 * Toggles the required Light forever, holding each state for about time seconds, counted down
 * frame by frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Light))]
public class WFX_LightFlicker : MonoBehaviour {

	float timer;
	public float time = 0.05f;

	void Start () {
		timer = time;
		StartCoroutine("Flicker");
	}
	
	IEnumerator Flicker () {
		while (true) {
			light.enabled = !light.enabled;
			
			// The do-while gives each state at least one frame, even when time is zero.
			do {
			timer -= Time.deltaTime;	
			yield return null;
			}while (timer > 0) ;	
			
			timer = time;
		}

	}

}
