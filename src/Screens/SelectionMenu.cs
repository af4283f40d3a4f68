/*
 * Draws eight tiles in a grid that scrolls up into place, then, once settled, an address line when
 * PriviRa.set.UseAndroid is the string "true". A ScrollOffset above zero starts the scroll; each
 * DrawMenu call lowers it by 30 until 0.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using GARVEVAN;

namespace Screens
{
    internal class SelectionMenu
    {
        private Rectangle rec;
        public int ScrollOffset;
        public int BaseX;
        public int BaseY;
        public SelectionMenu()
        {
            ScrollOffset = 0;
            rec = PriviRa.GetChangeRec(43, 112, 528, 235);
            BaseX = PriviRa.ScreenSize(1052 - 950, true);
            BaseY = PriviRa.ScreenSize(100 + 510, false);
        }

        public void DrawMenu()
        {
            PriviRa.spriteBatch.Begin();
            for (int i = 0; i < 8; i++)
            {
                // Tile i sits in column i % 3 and row i / 3: tile 5 is at x 43 + 980 = 1023 and y
                // 112 + 200 = 312.
                rec.X = PriviRa.ScreenSize(43 + i % 3 * 490, true);
                // ScrollOffset is taken from the ScreenSize result, not from the design value.
                rec.Y = PriviRa.ScreenSize(112 + i / 3 * 200, false) - ScrollOffset;
                // MouseIndex 70 through 77 picks tiles 0 through 7 for the GetRectangle form.
                if (PriviRa.MouseIndex - 70 == i)
                {
                    PriviRa.spriteBatch.Draw(PriviRa.OtherImg[i], PriviRa.GetRectangle(rec), Color.White);
                }
                else
                {
                    PriviRa.spriteBatch.Draw(PriviRa.OtherImg[i], rec, Color.White);
                }
            }
            PriviRa.spriteBatch.End();

            // The address line waits until the scroll has ended.
            if (ScrollOffset > 0)
            {
                ScrollOffset -= 30;
                if (ScrollOffset < 0)
                {
                    ScrollOffset = 0;
                }
            }
            else
            {
                if (PriviRa.set.UseAndroid == "true")
                {
                    ShowIP();
                }
            }
        }
        /// <summary>
        /// The text is the same either way; only the colour shows LinkAndroid, red when true and
        /// white when false.
        /// </summary>
        private void ShowIP()
        {
            PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            if (PriviRa.android.LinkAndroid)
            {
                TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, "ip : " + PriviRa.android.ServerIp, new Vector2(BaseX, BaseY), Color.Red);
            }
            else
            {
                TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, "ip : " + PriviRa.android.ServerIp, new Vector2(BaseX, BaseY), Color.White);
            }
            PriviRa.spriteBatch.End();
        }
    }
}
