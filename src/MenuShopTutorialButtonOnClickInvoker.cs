/*
 * Before forwarding the click, asks the shop controller to buy the item on the assigned equipment
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuShopTutorialButtonOnClickInvoker : ButtonOnClickInvoker
{
    public EquipmentShopPanel EquipShopPanel;
    public ShopController ShopController;
    
	public override void OnClick()
	{
        ShopController.BuyItem(EquipShopPanel);
        base.OnClick();
    }
}
