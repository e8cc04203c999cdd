// Stand-in for the 2DxFX sprite shader effects, written for this project: nothing is drawn, so
// each effect is a plain component with the fields that the games set.
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
    public float _OutLineSpread = 0.004f;
}

public class _2dxFX_ColorChange : MonoBehaviour
{
}

public class _2dxFX_ColorRGB : MonoBehaviour
{
    public float _ColorR = 1f;
    public float _ColorG = 1f;
    public float _ColorB = 1f;
    public float _Alpha = 1f;
}
