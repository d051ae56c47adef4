/*
 * Sets up a linked level button from values set on this object: when Start runs, it may set depth
 * from height, renames the object, and copies indices and fallback textures into the button before
 * calling SetLevelIndex. Visibility callbacks turn the button's object on and off.
 */
using UnityEngine;

public class LevelButtonNewLoaderUnity : MonoBehaviour
{
    public int levelIndex;
    public Campaign campaign;
    public int subLevelIndex;
    public GameObject textureOnCompleted;
    public GameObject textureOnActive;
    public int designIndex;
    public LevelButtonNewUnity levelButton;

    private void UpdatePrefabName()
    {
        // A non-positive subLevelIndex drops the suffix; campaign 2, level 5, sub 3 gives
        // "LevelButtonLoaderUnity2-5_3".
        if (subLevelIndex > 0)
            transform.name = "LevelButtonLoaderUnity" + (int)campaign + "-" + levelIndex + "_" + subLevelIndex;
        else
            transform.name = "LevelButtonLoaderUnity" + (int)campaign + "-" + levelIndex;
    }

    void Start()
    {
        UpdateLevelButton();
    }

    void OnBecameVisible()
    {
        NGUITools.SetActive(levelButton.gameObject, true);
    }

    void OnBecameInvisible()
    {
        NGUITools.SetActive(levelButton.gameObject, false);
    }

    internal void UpdateLevelButton()
    {
        if ((int)WorldMapLogic.GetInstance().CampaignsMap.mapVolume == 0)
        {
            // Depth follows height only when mapVolume casts to 0: y 250 gives z 2.5.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y / 100f);
        }

        UpdatePrefabName();

        if (levelButton != null)
        {
            levelButton.levelIndex = levelIndex;
            levelButton.campaign = campaign;
            levelButton.subLevelIndex = subLevelIndex;

            // Textures already on the button are kept; only null ones are filled.
            if (levelButton.textureOnCompleted == null)
            {
                levelButton.textureOnCompleted = textureOnCompleted;
            }

            if (levelButton.textureOnActive == null)
            {
                levelButton.textureOnActive = textureOnActive;
            }

            // Runs last, after indices and textures are copied.
            levelButton.SetLevelIndex(levelIndex);
        }
    }
}
