[System.Serializable]
public class CameraMover : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 offsetVector;

	private float maxPlayerSpeed;

	private float cameraMoveSpeed;

	private float damping;

	public float pauseTimeAtBegin;

	public CameraMover()
	{
		this.maxPlayerSpeed = 50F;
		this.cameraMoveSpeed = 0.5F;
		this.damping = 0.5F;
		this.pauseTimeAtBegin = 3F;
	}

	public void Update()
	{
		// The camera stays still for the first pauseTimeAtBegin seconds of the level.
		if (UnityEngine.Time.timeSinceLevelLoad < this.pauseTimeAtBegin) return;
		UnityEngine.Vector3 velocity = UnityEngine.GameObject.Find("player").rigidbody.velocity;
		float num = UnityEngine.Vector3.Distance(UnityEngine.Vector3.zero, velocity);
		// Speed is normalized to 0..1 and then raised by 0.6, so the offset scales from 0.6x at
		// rest to 1.6x at 50 units per second or faster.
		float num2 = num / this.maxPlayerSpeed;
		if (num2 > 1) num2 = 1;
		num2 += 0.6F;
		UnityEngine.Vector3 vector = UnityEngine.GameObject.Find("player").transform.position + this.offsetVector * num2;
		UnityEngine.Vector3 vector2 = vector - this.transform.position;
		// Each frame closes half the remaining gap per second, which gives an eased follow rather
		// than a hard lock.
		this.transform.Translate(vector2 * (this.cameraMoveSpeed * UnityEngine.Time.deltaTime));
		object obj = null;
		// On the ground the camera looks at CameraLookTarget; in the air it looks at the player
		// itself.
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(UnityEngine.GameObject.Find("player").GetComponent(typeof(PlayerController)), "grounded"))) obj = UnityEngine.GameObject.Find("CameraLookTarget").transform.position;
		else obj = UnityEngine.GameObject.Find("player").transform.position;
		UnityEngine.Quaternion quaternion = UnityEngine.Quaternion.LookRotation((UnityEngine.Vector3)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", obj, this.transform.position));
		this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, quaternion, UnityEngine.Time.deltaTime * this.damping);
	}

	public void Main()
	{
	}
}
