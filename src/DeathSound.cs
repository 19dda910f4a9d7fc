/// <summary>
/// Holds three pools of clips for one AudioSource. PlaySound plays a random death clip, and
/// PlayFinishSound plays a random finish clip, taken from the highscore pool when highscore is
/// true.
/// </summary>
[System.Serializable]
public class DeathSound : UnityEngine.MonoBehaviour
{
	public UnityEngine.Random rand;

	public UnityEngine.AudioClip[] samples;

	public UnityEngine.AudioClip[] finishHighscoreSamples;

	public UnityEngine.AudioClip[] finishSamples;

	public DeathSound()
	{
	}

	public void Start() => this.rand = new UnityEngine.Random();

	/// <summary>
	/// Picks one of the death samples, each equally likely, and plays it.
	/// </summary>
	public void PlaySound()
	{
		// With an exclusive upper bound, every clip in each array can be picked.
		int i = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.samples));
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "clip", this.samples[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.samples, i)]);
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "Play", new object[0], typeof(UnityEngine.MonoBehaviour));
	}

	public void PlayFinishSound(bool highscore)
	{
		// This index is sized to the highscore pool and is used only in the highscore branch.
		int i = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.finishHighscoreSamples));
		if (highscore) {
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "clip", this.finishHighscoreSamples[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.finishHighscoreSamples, i)]);
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "Play", new object[0], typeof(UnityEngine.MonoBehaviour));
			return;
		}
		// The plain finish pool gets its own index, so the two pools may differ in size.
		int j = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(this.finishSamples));
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "clip", this.finishSamples[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.finishSamples, j)]);
		// Assigning a new clip stops any clip this source was playing.
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(UnityEngine.AudioSource)), "Play", new object[0], typeof(UnityEngine.MonoBehaviour));
	}

	public void Main()
	{
	}
}
