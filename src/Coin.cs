/*
 * A MonoBehaviour whose Start and Update methods are empty.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
