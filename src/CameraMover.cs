/// <summary>
/// Moves the camera toward a point offset from the object named "player", with an offset that grows
/// with the player's speed. Each frame it also turns the camera toward a look target, easing toward
/// it. Nothing happens until pauseTimeAtBegin seconds after the level loads.
/// </summary>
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
		if (UnityEngine.Time.timeSinceLevelLoad < this.pauseTimeAtBegin) return;
		UnityEngine.Vector3 velocity = UnityEngine.GameObject.Find("player").rigidbody.velocity;
		float playerSpeed = UnityEngine.Vector3.Distance(UnityEngine.Vector3.zero, velocity);
		// The speed ratio is capped at 1 and then raised by 0.6, so the scale runs from 0.6 at
		// rest to 1.6. For example, a speed of 25 gives 0.5 + 0.6 = 1.1.
		float offsetScale = playerSpeed / this.maxPlayerSpeed;
		if (offsetScale > 1) offsetScale = 1;
		offsetScale += 0.6F;
		UnityEngine.Vector3 targetPosition = UnityEngine.GameObject.Find("player").transform.position + this.offsetVector * offsetScale;
		UnityEngine.Vector3 toTarget = targetPosition - this.transform.position;
		// Each frame covers the fraction cameraMoveSpeed * deltaTime of the remaining gap, so the
		// camera slows as it nears the target.
		this.transform.Translate(toTarget * (this.cameraMoveSpeed * UnityEngine.Time.deltaTime));
		object lookTarget = null;
		// While the player's controller reports grounded, the camera aims at CameraLookTarget;
		// otherwise it aims at the player.
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(UnityEngine.GameObject.Find("player").GetComponent(typeof(PlayerController)), "grounded"))) lookTarget = UnityEngine.GameObject.Find("CameraLookTarget").transform.position;
		else lookTarget = UnityEngine.GameObject.Find("player").transform.position;
		UnityEngine.Quaternion lookRotation = UnityEngine.Quaternion.LookRotation((UnityEngine.Vector3)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", lookTarget, this.transform.position));
		this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, lookRotation, UnityEngine.Time.deltaTime * this.damping);
	}

	public void Main()
	{
	}
}
