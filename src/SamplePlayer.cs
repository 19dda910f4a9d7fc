/*
 * Plays a random clip from samples on its AudioSource when PlaySound is called, and destroys its
 * object 10 seconds after Start.
 */
using System;

[Serializable]
public class SamplePlayer : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] samples;
	public UnityEngine.Random rand;
	public object spawnTime;
	public void  Start ()
	{
		rand = new UnityEngine.Random();
		spawnTime = UnityEngine.Time.timeSinceLevelLoad;
	}
	
	public void  Update ()
	{
		if ((UnityEngine.Time.timeSinceLevelLoad > (float)spawnTime + 10))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public void  PlaySound ()
	{
		// The integer upper bound is exclusive, so three clips give an index from 0 to 2.
		int index = UnityEngine.Random.Range(0, samples.Length);
		((UnityEngine.AudioSource)gameObject.GetComponent(typeof(UnityEngine.AudioSource))).clip = samples[index];
        ((UnityEngine.AudioSource)gameObject.GetComponent(typeof(UnityEngine.AudioSource))).Play();
	}
}
