/// <summary>
/// Plays one checkpoint sample, picked at random, on this object's AudioSource. CheckPoint calls it
/// when a checkpoint is first cleared.
/// </summary>
[System.Serializable]
public class CheckpointSample : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] samples;

	public UnityEngine.Random rand;

	public object spawnTime;

	public CheckpointSample()
	{
	}

	public void Start()
	{
		this.rand = new UnityEngine.Random();
		this.spawnTime = UnityEngine.Time.timeSinceLevelLoad;
	}

	/// <summary>
	/// Each call picks again, so two clears in a row may repeat the same sample.
	/// </summary>
	public void PlaySound()
	{
		// Range's upper bound is exclusive, so every sample in the array can be played.
		int i = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.samples));
		// The clip is assigned before Play, so a sound that is still playing from this source is
		// cut off and replaced.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "clip", this.samples[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.samples, i)]);
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "Play", new object[0], typeof(UnityEngine.MonoBehaviour));
	}

	public void Main()
	{
	}
}
