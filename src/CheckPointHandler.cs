/// <summary>
/// Keeps a list of checkpoint objects, filled at Start from the "checkpoint" tag and changed later
/// by the add and clear methods. Pressing R calls Aktivoi on each one. AreWeReady reports whether
/// all of them are checked.
/// </summary>
[System.Serializable]
public class CheckPointHandler : UnityEngine.MonoBehaviour
{
	public UnityScript.Lang.Array checkPoints;

	public CheckPointHandler()
	{
	}

	public void Start()
	{
		this.BuildCheckpoints();
	}


	public void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.R)) {
			UnityEngine.GameObject checkPoint;
			System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.checkPoints);
			while (iterator.MoveNext()) {
				checkPoint = (UnityEngine.GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(iterator.Current, typeof(UnityEngine.GameObject));
				// The component is looked up by name and Aktivoi is called late-bound, so every
				// listed object needs a CheckPoint component.
				UnityScript.Lang.UnityRuntimeServices.Invoke(checkPoint.GetComponent("CheckPoint"), "Aktivoi", new object[0], typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Update(iterator, checkPoint);
			}
		}
	}

	public void ClearArray()
	{
		this.checkPoints.Clear();
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Koko nyt ", this.checkPoints.length));
	}

	public int GiveLength() => this.checkPoints.length;

	public void BuildCheckpoints()
	{
		// The tag search runs only here, so a checkpoint created later has to be added through
		// AddToCheckpoints.
		this.checkPoints = (UnityScript.Lang.Array)UnityEngine.GameObject.FindGameObjectsWithTag("checkpoint");
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Koko nyt ", this.checkPoints.length));
	}

	/// <summary>
	/// Empties the list the same way ClearArray does, but prints no size.
	/// </summary>
	public void ResetCheckpoints() => this.checkPoints.Clear();

	public void AddToCheckpoints(UnityEngine.GameObject other)
	{
		this.checkPoints.Add(other);
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Koko nyt ", this.checkPoints.length));
	}

	/// <summary>
	/// Returns false as soon as any entry's CheckPoint reports unchecked and skips null entries. An
	/// empty list, or one that holds only nulls, gives true.
	/// </summary>
	public bool AreWeReady()
	{
		UnityEngine.MonoBehaviour.print("yo");
		int index = 0;
		if (index < this.checkPoints.length) {
			do {
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.checkPoints[index], null)) {
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(this.checkPoints[index], "GetComponent", new object[] {typeof(CheckPoint)}), "AreYouChecked", new object[0]), false)) return false;
				}
				index = checked(index + 1);
			} while (index < this.checkPoints.length);
		}
		return true;
	}

	public void Main()
	{
	}
}
