/*
 * Pushes the world-curve settings to global shader values at Start and on every frame, so values
 * changed at runtime take effect immediately.
 */
using UnityEngine;

public class ShaderConfig : MonoBehaviour
{
    public float WorldCurveStart, WorldCurveStrength;

    void Start() { ApplyShaderGlobals(); }
    void Update() { ApplyShaderGlobals(); }

    public void ApplyShaderGlobals()
    {
        // Example: WorldCurveStart 0.5 gives BEND_START 500, and WorldCurveStrength 2 gives
        // BEND_STRENGTH 0.002.
        Shader.SetGlobalFloat("BEND_START", WorldCurveStart * 1000);
        Shader.SetGlobalFloat("BEND_STRENGTH", WorldCurveStrength / 1000);
    }
}
