using UnityEngine;

public class StadiumWobble : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Offset is random per start, so each visit wobbles in a different direction; pingPong
		// keeps it looping.
		iTween.PunchPosition(gameObject, iTween.Hash(
			"amount", Random.insideUnitSphere*5f,
			"time", 20f,
			"looptype", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
