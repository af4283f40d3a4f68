// Stand-in for the SpriteFontX text library (GDI+ glyphs drawn through an XNA SpriteBatch). It makes
// no glyphs and draws nothing: drawing only checks that the batch is between Begin and End.
using System;
using Font = System.Drawing.Font;
using System.Drawing.Text;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class SpriteFontX
    {
        public SpriteFontX(string fontName, float size, GraphicsDeviceManager graphics, TextRenderingHint hint)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
        }

        public SpriteFontX(Font font, GraphicsDeviceManager graphics, TextRenderingHint hint)
            : this(font.Name, font.Size, graphics, hint)
        {
        }

        /// <summary>Draws nothing. bounds is the box the text is fitted to, scale its scale.</summary>
        public void Draw(SpriteBatch spriteBatch, char[] text, Vector2 position, Vector2 bounds, Vector2 scale, Color color)
        {
            spriteBatch.CheckBegun();
        }

        /// <summary>Draws nothing.</summary>
        public void Draw(SpriteBatch spriteBatch, string text, Vector2 position, Vector2 bounds, Vector2 scale, Color color)
        {
            spriteBatch.CheckBegun();
        }

        /// <summary>Draws nothing.</summary>
        public void Draw(SpriteBatch spriteBatch, string text, Vector2 position, Color color)
        {
            spriteBatch.CheckBegun();
        }
    }

    /// <summary>The library's SpriteBatch extensions; each hands on to the font's Draw.</summary>
    public static class TextRenderer
    {
        public static void DrawStringX(this SpriteBatch spriteBatch, SpriteFontX font, string text, Vector2 position, Color color)
        {
            font.Draw(spriteBatch, text, position, color);
        }

        public static void DrawStringX(this SpriteBatch spriteBatch, SpriteFontX font, string text, Vector2 position, Vector2 bounds, Vector2 scale, Color color)
        {
            font.Draw(spriteBatch, text, position, bounds, scale, color);
        }
    }
}
