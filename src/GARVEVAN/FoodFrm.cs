using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GARVEVAN
{
    /// <summary>
    /// Food ordering screen (page -6). The left list shows eight rows of SongRead.FoodTxt: the
    /// items of a type, the order or the bill, as FoodShowIndex says. The right list shows eight
    /// food types from SongRead.FoodTypeTxt. Places follow PriviRa's hit tests.
    /// </summary>
    public class FoodFrm
    {
        /// <summary>
        /// 0 the items of the chosen type, 1 the order, 2 the bill of the room.
        /// </summary>
        public int FoodShowIndex;
        /// <summary>
        /// The row chosen on the current page, or -1 for none.
        /// </summary>
        public int ChooseIndex = -1;
        /// <summary>
        /// Text color of each of the eight rows on the page.
        /// </summary>
        public Color[] FontColor = new Color[8];
        private Color[] typeColor = new Color[8];
        public FoodFrm()
        {
            SetColor();
            TypeColorSet(-1);
        }
        /// <summary>
        /// Every row white: the bill marks nothing.
        /// </summary>
        public void SetColor()
        {
            for (int i = 0; i < 8; i++)
            {
                FontColor[i] = Color.White;
            }
        }
        /// <summary>
        /// Every row red: each row of the order list is an ordered item.
        /// </summary>
        public void ChooseColorSet()
        {
            for (int i = 0; i < 8; i++)
            {
                FontColor[i] = Color.Red;
            }
        }
        /// <summary>
        /// Items already in the order are red, the others white, as AddFood marks a row it adds.
        /// </summary>
        public void ChooseFoodColorSet()
        {
            SongRead data = PriviRa.SongData;
            for (int i = 0; i < 8; i++)
            {
                int row = (data.FPage.NowPage - 1) * 8 + i;
                FontColor[i] = Color.White;
                if (row >= 0 && row < data.FPage.Count && data.FoodDXDtable.Select("foodid='" + data.FPage.SongTab.Rows[row][0].ToString().Replace("'", "''") + "'").Length > 0)
                {
                    FontColor[i] = Color.Red;
                }
            }
        }
        /// <summary>
        /// Marks the chosen type row red; -1 marks none.
        /// </summary>
        public void TypeColorSet(int index)
        {
            for (int i = 0; i < 8; i++)
            {
                typeColor[i] = i == index ? Color.Red : Color.White;
            }
        }
        /// <summary>
        /// A pressed button (PriviRa.MouseIndex equal to mouseIndex) is drawn at half size.
        /// </summary>
        private void DrawButton(Texture2D img, Rectangle rec, int mouseIndex)
        {
            if (PriviRa.MouseIndex == mouseIndex)
            {
                rec = PriviRa.GetRectangle(rec);
            }
            PriviRa.spriteBatch.Draw(img, rec, Color.White);
        }
        public void FoodDraw()
        {
            SongRead data = PriviRa.SongData;
            PriviRa.spriteBatch.Begin();
            // One background per view (its tab shown as chosen), then the type list's background.
            PriviRa.spriteBatch.Draw(PriviRa.MainImg[65 + FoodShowIndex], PriviRa.GetChangeRec(120, 180, 860, 500), Color.White);
            PriviRa.spriteBatch.Draw(PriviRa.MainImg[68], PriviRa.GetChangeRec(1010, 180, 470, 500), Color.White);
            if (ChooseIndex != -1)
            {
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[24], PriviRa.GetChangeRec(186, 297 + 39 * ChooseIndex, 700, 33), Color.White);
            }
            // Six buttons 137 apart: add, reduce, delete, checkout, page up and page down. The type
            // list pages with the same two page images.
            for (int i = 0; i < 6; i++)
            {
                DrawButton(PriviRa.FoodImg[i], PriviRa.GetChangeRec(167 + 137 * i, 628, 80, 40), 250 + i);
            }
            DrawButton(PriviRa.FoodImg[4], PriviRa.GetChangeRec(1057, 628, 80, 40), 260);
            DrawButton(PriviRa.FoodImg[5], PriviRa.GetChangeRec(1255, 628, 80, 40), 261);
            PriviRa.spriteBatch.End();

            PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            for (int i = 0; data.FoodTxt != null && i < 8; i++)
            {
                // Up to four columns a row, 175 apart (e.g. name, count, price, total), on the rows
                // OnMouseUp tests, 39 apart.
                for (int j = 0; j < 4 && j < data.FoodTxt.GetLength(1); j++)
                {
                    TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.SmallFont, data.FoodTxt[i, j], new Vector2(PriviRa.ScreenSize(196 + 175 * j, true), PriviRa.ScreenSize(302 + 39 * i, false)), FontColor[i]);
                }
            }
            for (int i = 0; data.FoodTypeTxt != null && i < 8; i++)
            {
                TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, data.FoodTypeTxt[i, 0], new Vector2(PriviRa.ScreenSize(1044, true), PriviRa.ScreenSize(260 + 46 * i, false)), typeColor[i]);
            }
            PriviRa.spriteBatch.End();
        }
    }
}
