/*
 * Resizes a texture in place by bilinear interpolation of its own pixels.
 */
using System;
using UnityEngine;

public class TextureScale
{
    //---------------------------------
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] source = tex.GetPixels();
        Color[] result = new Color[newWidth * newHeight];
        int width = tex.width, height = tex.height;
        // Clamps to the last column and row, so x0 + 1 and y0 + 1 at the edge read the edge pixel.
        Color At(int x, int y) => source[Math.Min(y, height - 1) * width + Math.Min(x, width - 1)];
        for (int i = 0; i < result.Length; i++)
        {
            // Maps the first and last output columns onto the first and last source columns;
            // scaling 2 to 200, column 50 samples x = 50 / 199 ≈ 0.251.
            float x = i % newWidth * (width - 1f) / Math.Max(newWidth - 1, 1);
            float y = i / newWidth * (height - 1f) / Math.Max(newHeight - 1, 1);
            int x0 = (int)x, y0 = (int)y;
            Color bottom = Color.Lerp(At(x0, y0), At(x0 + 1, y0), x - x0);
            Color top = Color.Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), x - x0);
            result[i] = Color.Lerp(bottom, top, y - y0);
        }
        tex.Reinitialize(newWidth, newHeight);
        tex.SetPixels(result);
        tex.Apply();
    }
}
