/*
 * Holds each band role's costume data, preview sprites and icon sprites, and groups them on demand
 * into lists in a fixed order: bassist, vocalist, lead guitarist, drummer. A character index is
 * the position in that order and picks the role, and a costume index then picks an entry within
 * that role. The lists are built lazily by the Populate methods, and the getters read from them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CostumeInventoryList : ScriptableObject
{
	public Sprite[] BassistCostumePreviews;
	public Sprite[] VocalistCostumePreviews;
	public Sprite[] LeadGuitaristCostumePreviews;
	public Sprite[] DrummerCostumePreviews;

	public Costume[] BassistCostumes;
	public Costume[] VocalistCostumes;
	public Costume[] LeadGuitaristCostumes;
	public Costume[] DrummerCostumes;

	public List<Sprite[]> CostumePreviews;

	public CostumeIcon BassistCostumeIcon;
	public CostumeIcon VocalistCostumeIcon;
	public CostumeIcon GuitaristCostumeIcon;
	public CostumeIcon DrummerCostumeIcon;

	public List<CostumeIcon> CostumeIcons;

	public List<Costume[]> Costumes;

	public void PopulateLists()
	{
		PopulateCostumeIcons();
		PopulateCostumes();
		PopulatePreviews();
	}

	public Sprite GetIcon(Costume costume)
	{
		// Builds the icon list if it is missing, so, for example, a costume with CharacterIndex 2
		// and CostumeIndex 1 resolves to GuitaristCostumeIcon.Icons[1].
		PopulateCostumeIcons();

		return CostumeIcons[costume.CharacterIndex].Icons[costume.CostumeIndex];
	}

	public void PopulateCostumeIcons()
	{
		if (CostumeIcons == null || CostumeIcons.Count == 0)
		{
			CostumeIcons = new List<CostumeIcon>();

			CostumeIcons.Add(BassistCostumeIcon);
			CostumeIcons.Add(VocalistCostumeIcon);
			CostumeIcons.Add(GuitaristCostumeIcon);
			CostumeIcons.Add(DrummerCostumeIcon);
		}
	}

	public void PopulateCostumes()
	{
		// Only a null list triggers a rebuild, so an existing list, even an empty one, is kept as
		// it is.
		if (Costumes != null) return;
		Costumes = new List<Costume[]>();
		Costumes.Add(BassistCostumes);
		Costumes.Add(VocalistCostumes);
		Costumes.Add(LeadGuitaristCostumes);
		Costumes.Add(DrummerCostumes);
	}

	public void PopulatePreviews()
	{
		if (CostumePreviews != null) return;
		CostumePreviews = new List<Sprite[]>();
		CostumePreviews.Add(BassistCostumePreviews);
		CostumePreviews.Add(VocalistCostumePreviews);
		CostumePreviews.Add(LeadGuitaristCostumePreviews);
		CostumePreviews.Add(DrummerCostumePreviews);
	}

	public Sprite GetPreview(int characterType, int costumeIndex)
	{
		// The preview list is not built here, so PopulatePreviews or PopulateLists must already
		// have run.
		return CostumePreviews[characterType][costumeIndex];
	}

	public Costume[] GetCostumes(int characterType)
	{
		// Builds all three grouped lists, which also makes a later GetPreview call work.
		PopulateLists();
		return Costumes[characterType];
	}

}

[System.Serializable]
public class CostumeIcon
{
	public Sprite[] Icons;
}
