/// <summary>
/// A trigger checkpoint. The first entry by a layer-11 object marks it checked, hides the linked
/// object and plays a checkpoint sample; Aktivoi resets it.
/// </summary>
[System.Serializable]
public class CheckPoint : UnityEngine.MonoBehaviour
{
	private bool IsChecked;

	public UnityEngine.GameObject ToruksenNimi;

	public CheckPoint()
	{
	}

	public void Start()
	{
		this.ToruksenNimi.active = true;
	}

	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		// While the checkpoint stays checked, later entries do nothing until Aktivoi is called.
		if ((this.IsChecked == false) && (other.gameObject.layer == 11)) {
			this.CheckCleared();
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(CheckpointSample)), "PlaySound", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
	}

	public void CheckCleared()
	{
		this.IsChecked = true;
		this.ToruksenNimi.active = false; 
	}

	public bool AreYouChecked() => this.IsChecked;

	/// <summary>
	/// Reverses CheckCleared, so the checkpoint can be cleared and heard again.
	/// </summary>
	public void Aktivoi()
	{
		this.IsChecked = false;
		this.ToruksenNimi.active = true;
	}

	public void Main()
	{
	}
}
