/*
 * Every 12 seconds of scaled time, toggles a flame trap. It switches the death zone and the
 * particle emission off together, or back on together, and keeps flameOn in step with them.
 */
using UnityEngine;

[System.Serializable]
public class FlamerTurnerOffer : MonoBehaviour {

	private float resetTimer = 0;
	
	public bool flameOn = true;
	public GameObject deathzone;
	public GameObject emitter;
	

	public void Start () {

	}

	public void Update () {
		
		// deltaTime already scales with timeScale, so this counts scaled time.
		resetTimer += Time.deltaTime;
		
		if (resetTimer > 12) {
			ToggleFlamer();
			resetTimer = 0;
		}
	}
	
	public void ToggleFlamer() {
			
		print("Toggling!");
		
		// The death zone and the particles flip together, so the visible flame and the lethal zone
		// stay in step.
		if (flameOn == true){
			
			flameOn = false;
			
			deathzone.SetActiveRecursively(false);
			((ParticleEmitter)emitter.GetComponent("ParticleEmitter")).emit = false;
			
		}
		
		
		else if (flameOn == false){
			
			flameOn = true;
			deathzone.SetActiveRecursively(true);
			((ParticleEmitter)emitter.GetComponent("ParticleEmitter")).emit = true;
			

		}
		

	}
}
