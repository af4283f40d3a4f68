/*
 * Draws the player's bottom control bar through the shared PriviRa sprite batch: a background
 * strip, two rows of five buttons and a seek bar. PanelDraw, the only public entry, forwards to
 * PanelControlDraw. The externally set mouseindex picks one button to draw at half size as hover
 * feedback: 0..4 for the left row, 5..9 for the right. Nothing is drawn while
 * StringTable.wDev3Bbdkm(428) is true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Localization;

namespace GARVEVAN
{
    public class PanelControl
    {
        // The bottom bar, one button of each five-button group (X is set per button; the
        // buttons are tapped at 62 + 118 × i and 956 + 118 × i by 770..880) and the seek bar at
        // 684..921 by 880..890, whose width follows Progress.
        Rectangle background_rec = PriviRa.GetChangeRec(0, 756, 1600, 144);
        Rectangle tack_rec = PriviRa.GetChangeRec(62, 770, 110, 110);
        Rectangle switch_rec = PriviRa.GetChangeRec(956, 770, 110, 110);
        Rectangle progress_rec = PriviRa.GetChangeRec(684, 880, 0, 10); //进度条控制
        int num_x; 
        int other_num_x;
        /// <summary>
        /// Starts at 0, so the first left button shows hover until updated; values outside 0..9
        /// leave every button full size.
        /// </summary>
        public int mouseindex = 0;
        private void PanelControlDraw()
        {
            if (!StringTable.wDev3Bbdkm(428))
            {
                int imageIndex = 0;
                PriviRa.spriteBatch.Begin();
                //背景
                PriviRa.spriteBatch.Draw(PriviRa.MainImg[10], background_rec, Color.White);
                //五个控制模块
                for (int i = 0; i < 5; i++)
                {
                    // One rectangle is reused for all five buttons, so X is reset each pass; for i
                    // = 2 it is 62 + 236 = 298 before scaling.
                    tack_rec.X = PriviRa.ScreenSize((62 + i * 118), true);
                    if (mouseindex == i)
                    {
                        // A centered half-size copy: a 110-wide rectangle is inset by 27 and drawn
                        // 55 wide.
                        Rectangle hoverRect = new Rectangle(tack_rec.X + tack_rec.Width / 4, tack_rec.Y + tack_rec.Height / 4, tack_rec.Width / 2, tack_rec.Height / 2);
                        PriviRa.spriteBatch.Draw(PriviRa.ControlImg[i], hoverRect, Color.White);
                    }
                    else
                    {
                        // Slot 4 switches to image 5 when ShowaTack is 0, and slot 2 to image 6
                        // when Play is false; a hovered button always uses ControlImg[i].
                        if (i == 4)
                            if (PriviRa.SongState.ShowaTack == 0)
                                imageIndex = 5;
                            else
                                imageIndex = i;
                        else if (i == 2)
                            if (PriviRa.SongState.Play == false)
                                imageIndex = 6;
                            else
                                imageIndex = i;
                        else
                            imageIndex = i;
                        //只有显示的时候播放和暂停按钮才变化，否则保持原来的
                        PriviRa.spriteBatch.Draw(PriviRa.ControlImg[imageIndex], tack_rec, Color.White);
                    }
                }

                for (int i = 0; i < 5; i++)
                {
                    switch_rec.X = PriviRa.ScreenSize(956 + i * 118, true);
                    // The right row uses images 7..11 and matches hover for mouseindex 5..9.
                    if (mouseindex - 5 == i)
                    {
                        Rectangle hoverRect = new Rectangle(switch_rec.X + switch_rec.Width / 4, switch_rec.Y + switch_rec.Height / 4, switch_rec.Width / 2, switch_rec.Height / 2);
                        PriviRa.spriteBatch.Draw(PriviRa.ControlImg[i + 7], hoverRect, Color.White);
                    }
                    else
                        PriviRa.spriteBatch.Draw(PriviRa.ControlImg[i + 7], switch_rec, Color.White);
                }
                //进度条
                if (PriviRa.Progress != 0)
                {
                    // Progress 100 gives 237, filling 684..921; zero skips drawing.
                    progress_rec.Width = PriviRa.ScreenSize((int)(2.37 * PriviRa.Progress), true);
                    //显示进度条-喇叭黑框
                    PriviRa.spriteBatch.Draw(PriviRa.MainImg[49], progress_rec, Color.White);
                }
                PriviRa.spriteBatch.End();
            }
        }
        public void PanelDraw()
        {
            PanelControlDraw();
        }
    }
}
