/*
 * Makes an object bob up and down around its starting height. Start records that height and picks
 * a random direction and two random turn distances. Each frame, CheckDirection flips the direction
 * once the object is beyond one of those distances above or below the start, and Update then
 * shifts it by vauhti.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MineFloater : MonoBehaviour
{
	Vector3 alkuSijainti;
	public bool suuntaYlos = false;
	public float kaanneKohta = 20;
	public float kaanneKohtaYlos = 20;
	public float vauhti = 0.1f;
	public int sattuma;

	public void Start()
	{
		alkuSijainti = gameObject.rigidbody.transform.position;
		// The int overload of Random.Range excludes its upper bound, so sattuma is 0 or 1, giving
		// an even chance of either starting direction.
		sattuma = UnityEngine.Random.Range(0, 2);
		print("Satunnaisluku oli " + sattuma + " ja tten suuntaYlos on " + suuntaYlos);
		if (sattuma >= 1)
		{
			suuntaYlos = true;
		}
		else
		{
			suuntaYlos = false;
		}
		
		kaanneKohta = UnityEngine.Random.Range(0, 15);
		kaanneKohtaYlos = UnityEngine.Random.Range(0, 15);
	}

	public void Update()
	{
		// The direction is checked before moving, so a mine turns on the frame after passing
		// kaanneKohta above or kaanneKohtaYlos below its start.
		CheckDirection();
		if (suuntaYlos)
		{
			float newHeight = gameObject.rigidbody.transform.position.y + vauhti;
			Vector3 move = gameObject.rigidbody.transform.position;
			move.y = newHeight;
			gameObject.rigidbody.transform.position = move;
		}
		else if (!suuntaYlos)
		{
			float newHeight = gameObject.rigidbody.transform.position.y - vauhti;
			Vector3 move = gameObject.rigidbody.transform.position;
			move.y = newHeight;
			gameObject.rigidbody.transform.position = move;
		}
	}

	public void CheckDirection()
	{
		if (gameObject.transform.position.y - alkuSijainti.y > kaanneKohta)
		{
			suuntaYlos = false;
		}
		else if  (alkuSijainti.y - gameObject.transform.position.y > kaanneKohtaYlos)
		{
			suuntaYlos = true;
		}
	}
}
