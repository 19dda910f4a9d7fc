/// <summary>
/// Fires a rocket: at Start it sets the rigidbody velocity from the direction and plays a launch
/// sound, and its trigger either reflects the rocket off layer 12 or explodes it on most other
/// layers. For each sound it instantiates a prefab and calls PlaySound on that prefab's
/// SamplePlayer.
/// </summary>
[System.Serializable]
public class Bullet : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 direction;

	public UnityEngine.GameObject explosionPrefab;

	private int speed;

	public UnityEngine.GameObject soundPrefab;

	public UnityEngine.GameObject explosionSoundPrefab;

	/// <summary>
	/// Start uses the speed as a magnitude, so only the direction of the direction field matters: a
	/// length of 3 or of 0.1 gives the same 50 units per second.
	/// </summary>
	public Bullet() => this.speed = 50;

	public void Start()
	{
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.GetComponent(typeof(UnityEngine.Rigidbody)), "velocity", this.direction.normalized * this.speed);
		// The launch sound plays on its own spawned object rather than on the rocket.
		object sound = UnityEngine.Object.Instantiate(this.soundPrefab, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
		UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(sound, "GetComponent", new object[] {typeof(SamplePlayer)}), "PlaySound", new object[0], typeof(UnityEngine.MonoBehaviour));
	}

	public void FixedUpdate()
	{
	}

	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		// On layer 12 the rocket pitch is reduced by 180 degrees and only the x velocity is
		// negated. For example, a velocity of (10, 0, 5) becomes (-10, 0, 5).
		if (other.gameObject.layer == 12) {
			object flippedVelocityX;
			float flippedPitch = this.gameObject.transform.eulerAngles.x - 180;
			UnityEngine.Vector3 eulerAngles = this.gameObject.transform.eulerAngles;
			eulerAngles.x = flippedPitch;
			this.gameObject.transform.eulerAngles = eulerAngles;
			flippedVelocityX = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.gameObject.GetComponent(typeof(UnityEngine.Rigidbody)), "velocity"), "x"), -1);
			object body = this.gameObject.GetComponent(typeof(UnityEngine.Rigidbody));
			object velocity = Boo.Lang.Runtime.RuntimeServices.GetProperty(body, "velocity");
			// The velocity obtained here is a Vector3 value copy, so changing its x leaves the
			// Rigidbody untouched until the next line writes the copy back.
			Boo.Lang.Runtime.RuntimeServices.SetProperty(velocity, "x", flippedVelocityX);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(body, "velocity", velocity)});
		} else if (other.gameObject.layer != 10 && other.gameObject.layer != 11) {
			UnityEngine.Object.Instantiate(this.explosionPrefab, this.transform.position, UnityEngine.Quaternion.identity);
			// DontRequireReceiver lets the rocket hit objects that have no HitWithRocket handler.
			other.gameObject.SendMessage("HitWithRocket", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
			// Destroy takes effect at the end of the frame, so the transform can still be read to
			// place the explosion sound below.
			UnityEngine.Object.Destroy(this.gameObject);
			// The explosion sound spawns only here, where the rocket explodes.
			object explosionSound = UnityEngine.Object.Instantiate(this.explosionSoundPrefab, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
			UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(explosionSound, "GetComponent", new object[] {typeof(SamplePlayer)}), "PlaySound", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
	}

	public void Main()
	{
	}
}
