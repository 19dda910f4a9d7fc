[System.Serializable]
public class Bullet : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 direction;

	public UnityEngine.GameObject explosionPrefab;

	private int speed;

	public UnityEngine.GameObject soundPrefab;

	public UnityEngine.GameObject explosionSoundPrefab;

	public Bullet() => this.speed = 50;

	public void Start()
	{
		// Velocity is set once at spawn; direction is normalized so the speed is always 50 units
		// per second whatever its length.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(this.GetComponent(typeof(UnityEngine.Rigidbody)), "velocity", this.direction.normalized * this.speed);
		object value = UnityEngine.Object.Instantiate(this.soundPrefab, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
		UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(value, "GetComponent", new object[] {typeof(SamplePlayer)}), "PlaySound", new object[0], typeof(UnityEngine.MonoBehaviour));
	}

	public void FixedUpdate()
	{
	}

	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Layer 12 reflects the projectile: pitch turns by 180 degrees and the x velocity is
		// negated instead of destroying it.
		if (other.gameObject.layer == 12) {
			object value;
			float xnum = this.gameObject.transform.eulerAngles.x + (-180);
			UnityEngine.Vector3 eulerAngles = this.gameObject.transform.eulerAngles;
			eulerAngles.x = xnum;
			this.gameObject.transform.eulerAngles = eulerAngles;
			// Velocity is a struct, so x is changed on a copy and PropagateValueTypeChanges writes
			// that copy back to the Rigidbody.
			value = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", (object)Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.gameObject.GetComponent(typeof(UnityEngine.Rigidbody)), "velocity"), "x"), (object)(-1));
			object target = this.gameObject.GetComponent(typeof(UnityEngine.Rigidbody));
			object target2 = Boo.Lang.Runtime.RuntimeServices.GetProperty(target, "velocity");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(target2, "x", value);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(target, "velocity", target2)});
		} else if (!(other.gameObject.layer == 10) && !(other.gameObject.layer == 11)) {
			UnityEngine.Object.Instantiate(this.explosionPrefab, this.transform.position, UnityEngine.Quaternion.identity);
			other.gameObject.SendMessage("HitWithRocket", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(this.gameObject);
			// The explosion sound spawns only here, where the rocket explodes.
			object value2 = UnityEngine.Object.Instantiate(this.explosionSoundPrefab, this.gameObject.transform.position, UnityEngine.Quaternion.identity);
			UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(value2, "GetComponent", new object[] {typeof(SamplePlayer)}), "PlaySound", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
	}

	public void Main()
	{
	}
}
