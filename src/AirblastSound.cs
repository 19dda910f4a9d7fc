[System.Serializable]
public class AirblastSound : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] samples;

	public UnityEngine.Random rand;

	public object spawnTime;

	public AirblastSound()
	{
	}

	public void Start()
	{
		this.rand = new UnityEngine.Random();
		this.spawnTime = UnityEngine.Time.timeSinceLevelLoad;
	}

	public void PlaySound()
	{
		// Unity's integer Range excludes its upper bound, so the index runs from 0 to length - 1
		// and every clip can be chosen.
		int i = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.samples));
		// The clip is assigned before Play so the AudioSource on this object starts the newly
		// picked sample.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "clip", this.samples[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.samples, i)]);
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "Play", new object[0], typeof(UnityEngine.MonoBehaviour));
	}

	public void Main()
	{
	}
}
