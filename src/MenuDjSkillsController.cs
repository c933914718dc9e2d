/*
 * Lists the DJ skill buttons, marking as equipped the one whose Index matches DJSkillController's
 * current index. Clicking the equipped button only fills the details panel. Clicking any other
 * fills the panel and equips that skill at once, which stores the index, plays a sound and rebinds
 * every button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MenuDjSkillsController : Controller
{
	public Image DjIcon;
	public Image DjPreview;

	public Sprite ButtonEquippedSprite;
	public Sprite ButtonUnequippedSprite;

	public Text DjSkillDescriptionValueLabel;

	public AudioClip EquipAudioClip;

	public MenuDjSkillsButton[] MenuDjSkillsButtons;

	private int currentDjSkillButtonIndex;
	private int currentEquippedSjSkillButtonIndex;

	public override void Initialize()
	{
		InitializeDjSkillsButton ();

		// CheckEquipped has just set this index, so invoking that button opens the equipped
		// skill's details without equipping it again. If no button matches, the field keeps its
		// previous value.
		MenuDjSkillsButtons [currentEquippedSjSkillButtonIndex].Button.onClick.Invoke ();		
	}

	public void InitializeDetailsPanelEquipped (MenuDjSkillsButton menuDjSkillsButton)
	{
		InitializeDetailsPanel (menuDjSkillsButton);
	}

	public void InitializeDetailsPanelUnEquipped (MenuDjSkillsButton menuDjSkillsButton)
	{
		InitializeDetailsPanel (menuDjSkillsButton);
		Equip ();
	}

	private void InitializeDetailsPanel (MenuDjSkillsButton menuDjSkillsButton)
	{
		DjSkillDescriptionValueLabel.text 			= menuDjSkillsButton.Description;
		DjIcon.sprite 				= menuDjSkillsButton.DjIconSprite;
		DjPreview.sprite 			= menuDjSkillsButton.DjPreviewSprite;
		currentDjSkillButtonIndex 	= menuDjSkillsButton.Index;		
	}

	public void Equip ()
	{
		// Uses the index recorded by the last InitializeDetailsPanel call.
		DJSkillController.SetCurrentDjSkillIndex (currentDjSkillButtonIndex);
		Architect.Instance.SoundEffectsController.PlaySoundEffect (EquipAudioClip);
		InitializeDjSkillsButton ();
	}

	public void InitializeDjSkillsButton ()
	{
		for (int i = 0; i < MenuDjSkillsButtons.Length; i++) 
		{
			// Clears the listeners added at runtime so repeated rebuilds don't stack handlers.
			MenuDjSkillsButtons [i].Button.onClick.RemoveAllListeners ();
			CheckEquipped (MenuDjSkillsButtons [i]);
		}
	}

	private void CheckEquipped (MenuDjSkillsButton menuDjSkillsButton)
	{
		if (menuDjSkillsButton.Index == DJSkillController.GetCurrentDjSkillIndex ()) 
		{
			// This is the button's position in the array, which need not equal its Index.
			currentEquippedSjSkillButtonIndex = System.Array.IndexOf (MenuDjSkillsButtons, menuDjSkillsButton);
			InitializeEquipped (menuDjSkillsButton);
		} 
		else 
		{
			InitializeUnEquipped (menuDjSkillsButton);
		}
	}

	private void InitializeEquipped (MenuDjSkillsButton menuDjSkillsButton)
	{
		menuDjSkillsButton.Button.onClick.AddListener (delegate 
		{
			InitializeDetailsPanelEquipped (menuDjSkillsButton);
		});
		menuDjSkillsButton.Button.image.sprite 	= ButtonEquippedSprite;
		menuDjSkillsButton.Label.color 		= Color.white;	
	}

	private void InitializeUnEquipped (MenuDjSkillsButton menuDjSkillsButton)
	{
		menuDjSkillsButton.Button.onClick.AddListener (delegate 
		{
			InitializeDetailsPanelUnEquipped (menuDjSkillsButton);
		});
		menuDjSkillsButton.Button.image.sprite 	= ButtonUnequippedSprite;
		menuDjSkillsButton.Label.color 		= Color.black;	
	}
}
