/*
 * Acts on a menu button's click by its toiminto value: quits through the ScoreKeeper, starts the
 * credit roll on the main camera, or loads the level of that name.
 */
using UnityEngine;

[System.Serializable]
public class MenuNappi : MonoBehaviour {

	// Mitä nappi tekee: levelin nimi, "quit" tai "credits".
	public string toiminto;
	
	public void Klikattu () {
		ScoreKeeper scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
		
		if (toiminto == "quit")
			scoreKeeper.ShutItDown();
		else if (toiminto == "credits")
		{
			CreditRoller creditRoller = GameObject.Find("Main Camera").GetComponent<CreditRoller>();
			// The coroutine is started on the CreditRoller itself, so it runs under that component
			// rather than this button.
			creditRoller.StartCoroutine(creditRoller.RollIt());
		}
		// Vain avattu level käynnistyy.
		else if (object.Equals(scoreKeeper.AmICleared(toiminto), true))
			Application.LoadLevel(toiminto);
	}
}
