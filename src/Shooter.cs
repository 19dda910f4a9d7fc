/*
 * Reads player input each frame and either fires a bullet cloned from bulletMould or triggers an
 * airblast. Fire1 is tried first, then LeftShift, then Fire2 or C, and both bullet keys run
 * identical spawn code. Each action needs shootTimer at or below zero, more than half a second
 * since level load, and controlsEnabled. Each action resets shootTimer, so bullets and airblasts
 * share one cooldown, which Update counts down at its end.
 */
using UnityEngine;

[System.Serializable]
public class Shooter : MonoBehaviour {
	private UnityScript.Lang.Array bullets;
	public GameObject bulletMould;
	public GameObject explosionPrefab;
	public Transform crosshair;
	private bool controlsEnabled;
	private float shootTimer;
	private float shootInterval;
	private float airblastTimer;
	private float airblastInterval;
	private object realShootInterval;
	public GameObject newBullet;
	/// <summary>
	/// shootInterval is the shared cooldown in seconds, because Update lowers shootTimer by
	/// Time.deltaTime.
	/// </summary>
	public Shooter()
     {
		controlsEnabled = true;
		shootTimer = 0F;
		shootInterval = 2;
		airblastTimer = 0F;
		airblastInterval = 2;
	}

	public void Start()
     {
		// Start needs a scene object named crosshair, whose position is the aim point for every
		// bullet.
		crosshair = GameObject.Find("crosshair").transform;
		bullets = new UnityScript.Lang.Array();
	}
	
	public void Update()
     {
		realShootInterval = shootInterval * Time.deltaTime;
		// The half-second guard stops a button held during loading from firing at once.
		if (Input.GetButton("Fire1") && (shootTimer <= 0) && (Time.timeSinceLevelLoad > 0.5f) && controlsEnabled) {
			((PlayerAnimation) GetComponent(typeof(PlayerAnimation))).Shoot();
			// The clone is held as object, so every later access to it goes through late-bound
			// RuntimeServices calls.
			object newBullet = Object.Instantiate(bulletMould);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}), "explosionPrefab", explosionPrefab);
			Vector3 spawnPosition  = GameObject.Find("bulletSpawnPoint").transform.position;
			object bulletTransform  = Boo.Lang.Runtime.RuntimeServices.GetProperty(newBullet, "transform");
			// The clone is placed at the bulletSpawnPoint object's position, which is looked up by
			// name on every shot.
			Boo.Lang.Runtime.RuntimeServices.SetProperty(bulletTransform, "position", spawnPosition);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(newBullet, "transform", bulletTransform) });
			((Transform) Boo.Lang.Runtime.RuntimeServices.GetProperty(newBullet, "transform")).LookAt(crosshair.position);
			// Direction is the crosshair minus the bullet position, built as a negation plus an
			// addition, so a bullet at (1, 2, 0) aiming at (4, 6, 0) gets (3, 4, 0).
			Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}), "direction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(newBullet, "transform"), "position")), crosshair.position));
			((Vector3) Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}), "direction")).Normalize();
			object bulletComponent  = UnityScript.Lang.UnityRuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}, typeof(UnityEngine.MonoBehaviour));
			// direction is a Vector3 value, so this read yields a copy, and zeroing its z and then
			// propagating the change writes it back to the Bullet. This keeps the shot in the XY
			// plane, so (3, 4, 2) becomes (3, 4, 0).
			object bulletDirection  = Boo.Lang.Runtime.RuntimeServices.GetProperty(bulletComponent, "direction");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(bulletDirection, "z", 0);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(bulletComponent, "direction", bulletDirection) });
			shootTimer = shootInterval;
		} else if (Input.GetKey(KeyCode.LeftShift) && (shootTimer <= 0) && (Time.timeSinceLevelLoad > 0.5f) && controlsEnabled) {
			((PlayerAnimation) GetComponent(typeof(PlayerAnimation))).Shoot();
			// LeftShift runs the same spawn steps as Fire1 and is only reached when Fire1 isn't
			// held.
			object newBullet = Object.Instantiate(bulletMould);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}), "explosionPrefab", explosionPrefab);
			Vector3 spawnPosition  = GameObject.Find("bulletSpawnPoint").transform.position;
			object bulletTransform  = Boo.Lang.Runtime.RuntimeServices.GetProperty(newBullet, "transform");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(bulletTransform, "position", spawnPosition);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(newBullet, "transform", bulletTransform) });
			((Transform) Boo.Lang.Runtime.RuntimeServices.GetProperty(newBullet, "transform")).LookAt(crosshair.position);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}), "direction", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(newBullet, "transform"), "position")), crosshair.position));
			((Vector3) Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}), "direction")).Normalize();
			object bulletComponent  = UnityScript.Lang.UnityRuntimeServices.Invoke(newBullet, "GetComponent", new object[] {typeof(Bullet)}, typeof(UnityEngine.MonoBehaviour));
			object bulletDirection  = Boo.Lang.Runtime.RuntimeServices.GetProperty(bulletComponent, "direction");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(bulletDirection, "z", 0);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(bulletComponent, "direction", bulletDirection) });
			shootTimer = shootInterval;
		} else if (Input.GetButton("Fire2") && (shootTimer <= 0) && (Time.timeSinceLevelLoad > 0.5f) && controlsEnabled || Input.GetKey(KeyCode.C) && (shootTimer <= 0) && (Time.timeSinceLevelLoad > 0.5f) && controlsEnabled) {
			((PlayerAnimation) GetComponent(typeof(PlayerAnimation))).Shoot();
			// Setting the shared timer here also blocks bullets for the next shootInterval
			// seconds.
			shootTimer = shootInterval;
			((AirblastSound) gameObject.GetComponent(typeof(AirblastSound))).PlaySound();
			Vector3 airblastPosition  = GameObject.Find("Airblast Position").transform.position;
            // Every collider touching a sphere of radius 8 around the Airblast Position object is
            // a push candidate.
            Collider[] collisions = Physics.OverlapSphere(airblastPosition, 8);
			// Unless PlayerController reports crouching, the player recoils by 20 times the offset
			// from the blast point to Player Center. A center 2 units behind the blast gets a
			// force of 40 away from it.
			if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(GameObject.Find("player").GetComponent(typeof(PlayerController)), "crouching"))) GameObject.Find("player").rigidbody.AddForce((GameObject.Find("Player Center").transform.position - airblastPosition) * 20);
            foreach (Collider col in collisions)
            {
                // This skips entries that Unity treats as destroyed, and colliders without a
                // rigidbody get no push.
                if(col)
                {
                    if (col.rigidbody)
                    {
                        if (col.rigidbody.gameObject.layer == 11) continue;
                    int pushSign  = 0;
                    // A player yaw above 100 degrees makes the sign negative, so the x push
                    // follows the player's facing, not the side the body is on.
                    if ((GameObject.Find("player").transform.eulerAngles.y > 100)) pushSign = -1;
                    else pushSign = 1;
                    Vector3 pushVector  = col.rigidbody.position - airblastPosition;
                    // Making x non-negative first leaves pushSign alone to set the x direction.
                    if (pushVector.x < 0) pushVector = new Vector3(pushVector.x * -1, pushVector.y, pushVector.z);
                    // The offset is capped at length 10. For example, (-3, 4, 0) becomes (3, 4,
                    // 0), length 5, giving a force of (450 times pushSign, 600, 0).
                    if (Vector3.Distance(pushVector, Vector3.zero) > 10) pushVector = pushVector.normalized * 10;
    			    // Force grows with distance from the blast point up to the cap, so a body 2
    			    // units away is pushed five times less than one 10 units away.
    			    col.rigidbody.AddForce(new Vector3(pushVector.x * pushSign, pushVector.y, pushVector.z) * 150);
                    }
                }
            }
		}
		// The countdown also runs on the frame a shot starts, and it may end slightly below zero,
		// which the <= 0 checks accept.
		if (shootTimer > 0) shootTimer -= Time.deltaTime;
	}
	
	public void DisableControls() {
		controlsEnabled = false;
	}
	
	public void EnableControls() {
		controlsEnabled = true;
	}
	
	public void Main() {
	}
}
