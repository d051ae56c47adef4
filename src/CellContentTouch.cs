using UnityEngine;

public class CellContentTouch : MonoBehaviour
{
}
