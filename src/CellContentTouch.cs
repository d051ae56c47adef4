using UnityEngine;

/// <summary>
/// Passes taps on a cell's content to the cell, as taps on its candy are.
/// </summary>
public class CellContentTouch : MonoBehaviour
{
	private void OnPress(bool pressed)
	{
		Chain.Touch(GetComponent<CellContent>().cell, pressed);
	}
}
