/*
 * Texture helpers. CopyTexture copies every pixel when the source and destination have the same
 * pixel count and throws otherwise. PainTexture paints a colour along 360 rays from a UV point and
 * adds each changed pixel to completedPercentage, then applies the texture once at the end.
 */
using System;
using UnityEngine;

namespace UnityEngine
{
    public static class GraphicsExtensions
    {
        public static void CopyTexture(Texture2D src, Texture2D dst)
        {
            // Only the total pixel count is compared, so a 4×8 source passes into an 8×4
            // destination.
            if (src.height * src.width == dst.height * dst.width)
            {
                var pixels = src.GetPixels();
                dst.SetPixels(pixels);
                dst.Apply();
            }
            else
            {
                throw new Exception("Error while copy the texture(source & destination texture size mismatch).");
            }
        }

        public static void PainTexture(this Texture2D texture, Vector2 texureCord, int brushSize, Color color, ref int completedPercentage)
        {
            var radiusOffset = 0;
            // On the first ray the radius starts at 0, so only the centre is touched. Every later
            // ray walks from brushSize down to 0.
            for (var degree = 0; degree < 360; degree ++)
            {
                for (; radiusOffset >= 0; radiusOffset--)
                {
                    var offsetXComp = (int)(texureCord.x * texture.width + radiusOffset * Mathf.Cos(degree));
                    var offsetYComp = (int)(texureCord.y * texture.height + radiusOffset * Mathf.Sin(degree));
                    // The strict > 0 checks exclude column 0 and row 0. A pixel already in the
                    // colour is skipped, so each pixel counts once.
                    if (offsetXComp > 0 && offsetXComp < texture.width && offsetYComp > 0 && offsetYComp < texture.height && texture.GetPixel(offsetXComp, offsetYComp) != color)
                    {
                        completedPercentage++;
                        texture.SetPixel(offsetXComp, offsetYComp, color);
                    }
                }
                radiusOffset = brushSize;
            }
            texture.Apply();
        }
    }
}
