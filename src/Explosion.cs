/*
 * On spawn, sets the object's scale to 0.4 on every axis and plays a sound from a spawned prefab.
 * It then pushes each rigidbody within radius with an explosion force and sends it an
 * "ExplosionNear" message carrying its distance from the centre, which Button uses. After that,
 * each frame grows all three axes by 20 units per second. The object is destroyed once more than
 * one second of level time has passed.
 */
using UnityEngine;

[System.Serializable]
public class Explosion : MonoBehaviour {

	public int radius = 100;
	public float power = 1000000000.0f;
	private float startScale = 0.4f;
	private float scaleStep = 20.0f;
	private int lifeTime = 1;
	private float spawnTime;
	private float realScaleStep;
	
	public GameObject soundPrefab;
	
	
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
		
		var explosionPos = transform.position;
		var colliders = Physics.OverlapSphere(explosionPos, radius);
		spawnTime = Time.timeSinceLevelLoad;
		GameObject sound = (GameObject)Instantiate(soundPrefab, gameObject.transform.position, Quaternion.identity);
		
		sound.GetComponent<SamplePlayer>().PlaySound();
		
		foreach (Collider hit in colliders) {
			if (!hit)
				continue;
			
			if (hit.rigidbody) {
				// The 3.0 upward modifier shifts the apparent blast point so bodies are lifted as
				// well as thrown outward.
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
				hit.SendMessage("ExplosionNear", Vector3.Distance(hit.rigidbody.position, explosionPos), SendMessageOptions.DontRequireReceiver);
			}
		}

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
		
		if ((spawnTime+lifeTime)<Time.timeSinceLevelLoad) Destroy (gameObject);
	}
}
