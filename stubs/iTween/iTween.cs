// Stand-in for iTween, a Unity plug-in that no registry serves. Own code: moveTo and rotateTo carry
// an object to the given position or rotation over the given "time" in seconds, frame by frame,
// eased as moveDefaults' "transition" says.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable moveDefaults = new Hashtable();
	Vector3 from, to;
	float duration, elapsed;
	bool rotating;

	public static void moveTo(GameObject target, Hashtable args) => Begin(target, false, (Vector3)args["position"], args);
	public static void rotateTo(GameObject target, Hashtable args) => Begin(target, true, (Vector3)args["rotation"], args);

	static void Begin(GameObject target, bool rotating, Vector3 to, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.rotating = rotating;
		tween.from = rotating ? target.transform.eulerAngles : target.transform.position;
		tween.duration = Convert.ToSingle(args["time"]);
		// A rotation takes the shorter way round on each axis.
		if (rotating) to = tween.from + new Vector3(Shortest(to.x - tween.from.x), Shortest(to.y - tween.from.y), Shortest(to.z - tween.from.z));
		tween.to = to;
	}

	static float Shortest(float degrees) => ((degrees % 360) + 540) % 360 - 180;

	static float Ease(float t)
	{
		if (moveDefaults["transition"] as string != "easeInOutCubic") return t;
		return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
	}

	public void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
		Vector3 now = from + (to - from) * Ease(t);
		if (rotating) transform.eulerAngles = now;
		else transform.position = now;
		if (t >= 1) Destroy(this);
	}
}
