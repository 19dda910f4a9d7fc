/*
 * When the player's speed exceeds velocityTreshold, this spawns a random textPrefabs clone here,
 * pulls it toward this object and lights Text Light. A new text can only appear after cooldown
 * seconds, and the light goes off once the timer runs out.
 */
using UnityEngine;

[System.Serializable]
public class TextProjector : MonoBehaviour {
	public GameObject[] textPrefabs;
	private float velocityTreshold;
	private float cooldown;
	private float cooldownTimer;
	private GameObject currentText;
	private float textSpeed;
	public TextProjector()
     {
		velocityTreshold = 100F;
		cooldown = 5F;
		cooldownTimer = 0F;
		textSpeed = 1000000F;
	}
	public void Start()
     {
		GameObject.Find("Text Light").light.intensity = 0;
		for (int i = 0; i < textPrefabs.Length; i++) {
			// Every prefab is put on layer 9 up front, so every clone starts on that layer.
			textPrefabs[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(textPrefabs, i)].layer = 9;
		}

	}
	
	public void Update()
     {
		GameObject player  = GameObject.Find("player");
		if (Vector3.Distance(Vector3.zero, player.rigidbody.velocity) > velocityTreshold && (cooldownTimer <= 0))
        {
			DisplayNewText();
			GameObject.Find("Text Light").light.intensity = 5;
		}
		// Velocity is ten times the gap, so a text 2 units away moves at 20 units per second.
		if (currentText) currentText.rigidbody.velocity = (transform.position - currentText.rigidbody.position) * 10;
		// Dividing by timeScale counts the cooldown in unscaled time, so at timeScale 0.5 it still
		// lasts about 5 real seconds.
		if (cooldownTimer > 0) cooldownTimer -= Time.deltaTime / Time.timeScale;
        else GameObject.Find("Text Light").light.intensity = 0;
	}
	
	public void DisplayNewText()
     {
		int index  = Random.Range(0, UnityScript.Lang.Extensions.get_length(textPrefabs));
		currentText = (GameObject) Object.Instantiate(textPrefabs[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(textPrefabs, index)], transform.position, Quaternion.Euler(transform.eulerAngles));
		cooldownTimer = cooldown;
	}
	
	public void Main() {
	}
}
