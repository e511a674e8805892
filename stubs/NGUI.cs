// Stand-in for the NGUI pieces that the game's scripts call.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour { public int width, height; }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UILabel : UIWidget { public string text; public Color color; public float alpha = 1; }
public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// Fixed at 1 here; NGUI's UIRoot computes it from the screen height.
    /// </summary>
    public float pixelSizeAdjustment = 1;
    public static float GetPixelSizeAdjustment(GameObject go) => go.GetComponent<UIRoot>()?.pixelSizeAdjustment ?? (go.transform.parent ? GetPixelSizeAdjustment(go.transform.parent.gameObject) : 1);
}
public static class NGUITools
{
    public static Camera FindCameraForLayer(int layer) => GameObject.all.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && (c.cullingMask & 1 << layer) != 0);
}
