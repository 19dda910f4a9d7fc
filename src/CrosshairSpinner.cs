/// <summary>
/// At Start, sets the "spin" animation to loop at a fifth of its normal speed and plays it.
/// </summary>
[System.Serializable]
public class CrosshairSpinner : UnityEngine.MonoBehaviour
{
	public CrosshairSpinner()
	{
	}

	public void Start()
	{
		this.animation["spin"].speed = 0.2F;
		this.animation["spin"].wrapMode = UnityEngine.WrapMode.Loop;
		this.animation.Play("spin");
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
