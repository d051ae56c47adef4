/*
 * Swaps two textures on the material every frame, picking frames from elapsed time.
 */
using UnityEngine;

class WaterAnimation : MonoBehaviour
{
    MeshRenderer meshRenderer;
    public Texture2D[] textureFrames1;
    public Texture2D[] textureFrames2;
    public int animationSpeed = 15;

    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }

    void Update()
    {
        // At speed 15 and 2.5 seconds the index is 37; with 8 frames in each array, frame 5 is
        // shown.
        var index = (int)(Time.time * animationSpeed);
		meshRenderer.material.SetTexture("Texture1", textureFrames1[index % textureFrames1.Length]);
		meshRenderer.material.SetTexture("Texture2", textureFrames2[index % textureFrames2.Length]);
	}
}
