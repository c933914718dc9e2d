/*
 * Each frame, checks whether the referenced hit points are at maximum and ends the event the first
 * time they are.
 */
using UnityEngine;

public class BassHealthListenerEventEnder:InGameEventEnder {

	public CharacterHitPoint BassCharacterHitPoint;

	private bool eventEnded = false;

	private void Update(){

		if(this.BassCharacterHitPoint.CurrentLife == this.BassCharacterHitPoint.MaxLife && !this.eventEnded){
			this.EndEvent();
			// Stops EndEvent from running again on later frames while life stays at maximum.
			this.eventEnded = true;
		}
	}

}
