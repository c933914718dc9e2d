/*
 * Edits a list of raffle prize names through an input field and a dropdown, and saves them to
 * PlayerPrefs as one string separated by semicolons. The list starts empty on each Start, so
 * inspector entries are discarded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuPrizesController : MonoBehaviour {

    public Text PrizePcsValueLabel;
    public InputField PrizeNameInputField;
    public Dropdown PrizesDropdown;
    public List<string> PrizeNames;
	// Use this for initialization
	void Start ()
    {
        InitializePrizeNames();
        SetPrizesDropdown();
    }
	
    public void RemovePrize()
    {
        if (PrizeNames.Count == 0)
        {
            return;
        }
        // Removes the entry currently selected in the dropdown; the dropdown is rebuilt from the
        // list after every change.
        PrizeNames.RemoveAt(PrizesDropdown.value);
        SetPrizesDropdown();
    }
    public void AddPrize()
    {
        if (PrizeNameInputField.text == string.Empty)
        {
            return;
        }
        PrizeNames.Add(PrizeNameInputField.text);
        SetPrizesDropdown();
        PrizeNameInputField.text = string.Empty;
    }
    private void SetPrizesDropdown()
    {
        PrizesDropdown.ClearOptions();
        PrizesDropdown.AddOptions(PrizeNames);
        PrizesDropdown.RefreshShownValue();
        // Each rebuild selects the first entry again.
        PrizesDropdown.value = 0;
    }
    private void InitializePrizeNames()
    {
        PrizeNames = new List<string>();
    }

    public void SaveChanges()
    {
        PlayerPrefs.SetString("Prize Names", GetPrizeNameStringList());
    }
    public void StartRaffle()
    {
        SaveChanges();
    }
    /// <summary>
    /// Example: "Hat" and "Cup" become "Hat;Cup", and a name containing a semicolon would split
    /// when the string is read back.
    /// </summary>
    private string GetPrizeNameStringList()
    {
        string prizeNames = string.Empty;
        for (int i = 0; i < PrizeNames.Count; i++)
        {
            prizeNames += PrizeNames[i];
            if (i!=PrizeNames.Count-1)
            {
                prizeNames += ";";
            }
        }
        return prizeNames;
    }
}
