/*
 * UI Image subclass whose mesh override only calls the base Image version.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadableImage : Image {

	protected override void OnPopulateMesh (Mesh m) {
		base.OnPopulateMesh (m);
	}
}
