/*
 * Draws WaterFlow's sub-cell water levels into a texture with one pixel per sub-cell, shown on a
 * plane spawned over the board. The flood callbacks only set pixels and raise a flag, and
 * ManualUpdate runs the base simulation, then uploads the texture once if anything changed.
 * ManualStart must run before any update.
 */
using System;
using UnityEngine;

public class WaterFlowShader : WaterFlow
{
    public GameObject planePrefab;
    public Color waterColor;

    Texture2D texture;
    MeshRenderer meshRenderer;
    bool textureChanged;

    public override void ManualStart(int width1, int height1, Func<int, int, bool> isAvailableCallback)
    {
        base.ManualStart(width1, height1, isAvailableCallback);

        // Texture size matches the scaled grid including the border: a 7x9 board gives 54x66
        // pixels.
        texture = new Texture2D(widthScaled, heightScaled);
        texture.wrapMode= TextureWrapMode.Clamp;
        // The centre comes from the board size, for example 3 and 4 for a 7x9 board.
        var cosmos = The.gameLogic.AddChild(planePrefab, Cell.GetTargetPosition(width1/2f-0.5f, height1 / 2f-0.5f));
        cosmos.transform.localScale = new Vector3(width, -height*Cell.height);
        meshRenderer = cosmos.GetComponent<MeshRenderer>();
        meshRenderer.material.mainTexture = texture;
        meshRenderer.material.SetVector("Scale", new Vector4(width, height));

        // Clears every pixel to transparent, then a single Apply uploads the result.
        for (int i = 0; i < widthScaled; i++)
            for (int j = 0; j < heightScaled; j++)
                texture.SetPixel(i, j, new Color(0, 0, 0, 0));
        texture.Apply();
        textureChanged = false;
    }
    
    protected override void FillCellFull(int x, int y)
    {
        texture.SetPixel(x, y, new Color(waterColor.r, waterColor.g, waterColor.b, 1));
        textureChanged = true;
    }

    protected override void FillCellPartially(int x, int y, float t)
    {
        texture.SetPixel(x, y, new Color(waterColor.r, waterColor.g, waterColor.b, t));
        textureChanged = true;
    }

    protected override void OnFilledBigCell(int i, int j)
    {
    }

    /// <summary>
    /// Calling Apply after base.ManualUpdate batches all SetPixel calls of this step into one
    /// upload.
    /// </summary>
    public override void ManualUpdate()
    {
        base.ManualUpdate();
        if (textureChanged)
        {
            texture.Apply();
            textureChanged = false;
        }
    }
}
