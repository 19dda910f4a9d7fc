/*
 * Runs the same grow-and-expire effect as Explosion, but with no physics or sound and with tunable
 * fields. The scale starts at startScale on every axis and grows by scaleStep times deltaTime each
 * frame. The object destroys itself after lifeTime seconds of level time.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionMesh : MonoBehaviour {

	public float startScale = 0.4f;
	public float scaleStep = 20.0f;
	public int lifeTime = 2;

	
	private float spawnTime;
	
	private float realScaleStep;
	
	public void Start () {
		
		Vector3 scale = transform.localScale;
		scale.x = startScale;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.y = startScale;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.z = startScale;
		transform.localScale = scale;
		
		spawnTime = Time.timeSinceLevelLoad;
		
	}
	
	public void Update(){
		
		realScaleStep = scaleStep*Time.deltaTime;
		
		Vector3 scale = transform.localScale;
		scale.x = transform.localScale.x+realScaleStep;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.y = transform.localScale.y+realScaleStep;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.z = transform.localScale.z+realScaleStep;
		transform.localScale = scale;
		
		// With the defaults, 0.4 plus 20 per second over about 2 seconds gives a scale near 40.4
		// at removal.
		if ((spawnTime+lifeTime)<Time.timeSinceLevelLoad) Destroy (gameObject);
	}
}
