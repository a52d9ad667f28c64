/*
 * Builds square black textures with a chosen alpha per pixel and checks how Change_Gaussian blurs
 * them with radius 1. Pixel indices are x + y * 9.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TextureFilterTest
    {
        static Texture2D Texture(int size, System.Func<int, float> alpha)
        {
            Texture2D texture = new Texture2D(size, size);
            Color[] pixels = new Color[size * size];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0, 0, 0, alpha(i));
            texture.SetPixels(pixels);
            return texture;
        }

        [Fact]
        public void BlursAlphaWithGaussianWeightsAndKeepsTheSource()
        {
            Engine.Reset();
            new GameObject("Filter").AddComponent<TextureFilter>();
            // A 9 by 9 texture with only the centre pixel (4, 4) opaque.
            Texture2D dot = Texture(9, i => i == 4 + 4 * 9 ? 1 : 0);

            Color[] blurred = TextureFilter.Instance.Change_Gaussian(dot, 1).GetPixels(0);

            // The centre weight per axis is 1/sqrt(2π) ≈ 0.399, so the centre alpha is about
            // 0.159.
            float centre = 1 / Mathf.Sqrt(2 * 3.14159265f);
            Assert.Equal(centre * centre, blurred[4 + 4 * 9].a, 4);
            Assert.Equal(new Color(1, 1, 1, blurred[4 + 4 * 9].a), blurred[4 + 4 * 9]);
            // Alpha spreads three pixels out, to x = 7, but not to x = 8 or to row 0.
            Assert.True(blurred[7 + 4 * 9].a > 0);
            Assert.Equal(0, blurred[8 + 4 * 9].a);
            Assert.Equal(0, blurred[4 + 0 * 9].a);
            // The source texture keeps its single opaque pixel.
            Assert.Equal(1, dot.GetPixels(0)[4 + 4 * 9].a);
            Assert.Equal(0, dot.GetPixels(0)[5 + 4 * 9].a);

            Color[] solid = TextureFilter.Instance.Change_Gaussian(Texture(9, i => 1), 1).GetPixels(0);
            Assert.Equal(1, solid[4 + 4 * 9].a, 2);
            // A solid texture stays about 1 at the centre, but its corner loses more than 0.3.
            Assert.True(solid[0].a < solid[4 + 4 * 9].a - 0.3f);
        }
    }
}
