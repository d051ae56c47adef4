using System;
using UnityEngine;

public class BuyScreenButton : MonoBehaviour
{
	public bool isPopular;

	public void SetPopup(BuyScreenNew popup) { throw new NotImplementedException(); }
	public void Init(BillingProduct item, int index, float minValuePerMoney, int buttonCountMax, bool horizontal, int popularId, int additionalBadgeId, int countPerRow, int additionalBonus2Id) { throw new NotImplementedException(); }
	public void SetAction(Action<PurchaseKind> action) { throw new NotImplementedException(); }
}
