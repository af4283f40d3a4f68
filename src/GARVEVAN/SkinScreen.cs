using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GARVEVAN
{
    /// <summary>
    /// Skin chooser (page -10): the four skins as thumbnails on a 2 by 2 grid, where OnMouseUp's
    /// tap sets PriviRa.ShowSkinInex and the background changes at once.
    /// </summary>
    class SkinScreen
    {
        public void Draw()
        {
            PriviRa.spriteBatch.Begin();
            for (int i = 0; i < 4; i++)
            {
                // The boxes OnMouseUp tests: 521 by 293, 784 apart across and 327 down.
                Rectangle rec = PriviRa.GetChangeRec(175 + i % 2 * 784, 95 + i / 2 * 327, 521, 293);
                // Mouse indices 500 to 503 stand for skins 0 to 3.
                if (PriviRa.MouseIndex == 500 + i)
                {
                    rec = PriviRa.GetRectangle(rec);
                }
                PriviRa.spriteBatch.Draw(PriviRa.SkinImg[i], rec, Color.White);
            }
            PriviRa.spriteBatch.End();
        }
    }
}
