using System;
using UnityEngine;

/// <summary>
/// One ruby pack in the shop; a click buys it through the action set.
/// </summary>
public class BuyScreenButton : MonoBehaviour
{
	public bool isPopular;
	public UILabel valueLabel;
	public UILabel priceLabel;
	public UILabel bonusLabel;
	public GameObject popularBadge;

	BuyScreenNew popup;
	BillingProduct item;
	Action<PurchaseKind> action;

	public void SetPopup(BuyScreenNew popup)
	{
		this.popup = popup;
	}

	/// <summary>
	/// The bonus label shows how much more rubies per money the pack gives than the cheapest rate.
	/// </summary>
	public void Init(BillingProduct item, int index, float minValuePerMoney, int buttonCountMax, bool horizontal, int popularId, int additionalBadgeId, int countPerRow, int additionalBonus2Id)
	{
		this.item = item;
		int value = Payments.GetItemValue(item);
		float price = Payments.GetItemPriceFloat(item);
		valueLabel.text = value + " [ruby]";
		priceLabel.text = price.ToString("0.00");
		int bonus = Mathf.RoundToInt((value / price / minValuePerMoney - 1) * 100);
		bonusLabel.text = bonus > 0 ? "+" + bonus + "%" : "";
		isPopular = index == popularId;
		popularBadge.SetActive(isPopular);
	}

	public void SetAction(Action<PurchaseKind> action)
	{
		this.action = action;
	}

	void OnClick()
	{
		Debug.Log(popup.name + ": " + item.id);
		action((PurchaseKind)Enum.Parse(typeof(PurchaseKind), item.id));
	}
}
