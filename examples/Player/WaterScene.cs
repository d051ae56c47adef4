// The start's water: the flood on the GameLogic object and, for WaterFlowShader, the water plane prefab
// (a MeshRenderer with the animated material) that the game's scene would hold.
using UnityEngine;

public static partial class SceneBuilder
{
    /// <summary>Set by a test before its Game scene is built: that scene draws the flood with WaterFlowShader, not sprites.</summary>
    public static bool WaterShader;

    static WaterFlow AddWaterFlow(GameObject logicObject)
    {
        if (!WaterShader)
            return logicObject.AddComponent<WaterFlowSprites>();
        WaterShader = false;
        WaterFlowShader flow = logicObject.AddComponent<WaterFlowShader>();
        flow.waterColor = new Color(0.2f, 0.5f, 1f);
        flow.planePrefab = Prefab("WaterPlane", typeof(MeshRenderer), typeof(WaterAnimation));
        WaterAnimation animation = flow.planePrefab.GetComponent<WaterAnimation>();
        animation.textureFrames1 = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        animation.textureFrames2 = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        return flow;
    }
}
