/// <summary>
/// Restores the "Dynamic Objects" group to its starting state. Start keeps a hidden copy, and on R
/// the live group is destroyed, the copy takes its place, and a new hidden copy is made from it for
/// the next reset.
/// </summary>
[System.Serializable]
public class DynamicObjectReturner : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject currentSet;

	private UnityEngine.GameObject backup;

	public DynamicObjectReturner()
	{
	}

	public void Start()
	{
		this.currentSet = UnityEngine.GameObject.Find("Dynamic Objects");
		// The copy is taken in Start, so it records the group's state at level start.
		this.backup = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.currentSet);
		// The true argument includes children that are already inactive, so every mesh renderer's
		// object in the copy is switched off, not only the visible ones.
		UnityEngine.Component[] meshRenderers = this.backup.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer), true);
		UnityEngine.Component meshRenderer = null;
		int index = 0;
		int length = meshRenderers.Length;
		if (index < length) {
			do {
				meshRenderer = meshRenderers[index];
				meshRenderer.gameObject.active = false;
				index = checked(index + 1);
			} while (index < length);
		}
		this.backup.active = false;
	}

	public void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.R)) this.ReturnObjects();
	}

	public void ReturnObjects()
	{
		UnityEngine.MonoBehaviour.print("Ohi on.");
		UnityEngine.Object.Destroy(this.currentSet);
		// The stored copy is shown again, root first and then each mesh renderer object, because
		// those objects were switched off one by one.
		this.backup.active = true;
		UnityEngine.Component[] meshRenderers = this.backup.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer), true);
		UnityEngine.Component meshRenderer = null;
		int index = 0;
		int length = meshRenderers.Length;
		if (index < length) {
			do {
				meshRenderer = meshRenderers[index];
				meshRenderer.gameObject.active = true;
				index = checked(index + 1);
			} while (index < length);
		}
		// The restored group becomes the live one, and later resets copy it.
		this.currentSet = this.backup;
		// The next backup is cloned right away, before the restored objects can move, so it
		// matches the starting state. Without this step a second reset would have no untouched
		// copy.
		this.backup = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.currentSet);
		this.backup.active = false;
		UnityEngine.Component[] backupRenderers = this.backup.GetComponentsInChildren(typeof(UnityEngine.MeshRenderer), true);
		UnityEngine.Component backupRenderer = null;
		int backupIndex = 0;
		int backupLength = backupRenderers.Length;
		if (backupIndex < backupLength) {
			do {
				backupRenderer = backupRenderers[backupIndex];
				backupRenderer.gameObject.active = false;
				backupIndex = checked(backupIndex + 1);
			} while (backupIndex < backupLength);
		}
		this.backup.active = false;
	}

	public void Main()
	{
	}
}
