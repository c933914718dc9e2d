/*
 * Serializable holder for a character's name and four equipment slots, each with an icon array and
 * an item array.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MenuCharacter {
    
    public Sprite[] WeaponIcons;
    public Sprite[] ArmorIcons;
    public Sprite[] AccesoryIcons;
    public Sprite[] CostumeIcons;

    public List<Sprite[]> Icons;

    public Item[] Weapons;
    public Item[] Armors;
    public Item[] Accesories;
    public Item[] Costumes;

    public List<Item[]> Items;

    public string Name;

    public void PopulateIconsList() {

        // Slot order is weapon, armor, accessory, costume in both lists, so one index selects the
        // same slot in Icons and Items.
        Icons = new List<Sprite[]> {
            WeaponIcons, ArmorIcons, AccesoryIcons, CostumeIcons
        };
    }

    public void PopulateItemsList() {

        Items = new List<Item[]> {
            Weapons, Armors, Accesories, Costumes
        };
    }
}
