/*
 * When the object starts, plays the chillin animation once, set to loop at half speed.
 */
using UnityEngine;

[System.Serializable]
public class MenuPlayerAnimation : MonoBehaviour {
    public MenuPlayerAnimation()
    {
    }

    public void Start()
    {
       
        animation["chillin"].wrapMode = WrapMode.Loop;
        animation["chillin"].speed = 0.5f;
        animation.Play("chillin");
    }

    public void Update ()
    {
	}
	
	public void Main () {}
}
