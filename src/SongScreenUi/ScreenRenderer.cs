/*
 * Draws the song-selection screen each frame from the static PriviRa state, with DrawScreen as the
 * only public drawing method. DrawScreen calls the private drawers in a fixed order so later
 * groups paint over earlier ones: list panel, queued-song panel and its text, popups and
 * animations, room background, texts, then the volume panel. Buttons show hover by drawing into
 * PriviRa.GetRectangle of their area when PriviRa.MouseIndex equals the button's code. Drawing has
 * side effects: some areas entries serve as scratch rectangles whose X or Y is rewritten,
 * animation fields advance, and PriviRa flags such as ShowXG, ShowTY, ShowDisk and
 * HandWrite.Visible are changed.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using GARVEVAN;

namespace SongScreenUi
{
	/// <summary>
	/// Draws one frame of the song-selection screen from the shared PriviRa state. Most sizes are
	/// design coordinates passed through ScreenSize: true for horizontal values, false for vertical
	/// ones. Each group of drawing sits in its own Begin/End pair.
	/// </summary>
	internal class ScreenRenderer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawChooseSongText()
		{
			// Nothing is drawn unless string-table flag 304 is set.
			if (Localization.StringTable.IsFlagSet(304))
			{
				// Texture sort batches glyphs that share a font texture, so the order of draws
				// inside this batch is not the order they are submitted in.
				PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
				// ShowChooseSong 0 lists chosen songs with the ChoosePage counter. Any other value
				// lists EndSongTxt with the EndSongPage counter.
				for (int i = 0; i < PriviRa.SongData.ChooseNum; i++)
				{
					if (PriviRa.ShowChooseSong == 0)
					{
						// Rows are 61 design units apart: the title sits at 187 + 61 × row and the
						// gray line at 220 + 61 × row, so row 2 lands at 309 and 342. Only the X
						// of the size vector is scaled; its Y is passed as is.
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongData.ChooseSongTxt[i, 0].ToString(), new Vector2(PriviRa.ScreenSize(1228, true), PriviRa.ScreenSize(187 + i * 61, false)), new Vector2(PriviRa.ScreenSize(240, true), 50f), Vector2.One, Color.White);
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.TooSmallFont, Localization.StringTable.GetString(9244) + PriviRa.SongData.ChooseSongTxt[i, 1].ToString(), new Vector2(PriviRa.ScreenSize(1228, true), PriviRa.ScreenSize(220 + i * 61, false)), new Vector2(PriviRa.ScreenSize(250, true), 40f), Vector2.One, Color.Gray);
					}
					else
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongData.EndSongTxt[i, 0].ToString(), new Vector2(PriviRa.ScreenSize(1228, true), PriviRa.ScreenSize(187 + i * 61, false)), new Vector2(PriviRa.ScreenSize(240, true), 50f), Vector2.One, Color.White);
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.TooSmallFont, Localization.StringTable.GetString(9254) + PriviRa.SongData.EndSongTxt[i, 1].ToString(), new Vector2(PriviRa.ScreenSize(1228, true), PriviRa.ScreenSize(220 + i * 61, false)), new Vector2(PriviRa.ScreenSize(250, true), 40f), Vector2.One, Color.Gray);
					}
				}
				if (PriviRa.ShowChooseSong == 0)
				{
					// Page counter reads NowPage, a separator string, then Page, at the point
					// fixed in the constructor.
					TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongData.ChoosePage.NowPage.ToString() + Localization.StringTable.GetString(9264) + PriviRa.SongData.ChoosePage.Page, new Vector2(this.choosePagePos.X, this.choosePagePos.Y), Color.White);
				}
				else
				{
					TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongData.EndSongPage.NowPage.ToString() + Localization.StringTable.GetString(9270) + PriviRa.SongData.EndSongPage.Page, new Vector2(this.choosePagePos.X, this.choosePagePos.Y), Color.White);
				}
				PriviRa.spriteBatch.End();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawRoomBackground()
		{
			PriviRa.spriteBatch.Begin();
			// areas[32] is shared with DrawVolumePanel, which paints a different image into the
			// same box.
			PriviRa.spriteBatch.Draw(PriviRa.MainImg[70], this.areas[32], Color.White);
			PriviRa.spriteBatch.End();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawChooseSongPanel()
		{
			// Nothing is drawn unless string-table flag 296 is set.
			if (Localization.StringTable.IsFlagSet(296))
			{
				PriviRa.spriteBatch.Begin();
				if (PriviRa.ShowChooseSong == 0)
				{
					// Only the chosen-songs view (ShowChooseSong 0) gets per-row buttons. Other
					// values draw a different panel image and no row buttons.
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[29], this.areas[9], Color.White);
					for (int i = 0; i < PriviRa.SongData.ChooseNum; i++)
					{
						// The two row buttons sit 5 units below each text row, at 192 + 61 × row,
						// so row 3 is at 375. This overwrites Y in the shared areas, and after the
						// loop the last row's Y stays there.
						this.areas[13].Y = PriviRa.ScreenSize(192 + 61 * i, false);
						this.areas[14].Y = this.areas[13].Y;
						// Hover codes are 100 + row for the first button and 110 + row for the
						// second.
						if (PriviRa.MouseIndex == 100 + i)
						{
							PriviRa.spriteBatch.Draw(PriviRa.MainImg[36], PriviRa.GetRectangle(this.areas[13]), Color.White);
						}
						else
						{
							PriviRa.spriteBatch.Draw(PriviRa.MainImg[36], this.areas[13], Color.White);
						}
						if (PriviRa.MouseIndex == 110 + i)
						{
							PriviRa.spriteBatch.Draw(PriviRa.MainImg[37], PriviRa.GetRectangle(this.areas[14]), Color.White);
						}
						else
						{
							PriviRa.spriteBatch.Draw(PriviRa.MainImg[37], this.areas[14], Color.White);
						}
					}
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[72], this.areas[9], Color.White);
				}
				// The close, page-up and page-down buttons (codes 40, 41, 42) are drawn in both
				// views, after the panel image so they sit on top of it.
				if (PriviRa.MouseIndex == 41)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[34], PriviRa.GetRectangle(this.areas[11]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[34], this.areas[11], Color.White);
				}
				if (PriviRa.MouseIndex == 42)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[35], PriviRa.GetRectangle(this.areas[12]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[35], this.areas[12], Color.White);
				}
				if (PriviRa.MouseIndex == 40)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[33], PriviRa.GetRectangle(this.areas[10]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[33], this.areas[10], Color.White);
				}
				PriviRa.spriteBatch.End();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawOverlays()
		{
			// This gate has the opposite sense to the other drawers: the method does nothing when
			// flag 300 is set.
			if (!Localization.StringTable.IsFlagSet(300))
			{
				if (PriviRa.ISLOCK)
				{
					PriviRa.spriteBatch.Begin();
					// The lock image covers the whole screen in raw pixels from set.ScreenWidth
					// and ScreenHight, not through ScreenSize.
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[71], new Rectangle(0, 0, PriviRa.set.ScreenWidth, PriviRa.set.ScreenHight), Color.White);
					PriviRa.spriteBatch.End();
				}
				if (PriviRa.ShowNextImg)
				{
					PriviRa.spriteBatch.Begin();
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[39], this.areas[15], Color.White);
					PriviRa.spriteBatch.End();
					// RunCutSong runs once per frame for as long as ShowNextImg stays true, after
					// the image has been drawn.
					PriviRa.SongData.RunCutSong();
				}
				// DiskFrame -1 turns this off. Frame n draws MainImg[54 + n]. This method never
				// advances DiskFrame; it only raises ShowDisk when frame 0 is shown.
				if (this.DiskFrame >= 0)
				{
					PriviRa.spriteBatch.Begin();
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[54 + this.DiskFrame], this.areas[15], Color.White);
					PriviRa.spriteBatch.End();
					if (this.DiskFrame == 0)
					{
						PriviRa.ShowDisk = true;
					}
				}
				// FlyX 0 means idle. Each frame the sprite drops 10 raw pixels and moves one fifth
				// of the remaining distance toward ScreenSize(800, true). With a target of 800 and
				// a start of 300, X goes to 400 and then 480. Because of integer division it stops
				// moving once less than 5 pixels remain.
				if (this.FlyX != 0)
				{
					PriviRa.spriteBatch.Begin();
					this.FlyY += 10;
					this.FlyX += (PriviRa.ScreenSize(800, true) - this.FlyX) / 5;
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[38], new Rectangle(this.FlyX, this.FlyY, PriviRa.ScreenSize(80, true), PriviRa.ScreenSize(80, false)), Color.White);
					// Reaching the bottom limit resets only FlyX; FlyY keeps its last value until
					// someone else sets it.
					if (this.FlyY >= PriviRa.ScreenSize(750, false))
					{
						this.FlyX = 0;
					}
					PriviRa.spriteBatch.End();
				}
				// The two popups exclude each other. This one wins: it clears ShowXG, and the
				// return at the end skips the other popup for this frame.
				if (PriviRa.ShowTY)
				{
					if (PriviRa.ShowXG)
					{
						PriviRa.ShowXG = false;
					}
					PriviRa.spriteBatch.Begin();
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[42], this.areas[19], Color.White);
					if (PriviRa.MouseIndex == 62)
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[45], PriviRa.GetRectangle(this.areas[22]), Color.White);
					}
					else
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[45], this.areas[22], Color.White);
					}
					if (PriviRa.MouseIndex == 60)
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[43], PriviRa.GetRectangle(this.areas[20]), Color.White);
					}
					else
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[43], this.areas[20], Color.White);
					}
					if (PriviRa.MouseIndex == 61)
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[44], PriviRa.GetRectangle(this.areas[21]), Color.White);
					}
					else
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[44], this.areas[21], Color.White);
					}
					if (PriviRa.MouseIndex == 63)
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[46], PriviRa.GetRectangle(this.areas[23]), Color.White);
					}
					else
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[46], this.areas[23], Color.White);
					}
					if (PriviRa.MouseIndex == 65)
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[41], PriviRa.GetRectangle(this.areas[29]), Color.White);
					}
					else
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[41], this.areas[29], Color.White);
					}
					// A 3 × 2 grid of tuning buttons, with code 50 + 2 × row + column. X is 1003 +
					// 124 × column and Y is 460 + (int)(56.5 × row), giving 460, 516 and 573. The
					// column picks the image.
					for (int i = 0; i < 3; i++)
					{
						this.areas[28].Y = PriviRa.ScreenSize(460 + (int)(56.5 * i), false);
						for (int j = 0; j < 2; j++)
						{
							this.areas[28].X = PriviRa.ScreenSize(1003 + 124 * j, true);
							if (PriviRa.MouseIndex == 50 + i * 2 + j)
							{
								PriviRa.spriteBatch.Draw(PriviRa.MainImg[47 + j], PriviRa.GetRectangle(this.areas[28]), Color.White);
							}
							else
							{
								PriviRa.spriteBatch.Draw(PriviRa.MainImg[47 + j], this.areas[28], Color.White);
							}
						}
					}
					// Four mode icons go into areas 24 to 27 with hover codes 56 to 59.
					for (int k = 0; k < 4; k++)
					{
						if (PriviRa.MouseIndex == 56 + k)
						{
							PriviRa.spriteBatch.Draw(PriviRa.MusciMode[k], PriviRa.GetRectangle(this.areas[24 + k]), Color.White);
						}
						else
						{
							PriviRa.spriteBatch.Draw(PriviRa.MusciMode[k], this.areas[24 + k], Color.White);
						}
					}
					PriviRa.spriteBatch.End();
					return;
				}
				if (PriviRa.ShowXG)
				{
					if (PriviRa.ShowTY)
					{
						PriviRa.ShowTY = false;
					}
					PriviRa.spriteBatch.Begin();
					// While SlideOffset is positive, the popup and its close button are drawn that
					// many design units above their rest position of 503. The close button follows
					// the popup's Y.
					if (this.SlideOffset > 0)
					{
						this.areas[16].Y = PriviRa.ScreenSize(503 - this.SlideOffset, false);
						this.areas[17].Y = PriviRa.ScreenSize(561 - this.SlideOffset, false);
						this.areas[18].Y = this.areas[16].Y;
					}
					else
					{
						this.areas[16].Y = PriviRa.ScreenSize(503, false);
						this.areas[17].Y = PriviRa.ScreenSize(561, false);
						this.areas[18].Y = this.areas[16].Y;
					}
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[40], this.areas[16], Color.White);
					if (PriviRa.MouseIndex == 65)
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[41], PriviRa.GetRectangle(this.areas[18]), Color.White);
					}
					else
					{
						PriviRa.spriteBatch.Draw(PriviRa.MainImg[41], this.areas[18], Color.White);
					}
					for (int l = 0; l < 4; l++)
					{
						// The four sound modes sit at X 915, 1071, 1227 and 1383, with hover codes
						// 41 to 44. These codes are also used by the queued panel's page buttons.
						this.areas[17].X = PriviRa.ScreenSize(915 + 156 * l, true);
						if (PriviRa.MouseIndex == 41 + l)
						{
							PriviRa.spriteBatch.Draw(PriviRa.XgImg[l], PriviRa.GetRectangle(this.areas[17]), Color.White);
						}
						else
						{
							PriviRa.spriteBatch.Draw(PriviRa.XgImg[l], this.areas[17], Color.White);
						}
					}
					PriviRa.spriteBatch.End();
					// The offset shrinks by 30 after each frame is drawn and is clamped at 0. A
					// start of 90 draws at 413, 443, 473, then rests at 503.
					if (this.SlideOffset > 0)
					{
						this.SlideOffset -= 30;
						if (this.SlideOffset < 0)
						{
							this.SlideOffset = 0;
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawTexts()
		{
			// Nothing is drawn unless string-table flag 312 is set.
			if (Localization.StringTable.IsFlagSet(312))
			{
				PriviRa.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
				if (PriviRa.ShowTY)
				{
					// The three values line up beside the tuning button rows at 460, 516 and 573,
					// in the color (100, 149, 237).
					TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongState.ShowVOL.ToString(), new Vector2(PriviRa.ScreenSize(1092, true), PriviRa.ScreenSize(466, false)), new Color(100, 149, 237));
					TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongState.ShowMic.ToString(), new Vector2(PriviRa.ScreenSize(1092, true), PriviRa.ScreenSize(520, false)), new Color(100, 149, 237));
					TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongState.ShowYD.ToString(), new Vector2(PriviRa.ScreenSize(1092, true), PriviRa.ScreenSize(576, false)), new Color(100, 149, 237));
				}
				if (PriviRa.FrmShowIndex >= 1)
				{
					// Page 2 counts with SPage; every other page counts with Page. SysLanguage 0
					// picks one set of surrounding strings and any other value picks the second
					// set.
					if (PriviRa.FrmShowIndex == 2)
					{
						if (PriviRa.set.SysLanguage == 0)
						{
							// pageText is rebuilt on every frame; the field only holds the latest
							// result.
							this.pageText = Localization.StringTable.GetString(9276) + PriviRa.SongData.SPage.NowPage.ToString() + Localization.StringTable.GetString(9284) + PriviRa.SongData.SPage.Page + Localization.StringTable.GetString(9300);
						}
						else
						{
							this.pageText = Localization.StringTable.GetString(9308) + PriviRa.SongData.SPage.NowPage.ToString() + Localization.StringTable.GetString(9316) + PriviRa.SongData.SPage.Page + Localization.StringTable.GetString(9332);
						}
					}
					else if (PriviRa.set.SysLanguage == 0)
					{
						this.pageText = Localization.StringTable.GetString(9340) + PriviRa.SongData.Page.NowPage.ToString() + Localization.StringTable.GetString(9348) + PriviRa.SongData.Page.Page + Localization.StringTable.GetString(9364);
					}
					else
					{
						this.pageText = Localization.StringTable.GetString(9372) + PriviRa.SongData.Page.NowPage.ToString() + Localization.StringTable.GetString(9380) + PriviRa.SongData.Page.Page + Localization.StringTable.GetString(9396);
					}
					if (PriviRa.FrmShowIndex <= 11)
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, this.pageText, new Vector2(this.pageTextPos.X, this.pageTextPos.Y), Color.White);
					}
					// The pinyin line shows only while ShowChooseSong is -1, which is when
					// DrawScreen leaves the queued-song panel closed.
					if (PriviRa.SongData.SingerPinyin != null && PriviRa.ShowChooseSong == -1)
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.SongData.SingerPinyin, new Vector2(this.pinyinPos.X, this.pinyinPos.Y), Color.White);
					}
					// Needs at least 5 characters. Each one is drawn 84 units apart from X 1170,
					// so they land at 1170, 1254, 1338, 1422 and 1506. An exception on one
					// character is caught and ignored, so the rest still draw.
					if (PriviRa.HandResultShown && PriviRa.ResultString.Length >= 5)
					{
						for (int i = 0; i < 5; i++)
						{
							try
							{
								TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.MainFont, PriviRa.ResultString[i].ToString(), new Vector2(PriviRa.ScreenSize(1170 + 84 * i, true), PriviRa.ScreenSize(232, false)), Color.White);
							}
							catch
							{
							}
						}
					}
				}
				if (this.ShowRoom)
				{
					// These three lines use fixed, unscaled positions 70 pixels apart. Roomstr
					// must hold at least three entries.
					PriviRa.MainFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.Roomstr[0], new Vector2(500f, 300f), Color.White);
					PriviRa.MainFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.Roomstr[1], new Vector2(500f, 370f), Color.White);
					PriviRa.MainFont.Draw(PriviRa.spriteBatch, PriviRa.SongData.Roomstr[2], new Vector2(500f, 440f), Color.White);
				}
				// Page 6 prefixes SingerName and page 9 prefixes PrivateName. Both use the small
				// font at the same spot, with the string chosen by SysLanguage.
				if (PriviRa.FrmShowIndex == 6)
				{
					if (PriviRa.set.SysLanguage == 0)
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.Smallsfx, Localization.StringTable.GetString(9404) + PriviRa.SongData.SingerName, new Vector2(PriviRa.ScreenSize(134, true), PriviRa.ScreenSize(112, false)), Color.White);
					}
					else
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.Smallsfx, Localization.StringTable.GetString(9420) + PriviRa.SongData.SingerName, new Vector2(PriviRa.ScreenSize(134, true), PriviRa.ScreenSize(112, false)), Color.White);
					}
				}
				else if (PriviRa.FrmShowIndex == 9)
				{
					if (PriviRa.set.SysLanguage == 0)
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.Smallsfx, Localization.StringTable.GetString(9436) + PriviRa.PrivateName, new Vector2(PriviRa.ScreenSize(134, true), PriviRa.ScreenSize(112, false)), Color.White);
					}
					else
					{
						TextRenderer.DrawStringX(PriviRa.spriteBatch, PriviRa.Smallsfx, Localization.StringTable.GetString(9452) + PriviRa.PrivateName, new Vector2(PriviRa.ScreenSize(134, true), PriviRa.ScreenSize(112, false)), Color.White);
					}
				}
				PriviRa.spriteBatch.End();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawVolumePanel()
		{
			PriviRa.spriteBatch.Begin();
			// Uses the same box as DrawRoomBackground.
			PriviRa.spriteBatch.Draw(PriviRa.MainImg[63], this.areas[32], Color.White);
			if (this.SelectedTab != -1)
			{
				// SelectedTab -1 hides the mark. Otherwise the mark moves 110 units per tab from
				// 746, so tab 2 sits at 966.
				this.areas[33].X = PriviRa.ScreenSize(746 + 110 * this.SelectedTab, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[64], this.areas[33], Color.White);
			}
			PriviRa.spriteBatch.End();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DrawScreen()
		{
			// Order matters: popups are drawn after the panels they cover, texts after the room
			// background they sit on, and the volume panel last so it covers everything else.
			if (PriviRa.FrmShowIndex >= 1)
			{
				this.DrawListPanel();
			}
			if (PriviRa.ShowChooseSong != -1)
			{
				this.DrawChooseSongPanel();
				this.DrawChooseSongText();
			}
			this.DrawOverlays();
			if (this.ShowRoom)
			{
				this.DrawRoomBackground();
			}
			this.DrawTexts();
			if (PriviRa.ShowYL)
			{
				this.DrawVolumePanel();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawListPanel()
		{
			// Opposite sense to most gates: the whole list panel is skipped when flag 308 is set.
			if (Localization.StringTable.IsFlagSet(308))
			{
				return;
			}
			PriviRa.spriteBatch.Begin();
			// Pages below 7 and page 12 draw the key panel image MainImg[16 + PageVariant], plus
			// the clear and backspace buttons (codes 32 and 33).
			if (PriviRa.FrmShowIndex < 7 || PriviRa.FrmShowIndex == 12)
			{
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[this.PageVariant + 16], this.areas[0], Color.White);
				// On the handwriting variant, the HandWrite control is hidden while the queued
				// panel or either popup is open and shown otherwise. Visible is only written when
				// it would change. On other variants it is left untouched.
				if (this.PageVariant == PriviRa.HandwritePage)
				{
					if (PriviRa.ShowChooseSong != -1 || PriviRa.ShowTY || PriviRa.ShowXG)
					{
						if (PriviRa.HandWrite.Visible)
						{
							PriviRa.HandWrite.Visible = false;
						}
					}
					else if (!PriviRa.HandWrite.Visible)
					{
						PriviRa.HandWrite.Visible = true;
					}
				}
				if (PriviRa.MouseIndex == 32)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[22], PriviRa.GetRectangle(this.areas[6]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[22], this.areas[6], Color.White);
				}
				if (PriviRa.MouseIndex == 33)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[23], PriviRa.GetRectangle(this.areas[7]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[23], this.areas[7], Color.White);
				}
				// FontNum 0 maps to cell 7. Cells form 5 columns spaced 83.3 units, rounded by
				// Convert.ToInt16, and rows 55 apart from 613. Cell 7 is column 2, row 1: X 1154 +
				// 167 = 1321, Y 668.
				int fontCell = PriviRa.SongData.FontNum - 1;
				if (fontCell == -1)
				{
					fontCell = 7;
				}
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[24], new Rectangle(PriviRa.ScreenSize(1154 + Convert.ToInt16((fontCell % 5) * 83.3), true), PriviRa.ScreenSize(613 + fontCell / 5 * 55, false), PriviRa.ScreenSize(60, true), PriviRa.ScreenSize(35, false)), Color.White);
			}
			// Pages up to 11 get the page bar, page-up and page-down (codes 30 and 31), and the
			// title ChooseListTiltle[FrmShowIndex − 1], so page 1 uses entry 0. Page 12 gets none
			// of these.
			if (PriviRa.FrmShowIndex <= 11)
			{
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[18], this.areas[1], Color.White);
				if (PriviRa.MouseIndex == 30)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[19], PriviRa.GetRectangle(this.areas[2]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[19], this.areas[2], Color.White);
				}
				if (PriviRa.MouseIndex == 31)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[20], PriviRa.GetRectangle(this.areas[3]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[20], this.areas[3], Color.White);
				}
				PriviRa.spriteBatch.Draw(PriviRa.ChooseListTiltle[PriviRa.FrmShowIndex - 1], this.areas[4], Color.White);
			}
			// The tab mark position depends on the page. Pages 2, 5 and 7 use 122 + 113 ×
			// (ChooseNum − 1), page 3 starts at 100, and page 4 uses its own box with a 90 step.
			// For example, page 3 with ChooseNum 3 gives 326.
			if (PriviRa.FrmShowIndex == 2)
			{
				this.areas[5].X = PriviRa.ScreenSize(122 + (PriviRa.ChooseNum - 1) * 113, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[21], this.areas[5], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 3)
			{
				this.areas[5].X = PriviRa.ScreenSize(100 + (PriviRa.ChooseNum - 1) * 113, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[21], this.areas[5], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 4)
			{
				this.areas[8].X = PriviRa.ScreenSize(138 + (PriviRa.ChooseNum - 1) * 90, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[21], this.areas[8], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 5)
			{
				this.areas[5].X = PriviRa.ScreenSize(122 + (PriviRa.ChooseNum - 1) * 113, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[21], this.areas[5], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 7)
			{
				this.areas[5].X = PriviRa.ScreenSize(122 + (PriviRa.ChooseNum - 1) * 113, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[21], this.areas[5], Color.White);
				// Page 7 is not drawn by the key panel branch above, so its own image fills
				// areas[0] after the tab mark.
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[50], this.areas[0], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 8)
			{
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[58], this.areas[0], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 9)
			{
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[60], this.areas[0], Color.White);
				if (PriviRa.MouseIndex == 90)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[61], PriviRa.GetRectangle(this.areas[30]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[61], this.areas[30], Color.White);
				}
				if (PriviRa.MouseIndex == 91)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[62], PriviRa.GetRectangle(this.areas[31]), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[62], this.areas[31], Color.White);
				}
			}
			else if (PriviRa.FrmShowIndex == 10)
			{
				// Page 10 uses NewChoose as a zero-based tab, without the − 1 the other pages
				// apply.
				this.areas[5].X = PriviRa.ScreenSize(122 + PriviRa.SongData.NewChoose * 113, true);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[21], this.areas[5], Color.White);
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[74], this.areas[0], Color.White);
			}
			else if (PriviRa.FrmShowIndex == 11)
			{
				PriviRa.spriteBatch.Draw(PriviRa.MainImg[60], this.areas[0], Color.White);
				// Hover always shows image 75. Otherwise OpenLY true shows 76, and false shows 75.
				if (PriviRa.MouseIndex == 190)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[75], PriviRa.GetRectangle(this.areas[34]), Color.White);
				}
				else if (PriviRa.OpenLY)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[76], this.areas[34], Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[75], this.areas[34], Color.White);
				}
			}
			// Highlights a key in a 5-column grid: 83 units per column from 1154 and 61 per row
			// from 298, in integer math. Index 12 lands at 1320 and 420. Index 26 has its own
			// fixed spot. Not shown on page 9.
			if (this.HighlightIndex != -1 && PriviRa.FrmShowIndex != 9)
			{
				if (this.HighlightIndex == 26)
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[24], new Rectangle(PriviRa.ScreenSize(1486, true), PriviRa.ScreenSize(238, false), PriviRa.ScreenSize(60, true), PriviRa.ScreenSize(35, false)), Color.White);
				}
				else
				{
					PriviRa.spriteBatch.Draw(PriviRa.MainImg[24], new Rectangle(PriviRa.ScreenSize(1154 + this.HighlightIndex % 5 * 83, true), PriviRa.ScreenSize(298 + this.HighlightIndex / 5 * 61, false), PriviRa.ScreenSize(60, true), PriviRa.ScreenSize(35, false)), Color.White);
				}
			}
			PriviRa.spriteBatch.End();
		}

		/// <summary>
		/// Thirty-five rectangles in screen units, built once in the constructor. Entries 5, 8, 13,
		/// 14, 16, 17, 18, 28 and 33 get X or Y rewritten while drawing, so they hold whatever the
		/// last draw set.
		/// </summary>
		private Rectangle[] areas;

		/// <summary>
		/// Selects the key panel image MainImg[16 + PageVariant] and is compared with
		/// PriviRa.HandwritePage.
		/// </summary>
		public int PageVariant;

		/// <summary>
		/// Design units the sound mode popup is raised above its rest position. It drops by 30 per
		/// drawn frame down to 0.
		/// </summary>
		public int SlideOffset;

		/// <summary>
		/// Preview tab to mark, or -1 for none.
		/// </summary>
		public int SelectedTab;

		private string pageText;

		/// <summary>
		/// These three positions are computed once, in screen units, in the constructor.
		/// </summary>
		private Point pageTextPos;
		private Point pinyinPos;
		private Point choosePagePos;

		/// <summary>
		/// Key grid cell to highlight, or -1 for none.
		/// </summary>
		public int HighlightIndex;

		/// <summary>
		/// Status animation frame, or -1 when off. Set from outside; only read here.
		/// </summary>
		public int DiskFrame;

		/// <summary>
		/// Current screen X of the flying sprite, and also its on/off switch: 0 means idle.
		/// </summary>
		public int FlyX;

		/// <summary>
		/// Screen Y of the flying sprite in raw pixels. It grows by 10 each frame while the sprite
		/// flies.
		/// </summary>
		public int FlyY;

		/// <summary>
		/// Gates both the room background and the three Roomstr lines.
		/// </summary>
		public bool ShowRoom;

		/// <summary>
		/// Lays out the areas in design units as x, y, width, height, over the boxes PriviRa's hit
		/// tests use (noted per row), and starts with no highlight, tab or status frame.
		/// </summary>
		public ScreenRenderer()
		{
			// Each row is the design x, y, width and height of one area. The row index is the
			// areas index the drawers use.
			int[,] layout =
			{
				{ 1128, 109, 460, 650 },  // 0 panel right of the list (search keys, page 9/11 buttons)
				{ 55, 690, 1070, 45 },    // 1 page bar
				{ 753, 699, 108, 27 },    // 2 page up, 753..861 by 699..726
				{ 866, 699, 152, 27 },    // 3 page down, 866..1018
				{ 60, 692, 180, 40 },     // 4 page title
				{ 122, 107, 110, 40 },    // 5 tab mark, tabs at 100..210 or 122..222 by 107..147
				{ 1372, 176, 100, 60 },   // 6 clear, 1372..1472 by 176..236
				{ 1459, 176, 100, 60 },   // 7 backspace, 1459..1559
				{ 138, 109, 80, 37 },     // 8 tab mark of page 4, 138..218 by 109..146
				{ 1128, 109, 460, 650 },  // 9 queued list, 1128..1588 by 109..759
				{ 1130, 359, 47, 121 },   // 10 its close, 1130..1177 by 359..480
				{ 1213, 687, 108, 66 },   // 11 its page up, 1213..1321 by 687..753
				{ 1411, 687, 108, 66 },   // 12 its page down, 1411..1519
				{ 1457, 192, 45, 45 },    // 13 row button, 1457..1502 by 192 + 61 × row
				{ 1508, 192, 45, 45 },    // 14 row button, 1508..1553
				{ 550, 325, 500, 250 },   // 15 next song and status frames, mid screen
				{ 877, 503, 680, 240 },   // 16 sound mode popup, 877..1557 by 503..743
				{ 915, 561, 125, 125 },   // 17 sound mode, 915 + 156 × mode by 561..686
				{ 1415, 503, 128, 38 },   // 18 its close, 1415..1543 by 503..541
				{ 917, 377, 626, 360 },   // 19 tuning popup, 917..1543 by 377..737
				{ 1218, 428, 142, 142 },  // 20 popup code 20, 1218..1360 by 428..570
				{ 1380, 428, 142, 142 },  // 21 code 21
				{ 1218, 556, 142, 142 },  // 22 code 22, by 556..698
				{ 1380, 556, 142, 142 },  // 23 code 23
				{ 991, 620, 60, 52 },     // 24 code 16, 991..1051 by 620..672
				{ 1038, 650, 60, 52 },    // 25 code 17, 1038..1098 by 650..702
				{ 1086, 620, 60, 52 },    // 26 code 18
				{ 1133, 650, 52, 52 },    // 27 code 19, 1133..1185
				{ 1003, 460, 77, 39 },    // 28 tuning button, 1003..1080 by 460..499
				{ 1400, 377, 128, 38 },   // 29 its close, 1400..1528 by 377..415
				{ 1180, 290, 361, 103 },  // 30 page 9 clear, 1180..1541 by 290..393
				{ 1180, 501, 361, 69 },   // 31 page 9 log out, by 501..570
				{ 450, 160, 1130, 600 },  // 32 room information and preview background
				{ 746, 179, 95, 43 },     // 33 preview button mark, 746..841 by 179..222
				{ 1180, 350, 361, 103 }   // 34 page 11 record, 1180..1541 by 350..453
			};
			// The array size and the loop bound must both match the number of layout rows when a
			// row is added.
			this.areas = new Rectangle[35];
			for (int i = 0; i < 35; i++)
			{
				this.areas[i] = PriviRa.GetChangeRec(layout[i, 0], layout[i, 1], layout[i, 2], layout[i, 3]);
			}
			this.pageTextPos = new Point(PriviRa.ScreenSize(300, true), PriviRa.ScreenSize(700, false));
			this.pinyinPos = new Point(PriviRa.ScreenSize(1160, true), PriviRa.ScreenSize(190, false));
			this.choosePagePos = new Point(PriviRa.ScreenSize(1335, true), PriviRa.ScreenSize(705, false));
			// The -1 sentinels switch off the key highlight, tab mark and status frames. FlyX
			// stays 0, so the fly animation starts idle.
			this.HighlightIndex = -1;
			this.SelectedTab = -1;
			this.DiskFrame = -1;
		}
	}
}
