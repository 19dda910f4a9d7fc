/*
 * Draws ShowableArt on every GUI pass as a label in a fixed 463 by 261 rectangle at screen point
 * (400, 400).
 */
using UnityEngine;

[System.Serializable]
public class SplashImage : MonoBehaviour {
	public Texture2D GameArt;
	public Texture2D DeathArt;
	public Texture2D GoalArt;
	public Texture2D ShowableArt;
	
	public SplashImage() {
	}

	public void OnGUI()
     {
		GUI.Label(new Rect(400, 400, 463, 261), ShowableArt);
	}
	
	public void GameStart()
     {
	}
	
	public void PlayerDeath()
     {
	}
	
	public void LevelComplete()
     {
	}
	
	public void Main() {
	}
}
