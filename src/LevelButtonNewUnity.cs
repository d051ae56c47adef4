using System;
using UnityEngine;

public class LevelButtonNewUnity : MonoBehaviour
{
	public int levelIndex;
	public Campaign campaign;
	public int subLevelIndex;
	public GameObject textureOnCompleted;
	public GameObject textureOnActive;

	public void SetLevelIndex(int index) { throw new NotImplementedException(); }
}
