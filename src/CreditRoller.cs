/// <summary>
/// RollIt is meant to run as a coroutine. It tours the object through eight points with iTween and
/// then sends it back to the starting pose, while creditsRolling flags the tour.
/// </summary>
[System.Serializable]
public class CreditRoller : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform[] points;

	public bool creditsRolling;

	private bool abort;

	private object origPos;

	private object origRot;

	public CreditRoller()
	{
		this.creditsRolling = false;
		this.abort = false;
	}

	public void Update()
	{
	}

	public System.Collections.IEnumerator RollIt()
	{
		this.creditsRolling = true;
		// The pose is stored before the first tween so that the return at the end has something to
		// go back to.
		this.origPos = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		this.origRot = new UnityEngine.Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
		// These change iTween's shared move defaults, so they may affect other moveTo calls as
		// well.
		iTween.moveDefaults["transition"] = "easeInOutCubic";
		iTween.moveDefaults["orientToPath"] = false;
		// The loop always runs eight times, so points needs at least eight entries. Each 8-second
		// move is followed by a 10-second wait, which gives a 2-second pause per point and about
		// 80 seconds in all.
		for (int index = 0; index < 8; index++) {
			iTween.moveTo(this.gameObject, new Boo.Lang.Hash() {{"position",this.points[index].position},{"time",8}});
			iTween.rotateTo(this.gameObject, new Boo.Lang.Hash() {{"rotation",this.points[index].eulerAngles},{"time",8}});
			yield return new UnityEngine.WaitForSeconds(10F);
		}
		iTween.moveTo(this.gameObject, new Boo.Lang.Hash() {{"position",this.origPos},{"time",8}});
		iTween.rotateTo(this.gameObject, new Boo.Lang.Hash() {{"rotation",this.origRot},{"time",8}});
		// The flag clears as soon as the 8-second return tween starts, not when the camera
		// arrives.
		this.creditsRolling = false;
	}

	public void Main()
	{
	}
}
