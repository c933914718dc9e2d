/*
 * Holds the sprites, description and index a DJ skill button shows when selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuDjSkillsButton : MonoBehaviour {

	public Sprite DjIconSprite;
	public Sprite DjPreviewSprite;
	public string Description;
	public int Index;

	public Button Button;
	public Text Label;
}
