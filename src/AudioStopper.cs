[System.Serializable]
public class AudioStopper : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Has no behaviour; StopSound is an empty receiver for messages sent by name.
	/// </summary>
	public AudioStopper()
	{
	}
	public void StopSound()
	{
	}
	public void Main()
	{
	}
}
