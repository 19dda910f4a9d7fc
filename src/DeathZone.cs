/// <summary>
/// A kill trigger. When a layer-11 object enters, it asks the jukebox to play the death sound and
/// sends Death to four scene objects found by name.
/// </summary>
[System.Serializable]
public class DeathZone : UnityEngine.MonoBehaviour
{
	public DeathZone()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.layer == 11) {
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("jukebox").GetComponent(typeof(Jukebox)), "PlayDeathSound", new object[0], typeof(UnityEngine.MonoBehaviour));
			// Each Death message uses DontRequireReceiver, so a target without a Death method is
			// skipped.
			UnityEngine.GameObject.Find("Time Handler").SendMessage("Death", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityEngine.GameObject.Find("player").SendMessage("Death", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityEngine.GameObject.Find("Main Camera").SendMessage("Death", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityEngine.GameObject.Find("CrosshairCamera").SendMessage("Death", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Main()
	{
	}
}
