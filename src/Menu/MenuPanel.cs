using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GARVEVAN;

namespace Menu
{
    /// <summary>
    /// Service menu (page -5): four tiles on the same three-column grid as the option menu, drawn
    /// with the four textures after the option menu's eight in PriviRa.OtherImg.
    /// </summary>
    internal class MenuPanel
    {
        public void DrawButtons()
        {
            PriviRa.spriteBatch.Begin();
            for (int i = 0; i < 4; i++)
            {
                // The tiles HitTestTile finds: 528 by 235 on a 490 by 200 pitch.
                Rectangle rec = PriviRa.GetChangeRec(43 + i % 3 * 490, 112 + i / 3 * 200, 528, 235);
                // Mouse indices 70 to 73 stand for tiles 0 to 3.
                if (PriviRa.MouseIndex - 70 == i)
                {
                    rec = PriviRa.GetRectangle(rec);
                }
                PriviRa.spriteBatch.Draw(PriviRa.OtherImg[8 + i], rec, Color.White);
            }
            PriviRa.spriteBatch.End();
        }
    }
}
