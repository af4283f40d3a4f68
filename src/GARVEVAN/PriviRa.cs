/*
 * Runs a song-choosing touch screen as an XNA Game: each frame it draws the skin, the header and
 * the page chosen by FrmShowIndex, and it routes mouse, keyboard, handwriting and room-server
 * input into the shared SongRead, VodPlay and panel objects. Most state is public static and is
 * changed by the handlers in this class, with FrmShowIndex picking the page and ShowChooseSong,
 * ShowTY, ShowXG and ShowYL marking overlays. OnMouseDown records the press point and a highlight
 * code, and OnMouseUp performs the action, often testing the press point rather than the release
 * point. Draw shows a splash until the first frame sets loadRequested; Update then runs
 * FirstLoadData once, and nothing else runs until dataLoaded is set. Every hit area in this class
 * is given in a 1600 by 900 design layout and scaled through ScreenSize and InRect.
 */
using System;
using System.Linq;
using System.Threading;
using App.SongSelect;
using Des;
using Localization;
using Menu;
using Microsoft.Ink;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MP3RecX;
using Net;
using OsdInterop;
using Panels;
using PlayerEngine;
using ReadLock;
using Regsn;
using Screens;
using SoftDecoder;
using SongListView;
using SongScreenUi;
using VodInterop;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Panel = System.Windows.Forms.Panel;
using Screen = System.Windows.Forms.Screen;

namespace GARVEVAN
{
    /// <summary>
    /// Most fields are public static, so they hold one shared state for the program; the static
    /// constructor at the end sets the starting page before any instance exists. Instance fields
    /// hold input state, frame counters and the panels this class draws.
    /// </summary>
    public class PriviRa : Game
    {
        /// <summary>
        /// Command id passed to EnableMenuItem in InitHandwriting for the close item of the game
        /// window's system menu.
        /// </summary>
        private const int ScClose = 61536;
        /// <summary>
        /// Values of mainPanel.Mode: 0 is the private-list login, 1 the system code, 2 the food
        /// checkout login. The handlers compare mainPanel.Mode against these names.
        /// </summary>
        private const int ModeLogin = 0;
        private const int ModeExitCode = 1;
        private const int ModeCheckout = 2;
        /// <summary>
        /// Value of screenRenderer.PageVariant while the handwriting pad replaces the letter
        /// keypad; 0 is the keypad. Update hides the HandWrite panel whenever PageVariant differs
        /// from this or no song page is shown.
        /// </summary>
        internal const int HandwritePage = 1;
        /// <summary>
        /// spriteBatch is created in LoadContent; DrawPic and DrawHeaderText each wrap their
        /// drawing in their own Begin and End on it.
        /// </summary>
        GraphicsDeviceManager graphics; public static SpriteBatch spriteBatch;
        /// <summary>
        /// Texture tables filled by LoadTextures and read by fixed slot numbers, such as MainImg 11
        /// to 15 for the header and 77 to 80, 85 and 86 for the moving light bars in DrawPic.
        /// </summary>
        public static Texture2D[] SkinImg, MainImg, ControlImg, ChooseListTiltle, SongTypeImg, XgImg, MusciMode, OtherImg, FilmImg, FoodImg;
        /// <summary>
        /// set holds the settings loaded by the constructor before anything else runs; most
        /// branches in this class compare one of its string fields against a StringTable entry.
        /// </summary>
        Texture2D loadingTexture; public static Xmlset set;
        /// <summary>
        /// Design-to-screen ratios, 1600 over the screen width and 900 over its height. Dividing a
        /// design coordinate by them gives a screen pixel: at 1280 pixels wide the ratio is 1.25
        /// and design x 800 maps to 640.
        /// </summary>
        public static double ScreenHeightBL, ScreenWidthBL;
        public static MainImage Main_iamge;
        public static SongStatu SongState;
        public static OpenDog Dongle;
        /// <summary>
        /// FrmShowIndex selects what Draw and OnMouseUp handle: -1 home tiles, -2 the selection
        /// menu, -3 the keypad panel, -5 the menu panel, -6 food, -10 skins, 2 the singer grid, 12
        /// the search panel and the other values from 1 to 11 the song lists. ShowChooseSong is -1
        /// while the queue overlay is hidden, 0 for the chosen list and 1 for the EndSong list.
        /// MouseIndex is the pressed-control code OnMouseDown sets and OnMouseUp clears.
        /// </summary>
        public static int FrmShowIndex, MouseIndex,
                       ChooseNum, ShowChooseSong, Progress, ShowSkinInex;
        /// <summary>
        /// Built in FirstLoadData; the song, singer, queue, food and room tables used by every
        /// handler here are reached through it.
        /// </summary>
        public static SongRead SongData;
        public static SerialNumber LoadSN;
        public SingerFrm Singershow;
        SelectionMenu selectionMenu;
        public static Microsoft.Xna.Framework.SpriteFontX MainFont, Smallsfx, SecondaryFont, SmallFont, TooSmallFont;
        /// <summary>
        /// PrivateName and PrivatePass are stored after a successful keypad login so ShowPage(9)
        /// can call UpdatePrivate again on each reload. ResultString is written by the recognition
        /// thread and read by HandleSearchKeys.
        /// </summary>
        public static string showtext, ResultString, PrivateName, PrivatePass, YLName, LOCALIP, RoomName, ChooseSongCount, RunPath, ShowNextName;
        /// <summary>
        /// Image path chosen by LoadOSD and loaded by RefreshOsd while showCornerImage is set.
        /// </summary>
        string osdCornerImage;
        /// <summary>
        /// Screen position of the ChooseSongCount text drawn by DrawHeaderText.
        /// </summary>
        Point chooseCountPosition;
        /// <summary>
        /// The Ticks fields count Update calls, not seconds. mouseDownX and mouseDownY keep the
        /// last press point, which OnMouseUp tests for many buttons, so a press that drifts off
        /// before release still fires. lightPos1 to lightPos3 are the light bar positions DrawPic
        /// advances.
        /// </summary>
        int mouseDownX, mouseDownY, handwriteClearTicks,
                             progressTicks, previewSongIndex, diskFrameTicks,
                             roomPollTicks, playEndTicks, reservedTicks,
                             scrollTextTicks, osdTicks, cornerTicks,
                             lightLength, lightThickness, lightPos1,
                             lightPos2, lightPos3, nextSongCooldown;
        /// <summary>
        /// panel draws the bottom button bar and carries its pressed-button index. headerRects
        /// slots 0 to 5 and headerPoints 0 and 1 are set by InitHeaderLayout and read by DrawPic
        /// and DrawHeaderText.
        /// </summary>
        public PanelControl panel; Rectangle[] headerRects; Point[] headerPoints;
        public static VodPlay Play;
        ScreenRenderer screenRenderer;
        SongListPanel songListPanel;
        SongListView2 songList;
        /// <summary>
        /// serialPort exists only when set.isck matches in FirstLoadData, and CKSend checks the
        /// same setting before using it. mainPanel is the keypad panel whose Mode, Row, Note and
        /// BottomText the -3 page handlers edit.
        /// </summary>
        ClassCK serialPort; MainPanel mainPanel;
        SkinScreen skinScreen;
        MenuPanel menuPanel;
        public static SCNET scnet;
        public static FoodFrm food;
        public static OSDSHOW OSD;
        public static TvVedio TVPannel;
        /// <summary>
        /// Overlay flags: ShowTY and ShowXG are the two popups HitTestPopup tests, ShowYL the panel
        /// opened from a song row's third button, ISFullScreen the enlarged video and ISLOCK the
        /// input lock set by room polling. dongleVerified is set only by CheckDonglePassword.
        /// </summary>
        public static bool ShowNextImg, ISFullScreen, EnableNextOrder, HandResultShown, ShowTY, ShowXG, ShowDisk, LoginPrivate, ShowYL, ISLOCK, dongleVerified, OpenLY, IsupdateSongList;
        /// <summary>
        /// Windows Forms panels added over the game window in the constructor: Vedio is the video
        /// target, HandWrite the ink pad and YlVedio the panel shown with ShowYL.
        /// </summary>
        public static Panel Vedio, HandWrite, YlVedio;
        /// <summary>
        /// ControlTxt is passed to android.Accepinformation on every Update while Android use is
        /// on. LanPic is the language folder prefix chosen in the constructor and put before every
        /// language-specific texture name.
        /// </summary>
        public string ControlTxt, LanPic;
        /// <summary>
        /// Created by InitHandwriting; recognizerContext and the results are replaced on each pass
        /// of RecognizeLoop, which runs on its own thread.
        /// </summary>
        InkCollector inkCollector;
        Recognizers recognizers;
        RecognizerContext recognizerContext;
        RecognitionResult recognitionResult;
        RecognitionStatus recognitionStatus;
        RecognitionAlternates recognitionAlternates;
        /// <summary>
        /// netReceiveThread runs scnet.receive and CheckServerState watches its state;
        /// recognizeThread runs RecognizeLoop; receiveThread runs android.ReceiveMessages.
        /// </summary>
        Thread netReceiveThread, recognizeThread;
        public Thread receiveThread;
        /// <summary>
        /// strokeFinished is set on the UI thread by HandWrite_MouseUp and cleared by
        /// RecognizeLoop. loadRequested and dataLoaded order start-up: DrawSplash sets the first,
        /// Update then runs FirstLoadData, which sets the second. holdingChoose is true from
        /// pressing a queue row's up button until the hold timer fires or the release handles it.
        /// </summary>
        bool strokeFinished, readFromCdrom, fromSingerSearch, loadRequested, dataLoaded,
                    serverChecked, showCornerImage, scrollTextActive, splashDrawn, holdingChoose, fromSongList;
        MP3RecorderXClass recorder;
        public static Android android;
        /// <summary>
        /// HYtime counts Update calls since the last press and triggers full screen at set.HYTime *
        /// 60. overlayTicks paces ScrollTvLabel. TimeCount and MouseChoose belong to the hold
        /// timer: ticks seen and the queue row being held.
        /// </summary>
        public int HYtime, overlayTicks, TimeCount, MouseChoose;
        /// <summary>
        /// Ticks every 100 ms once OnMouseDown starts it, so the six ticks HoldTimer_Tick waits for
        /// make a hold of about 0.6 s.
        /// </summary>
        System.Windows.Forms.Timer holdTimer;
        /// <summary>
        /// Current and previous input states; the pairs let CheckVideoClick and IsKeyPressed react
        /// only to the change from released to pressed.
        /// </summary>
        MouseState mouseState, previousMouseState;
        KeyboardState keyboardState, previousKeyboardState;
        GamePadState gamePadState, previousGamePadState;
        /// <summary>
        /// Long press on a queue row's up button: after six ticks the row is moved to target 1
        /// instead of one step up. Example: page 2, row 3 is queue row 11, and it moves to position
        /// 1. The timer stops and TimeCount resets so the next press counts from zero.
        /// </summary>
        private void HoldTimer_Tick(object sender, EventArgs e)
        {
            TimeCount++;
            if (TimeCount == 6)
            {
                SongData.ChooseEdit(MouseChoose + (SongData.ChoosePage.NowPage - 1) * 8, 1, 0);
                holdTimer.Stop();
                TimeCount = 0;
                // With holdingChoose cleared, the OnMouseUp that ends this hold skips its one-step
                // move, so the row moves only once.
                holdingChoose = false;
            }
        }
        /// <summary>
        /// Performs the action for a click, checked in a fixed order where a match returns: room
        /// overlay, seek bar, header volume buttons, popups, the ShowYL panel, the bottom bar, the
        /// queue overlay and then the current page. Some areas are tested at the release point and
        /// others at the press point kept by OnMouseDown.
        /// </summary>
        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int x = e.X, y = e.Y;
            // While room polling has locked the terminal, every click is dropped here, before any
            // highlight is cleared.
            if (ISLOCK)
            {
                return;
            }
            // Clears the pressed highlights set by OnMouseDown, so the pressed look lasts only
            // while the button is held.
            panel.mouseindex = -1;
            mainPanel.HighlightIndex = -1;
            MouseIndex = -1;
            screenRenderer.HighlightIndex = -1;
            screenRenderer.SelectedTab = -1;
            // The room information overlay closes on any click, and that click does nothing else.
            if (screenRenderer.ShowRoom)
            {
                screenRenderer.ShowRoom = false;
                return;
            }
            // Seek bar from design x 684 to 921: the release x becomes a fraction of the 237-unit
            // bar in screen pixels. Example at 1600 wide: x 802 gives (802 - 684) / 237, about
            // 0.5, the middle of the song.
            if (set.ISgame == StringTable.Get(292) && InRect(x, y, 684, 921, 880, 890))
            {
                Play.SetPosition((float)(x - ScreenSize(684, true)) / ScreenSize(237, true));
            }
            // Header volume buttons, matched on the press point: the left one at design x 1345
            // lowers the volume with code 7 and the right one at 1480 raises it with code 6.
            if (InRect(mouseDownX, mouseDownY, 1345, 1383, 35, 74))
            {
                ControlVedio(7);
                return;
            }
            if (InRect(mouseDownX, mouseDownY, 1480, 1519, 35, 74))
            {
                ControlVedio(6);
                return;
            }
            int popupHit;
            // Popup codes come from HitTestPopup: 25 closes both popups, 1 to 4 choose a sound
            // mode, 10 to 15 are the tune buttons, 16 to 19 and 20 to 23 each send serial commands
            // 0 to 3, and 0 is the popup background, which takes the click without acting.
            if (ShowTY || ShowXG)
            {
                popupHit = HitTestPopup(x, y);
                if (popupHit >= 0)
                {
                    if (popupHit == 25)
                    {
                        ShowXG = ShowTY = false; return;
                    }
                    if (popupHit >= 1 && popupHit <= 4)
                    {
                        SelectSoundMode(popupHit);
                        return;
                    }
                    if (popupHit >= 10 && popupHit <= 15)
                    {
                        HandleTuneButton(popupHit - 10); return;
                    }
                    if (popupHit >= 16 && popupHit <= 19)
                    {
                        CKSend(popupHit - 16);
                        return;
                    }
                    if (popupHit >= 20 && popupHit <= 23)
                    {
                        CKSend(popupHit - 20);
                    }
                    return;
                }
            }
            int button;
            // Buttons of the ShowYL panel, four across from design x 746 in steps of 100: 0 queues
            // the song and moves it up, 1 stores it in the private list, 2 queues it at the end
            // and 3 closes the panel.
            if (ShowYL)
            {
                for (button = 0; button < 4; button++)
                {
                    if (InRect(x, y, 746 + 100 * button, 841 + 100 * button, 179, 222))
                    {
                        // previewSongIndex indexes the whole song table and the list shows seven
                        // rows per page, so the title colour row is the index modulo 7: index 9
                        // colours row 2. ChooseEdit with the last row and target 1 moves the new
                        // song to position 1. FlyX and FlyY hand the click point to
                        // screenRenderer.
                        if (button == 0)
                        {
                            SongData.AddSong(SongData.Page.SongTab.Rows[previewSongIndex]);
                            SongData.ChooseEdit(SongData.ChooseSongTable.Rows.Count - 1, 1, 0);
                            songList.TitleColors[previewSongIndex % 7] = Color.Red;
                            VodNative.StopFileSoft();
                            YlVedio.Visible = false;
                            ShowYL = false;
                            screenRenderer.FlyX = x;
                            screenRenderer.FlyY = y;
                            return;
                        }
                        if (button == 1)
                        {//收藏
                            // Without a private-list login, message frame 1 is shown instead;
                            // Update clears DiskFrame after 60 calls.
                            if (!LoginPrivate)
                            {
                                screenRenderer.DiskFrame = 1; return;
                            }
                            else
                            {
                                SongData.InsertPrivateSong(previewSongIndex);
                                return;
                            }
                        }
                        if (button == 2)
                        {
                            // Same as button 0, except the song stays at the end of the queue.
                            SongData.AddSong(SongData.Page.SongTab.Rows[previewSongIndex]);
                            songList.TitleColors[previewSongIndex % 7] = Color.Red;
                            VodNative.StopFileSoft();
                            ShowYL = false;
                            YlVedio.Visible = false;
                            return;
                        }
                        if (button == 3)
                        {
                            YlVedio.Visible = false;
                            ShowYL = false;
                        }
                        return;
                    }
                }
            }
            int index;
            // Bottom bar: five buttons on the left from design x 62 and five on the right from x
            // 956, each 110 wide in steps of 118. The left buttons act on the release point:
            // button 0 goes back and 1 to 4 pass their own number to ControlVedio. The right
            // buttons act on the press point.
            for (index = 0; index < 5; index++)
            {
                if (InRect(x, y, 62 + 118 * index, 172 + 118 * index, 770, 880))
                {
                    if (index >= 1)
                    {
                        ControlVedio(index);
                    }
                    else
                    {
                        GoBack(0);
                    }
                }
                else if (InRect(mouseDownX, mouseDownY, 956 + 118 * index, 1066 + 118 * index, 770, 880))
                {
                    // Right button 4 goes back like left button 0.
                    if (index == 4)
                    {
                        GoBack(0);
                        return;
                    }
                    if (index == 3)
                    {
                        // Right button 3 opens or closes the queue overlay; opening reads the
                        // chosen list and pages it before showing list 0.
                        if (ShowChooseSong != -1)
                        {
                            ShowChooseSong = -1;
                        }
                        else
                        {
                            SongData.ChooseRead();
                            SongData.PageChooseSongDown();
                            ShowChooseSong = 0;
                        }
                        return;
                    }
                    // Right button 0 opens the menu page -5 only when both isgg and JsEnabled
                    // match; otherwise it does nothing.
                    if (index == 0 && set.isgg == StringTable.Get(298) && set.JsEnabled == StringTable.Get(304))
                    {
                        FrmShowIndex = -5; return;
                    }
                    // Right buttons 2 and 1 toggle the two popups, and opening one closes the
                    // other. Opening the ShowXG popup also sets screenRenderer.SlideOffset to the
                    // screen height.
                    if (index == 2)
                    {
                        if (ShowTY)
                        {
                            ShowTY = false;
                        }
                        else
                        {
                            ShowXG = false; ShowTY = true;
                        }
                        return;
                    }
                    if (index == 1)
                    {
                        screenRenderer.SlideOffset = set.ScreenHight;
                        if (ShowXG)
                        {
                            ShowXG = false;
                        }
                        else
                        {
                            ShowXG = true; ShowTY = false;
                        }
                    }
                    return;
                }
            }
            int row;
            if (ShowChooseSong == 0 || ShowChooseSong == 1)
            {
                // Queue overlay at design x 1128 to 1588. The tab at y 359 to 480 closes it, the
                // two header tabs switch between list 0 and list 1 and reload only when the list
                // changes, and rows lie 61 units apart from y 192, eight to a page.
                if (InRect(x, y, 1130, 1177, 359, 480))
                {
                    ShowChooseSong = -1;
                    return;
                }
                if (InRect(x, y, 1135, 1360, 120, 182))
                {
                    if (ShowChooseSong != 0)
                    {
                        ShowChooseSong = 0;
                        SongData.ChooseRead(); SongData.PageChooseSongDown();
                    }
                    return;
                }
                if (InRect(x, y, 1368, 1583, 120, 182))
                {
                    if (ShowChooseSong != 1)
                    {
                        ShowChooseSong = 1;
                        SongData.EndSongRead();
                        SongData.PageEndSongDown();
                    }
                    return;
                }
                // Up button of a chosen row. If the hold timer has not fired yet, the click moves
                // the row one step up; if it has, holdingChoose is already false and the click
                // only returns.
                if (SongData.ChooseNum > 0 && ShowChooseSong == 0)
                {
                    for (row = 0; row < SongData.ChooseNum; row++)
                    {
                        if (InRect(x, y, 1457, 1502, 192 + row * 61, 237 + row * 61))
                        {
                            if (holdingChoose)
                            {
                                holdTimer.Stop();
                                TimeCount = 0;
                                // The row and its target, row - 1, take a page base of eight rows
                                // per page. Example: page 2, row 3 moves queue row 11 to 10.
                                SongData.ChooseEdit(row + (SongData.ChoosePage.NowPage - 1) * 8, row - 1 + (SongData.ChoosePage.NowPage - 1) * 8, 0);
                            }
                            return;
                        }
                    }
                    // Delete button of a chosen row, passed to ChooseEdit with target -1 and mode
                    // 1.
                    for (row = 0; row < SongData.ChooseNum; row++)
                    {
                        if (InRect(x, y, 1508, 1553, 192 + row * 61, 237 + row * 61))
                        {
                            SongData.ChooseEdit(row + (SongData.ChoosePage.NowPage - 1) * 8, -1, 1);
                            return;
                        }
                    }
                }

                // A click on an EndSong row queues that song again. Example: page 3, row 2 reads
                // EndSongPage row (3 - 1) * 8 + 2 = 18.
                if (SongData.ChooseNum > 0 && ShowChooseSong == 1)
                {
                    for (row = 0; row < SongData.ChooseNum; row++)
                    {//点播已唱歌曲
                        if (InRect(x, y, 1194, 1571, 189 + row * 61, 245 + row * 61))
                        {
                            SongData.AddSong(SongData.EndSongPage.SongTab.Rows[(SongData.EndSongPage.NowPage - 1) * 8 + row]);
                            screenRenderer.FlyX = x;
                            screenRenderer.FlyY = y;
                            return;
                        }
                    }
                }
                // Page buttons of the overlay, matched on the press point; each pages whichever
                // list is shown.
                if (InRect(mouseDownX, mouseDownY, 1213, 1321, 687, 753))
                {
                    if (ShowChooseSong == 0)
                    {
                        SongData.PageChooseSongUp();
                    }
                    else
                    {
                        SongData.PageEndSongUp();
                    }
                    return;
                }
                if (InRect(mouseDownX, mouseDownY, 1411, 1519, 687, 753))
                {
                    if (ShowChooseSong == 0)
                    {
                        SongData.PageChooseSongDown();
                    }
                    else
                    {
                        SongData.PageEndSongDown();
                    }
                    return;
                }
                // Any other click inside the overlay stops here, so the page underneath does not
                // react.
                if (InRect(x, y, 1128, 1588, 109, 759))
                {
                    return;
                }
            }
            int tab;
            if (FrmShowIndex == -1)
            {
                // Home tiles, in rows at design y 183 to 419 and 431 to 667. Each tile sets
                // FrmShowIndex before calling ShowPage, because ShowPage's reset reads
                // FrmShowIndex to choose ChooseNum. songList.ScrollOffset 1399 is the value each
                // song list entry in this class starts from.
                Main_iamge.mouseindex = -1;
                if (InRect(x, y, 206, 688, 183, 419))
                {
                    FrmShowIndex = 2;
                    Singershow.SlideOffset = Singershow.width;
                    ShowPage(2, true);
                    return;
                }
                if (InRect(x, y, 698, 934, 183, 419))
                {
                    songList.ScrollOffset = 1399;
                    FrmShowIndex = 10;
                    ShowPage(10, true);
                    return;
                }
                if (InRect(x, y, 206, 442, 431, 667))
                {
                    songList.ScrollOffset = 1399;
                    FrmShowIndex = 1;
                    ShowPage(1, true);
                    return;
                }
                if (InRect(x, y, 452, 688, 431, 667))
                {
                    FrmShowIndex = 3;
                    songList.ScrollOffset = 1399;
                    ShowPage(3, true);
                    return;
                }
                if (InRect(x, y, 698, 934, 431, 667))
                {
                    FrmShowIndex = 4;
                    songList.ScrollOffset = 1399;
                    ShowPage(4, true);
                    return;
                }
                // The search tile opens page 12 without ShowPage; it only clears the singer search
                // text and count, so results appear once a key makes LoadData run.
                if (InRect(x, y, 945, 1181, 183, 419))
                {
                    SongData.SinerType = StringTable.Get(310);
                    SongData.SingerPinyin = "";
                    SongData.SingerFontNum = 0;
                    FrmShowIndex = 12;
                    songListPanel.SlideOffset = 800;
                    return;
                }
                if (InRect(x, y, 945, 1427, 431, 667))
                {
                    FrmShowIndex = 5;
                    songList.ScrollOffset = 1399;
                    ShowPage(5, true);
                    return;
                }
                // The last tile of the first row opens the selection menu -2 with its scroll
                // offset at 600.
                if (InRect(x, y, 1191, 1427, 183, 419))
                {
                    FrmShowIndex = -2;
                    selectionMenu.ScrollOffset = 600;
                    return;
                }
            }
            else if (FrmShowIndex == 1)
            {
                // Song list pages try swipes and page buttons first, then the search keys, whose
                // handler also takes row clicks.
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
            }
            else if (FrmShowIndex == 3)
            {
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
                // Page 3 tabs, eight across from design x 100 in steps of 113, are taken only
                // while songList.ShiftOffset is 0; HandleSongPaging sets it to -50 or 50 on a
                // swipe. The tab sets LanType to its 0-based index and ChooseNum to its 1-based
                // number before reading with code 2.
                for (tab = 0; tab < 8; tab++)
                {
                    if (InRect(x, y, 100 + tab * 113, 210 + tab * 113, 107, 144) && songList.ShiftOffset == 0)
                    {
                        ChooseNum = tab + 1;
                        SongData.SingerPinyin = ""; SongData.LanType = tab; SongData.FontNum = 0;
                        SongData.AllSongRead(2); SongData.PageSongDown(true, true);
                        songList.ScrollOffset = 1399;
                        songList.UpdateTitleColors();
                        return;
                    }
                }
            }
            // Page 7 is tested with a plain if, and every path through it returns, so nothing
            // below handles its clicks.
            if (FrmShowIndex == 7)
            {
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
                for (tab = 0; tab < 8; tab++)
                {
                    if (InRect(x, y, 100 + tab * 113, 210 + tab * 113, 107, 144) && songList.ShiftOffset == 0)
                    {
                        // Tab 8 uses a fixed type string while tabs 1 to 7 use their number as
                        // text; ShowPage with reset false reloads page 7 keeping that type.
                        ChooseNum = tab + 1;
                        if (ChooseNum == 8)
                        {
                            SongData.SongType = StringTable.Get(316);
                        }
                        else
                        {
                            SongData.SongType = ChooseNum.ToString();
                        }
                        ShowPage(7, false);
                        songList.ScrollOffset = 1399;
                        songList.UpdateTitleColors();
                        return;
                    }
                }
                return;
            }
            int foodIndex;
            string memberCode;
            if (FrmShowIndex == -5)
            {
                // Menu tiles: 0 shows message frame 2, sends serial command 15 and calls SetHelp;
                // 1 opens the food page; 2 shows the room overlay, which the next click closes.
                // Tile 3 has no action here.
                switch (HitTestTile(x, y, 4))
                {
                    case -1: break;
                    case 0:
                        screenRenderer.DiskFrame = 2; CKSend(15); SongData.SetHelp(); break;
                    case 1:
                        FrmShowIndex = -6; ShowPage(-6, true); break;
                    case 2:
                        screenRenderer.ShowRoom = true;
                        SongData.RoomInformation();
                        break;
                }
            }
            else if (FrmShowIndex == -6)
            {
                // Food category tabs along design y 188 to 235 each set FoodShowIndex, clear the
                // selection and load their own list code, 15, 17 or 18.
                if (InRect(x, y, 135, 414, 188, 235))
                {
                    food.FoodShowIndex = 0;
                    food.ChooseIndex = -1;
                    SongData.AllSongRead(15); SongData.FoodPageDownORUp(true);
                    return;
                }
                if (InRect(x, y, 419, 696, 188, 235))
                {
                    food.FoodShowIndex = 1;
                    food.ChooseIndex = -1;
                    SongData.AllSongRead(17); SongData.FoodPageDownORUp(true);
                    return;
                }
                if (InRect(x, y, 702, 964, 188, 235))
                {
                    food.FoodShowIndex = 2;
                    food.ChooseIndex = -1;
                    SongData.AllSongRead(18); SongData.FoodPageDownORUp(true);
                    food.SetColor();
                    return;
                }
                // Food type page buttons, matched on the press point, act only when there are more
                // than eight types.
                if (InRect(mouseDownX, mouseDownY, 1057, 1137, 628, 668))
                {
                    if (SongData.FTPage.Count > 8)
                    {
                        SongData.FoodTypePageDownORUp(false);
                    }
                    return;
                }
                if (InRect(mouseDownX, mouseDownY, 1255, 1335, 628, 688))
                {
                    if (SongData.FTPage.Count > 8)
                    {
                        SongData.FoodTypePageDownORUp(true);
                    }
                    return;
                }
                // Each of the eight rows is tested in two columns: the type list on the right, 46
                // units per row from y 252, and the food list on the left, 39 units per row from y
                // 297.
                for (row = 0; row < 8; row++)
                {
                    if (InRect(x, y, 1024, 1464, 252 + 46 * row, 295 + 46 * row))
                    {
                        // Rows past the end of the last type page are ignored. Example: with 11
                        // types on page 2, rows 0 to 2 give 8 to 10 and are taken, and row 3 gives
                        // 11 and is not. FoodTypeTxt is read by the row on the page.
                        if ((SongData.FTPage.NowPage - 1) * 8 + row < SongData.FTPage.Count)
                        {
                            SongData.FoodChooseTypeName = SongData.FoodTypeTxt[row, 0];
                            food.TypeColorSet(row);
                            SongData.AllSongRead(15); SongData.FoodPageDownORUp(true);
                            return;
                        }
                    }
                    else if (InRect(x, y, 186, 886, 297 + 39 * row, 330 + 39 * row))
                    {
                        // Only selects the row; the buttons below act on it. The check against
                        // FPage.Count keeps empty rows on the last page from being selected.
                        foodIndex = (SongData.FPage.NowPage - 1) * 8 + row;
                        if (foodIndex < SongData.FPage.Count && foodIndex >= 0)
                        {
                            food.ChooseIndex = row;
                        }
                        return;
                    }
                }
                // Food buttons, six across from design x 167 in steps of 137: 0 adds one of the
                // selected food, 1 reduces it, 2 deletes it and clears the selection, 3 opens
                // checkout, 4 and 5 page the food list. Buttons 0 to 2 do nothing without a
                // selected row.
                for (button = 0; button < 6; button++)
                {
                    if (InRect(x, y, 167 + 137 * button, 247 + 137 * button, 628, 668))
                    {
                        if (button == 0)
                        {
                            if (food.ChooseIndex != -1)
                            {
                                SongData.AddFood(SongData.FPage.SongTab.Rows[(SongData.FPage.NowPage - 1) * 8 + food.ChooseIndex]);
                            }
                        }
                        else if (button == 1)
                        {
                            if (food.ChooseIndex != -1)
                            {
                                SongData.RedFood(SongData.FPage.SongTab.Rows[(SongData.FPage.NowPage - 1) * 8 + food.ChooseIndex]);
                            }
                        }
                        else if (button == 2)
                        {
                            if (food.ChooseIndex != -1)
                            {
                                SongData.DelFood(SongData.FPage.SongTab.Rows[(SongData.FPage.NowPage - 1) * 8 + food.ChooseIndex]);
                                food.ChooseIndex = -1;
                            }
                        }
                        else if (button == 3)
                        {
                            // Checkout opens only when the ordered food table has rows; it
                            // switches to the keypad page in checkout mode with both fields empty
                            // and the panel's SlideOffset set to its SlideSpeed.
                            if (SongData.FoodDXDtable.Rows.Count > 0)
                            {
                                mainPanel.Mode = ModeCheckout;
                                mainPanel.SlideOffset = mainPanel.SlideSpeed; mainPanel.Note = ""; mainPanel.BottomText = ""; FrmShowIndex = -3;
                            }
                        }
                        else if (button == 4)
                        {
                            if (SongData.FPage.Count > 8)
                            {
                                SongData.FoodPageDownORUp(false);
                            }
                        }
                        else if (button == 5)
                        {
                            SongData.FoodPageDownORUp(true);
                        }
                        return;
                    }
                }
            }
            else if (FrmShowIndex == -10)
            {
                // Skin choices form a 2 by 2 grid: index % 2 picks the column, 784 units apart,
                // and index / 2 the row, 327 apart. Example: index 3 covers design x 959 to 1480
                // and y 422 to 715. The choice becomes ShowSkinInex, which DrawPic reads.
                for (index = 0; index < 4; index++)
                {
                    if (InRect(x, y, 175 + (index % 2 * 784), 696 + (index % 2 * 784), 95 + (index / 2 * 327), 388 + (index / 2 * 327)))
                    {
                        ShowSkinInex = index; return;
                    }
                }
            }
            else if (FrmShowIndex == -2)
            {
                // Selection menu tiles from HitTestTile with eight tiles: 0 page 7, 1 the private
                // list or its login, 2 and 3 the disk source, 4 recordings, 5 skins and 7 the
                // exit-code keypad. Tile 6 has no action here.
                switch (HitTestTile(x, y, 8))
                {
                    case -1: break;
                    case 0:
                        FrmShowIndex = 7; songList.ScrollOffset = 1399; ShowPage(7, true); break;
                    case 1:
                        // With a login the private list opens at once; without one the keypad
                        // opens in login mode, and a good login there opens page 9.
                        if (LoginPrivate)
                        {
                            FrmShowIndex = 9; songList.ScrollOffset = 1399; ShowPage(9, true);
                        }
                        else
                        {
                            mainPanel.Mode = ModeLogin;
                            mainPanel.SlideOffset = mainPanel.SlideSpeed; mainPanel.Note = ""; mainPanel.BottomText = ""; FrmShowIndex = -3;
                        }
                        break;
                    case 2:
                        // Tiles 2 and 3 only set readFromCdrom and show message frame 0; once
                        // ShowDisk is set, Update passes the source matching readFromCdrom to
                        // ReadDisk.
                        if (set.IScdrom == StringTable.Get(322))
                        {
                            readFromCdrom = true;
                            screenRenderer.DiskFrame = 0;
                        }
                        break;
                    case 3:
                        if (set.IScdrom == StringTable.Get(328))
                        {
                            readFromCdrom = false;
                            screenRenderer.DiskFrame = 0;
                        }
                        break;
                    case 4:
                        // Recordings open only when isly matches; this page starts its list scroll
                        // at 1299 rather than 1399.
                        if (set.isly == StringTable.Get(334))
                        {
                            FrmShowIndex = 11; songList.ScrollOffset = 1299; ShowPage(11, true);
                        }
                        break;
                    case 5:
                        FrmShowIndex = -10;
                        break;
                    case 7:
                        mainPanel.Note = "";
                        mainPanel.BottomText = "";
                        mainPanel.Mode = ModeExitCode;
                        mainPanel.SlideOffset = mainPanel.SlideSpeed; FrmShowIndex = -3;
                        break;
                }
            }
            else if (FrmShowIndex == -3)
            {
                // Keypad page: the two field rows choose where digits go, Row 0 for Note and Row 1
                // for BottomText, while the digits themselves are typed in OnMouseDown. The
                // confirm button is matched on the press point.
                if (InRect(x, y, 512, 872, 322, 382))
                {
                    mainPanel.Row = 0;
                    return;
                }
                if (InRect(x, y, 512, 872, 401, 461))
                {
                    mainPanel.Row = 1;
                    return;
                }
                if (InRect(mouseDownX, mouseDownY, 510, 872, 478, 538))
                {
                    // Login needs a non-empty Note. On success the name and password are kept so
                    // ShowPage(9) can log in again when the list reloads; on failure message frame
                    // 1 is shown.
                    if (mainPanel.Mode == ModeLogin && mainPanel.Note != "")
                    {
                        if (SongData.UpdatePrivate(mainPanel.Note, mainPanel.BottomText))
                        {
                            FrmShowIndex = 9;
                            PrivateName = mainPanel.Note;
                            PrivatePass = mainPanel.BottomText;
                            ShowPage(9, true);
                            LoginPrivate = true;
                        }
                        else
                        {
                            screenRenderer.DiskFrame = 1;
                        }
                    }
                    else if (mainPanel.Mode == ModeCheckout && mainPanel.Note != "")
                    {
                        // Checkout login returns a member code, empty on failure. On success the
                        // order is sent with QRFood and the food page returns showing list 17,
                        // with both fields cleared.
                        memberCode = SongData.JSLogin(mainPanel.Note, mainPanel.BottomText);
                        if (memberCode != "")
                        {
                            screenRenderer.DiskFrame = 3;
                            SongData.QRFood(memberCode);
                            food.FoodShowIndex = 1;
                            food.ChooseIndex = -1;
                            SongData.AllSongRead(17); SongData.FoodPageDownORUp(true);
                            mainPanel.BottomText = "";
                            mainPanel.Note = "";
                            FrmShowIndex = -6;
                        }
                        else
                        {
                            screenRenderer.DiskFrame = 1;
                        }
                    }
                    else if (mainPanel.Mode == ModeExitCode)
                    {
                        // Exit-code mode tests only BottomText; a code matching neither setting
                        // does nothing and leaves the keypad open.
                        CheckSystemCode(mainPanel.BottomText);
                    }
                }
            }
            else if (FrmShowIndex == 4)
            {
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
                // Page 4 has ten tabs, 90 units apart from design x 138; SongType takes the
                // 0-based tab number as text.
                for (tab = 0; tab < 10; tab++)
                {
                    if (InRect(x, y, 138 + tab * 90, 218 + tab * 90, 109, 146) && songList.ShiftOffset == 0)
                    {
                        ChooseNum = tab + 1;
                        SongData.SingerPinyin = ""; SongData.SongType = tab.ToString(); SongData.FontNum = 0;
                        SongData.AllSongRead(1); SongData.PageSongDown(true, true);
                        songList.UpdateTitleColors();
                        songList.ScrollOffset = 1399;
                        return;
                    }
                }
            }
            else if (FrmShowIndex == 9)
            {
                // Private list buttons, matched on the press point: the upper one clears the list
                // and reloads it, and the lower one logs out and goes home.
                if (InRect(mouseDownX, mouseDownY, 1180, 1541, 290, 393))
                {
                    SongData.ClearPrivate(); ShowPage(9, true);
                }
                else if (InRect(mouseDownX, mouseDownY, 1180, 1541, 501, 570))
                {
                    LoginPrivate = false; GoBack(0);
                }
                else if (HandleSongPaging(x, y))
                {
                }
                else if (HandleSearchKeys(x, y))
                {
                }
            }
            else if (FrmShowIndex == 10)
            {
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
                // Page 10 tabs set NewChoose to 0, 1 or 2 and reload with reset false so that
                // choice is kept.
                for (tab = 0; tab < 3; tab++)
                {
                    if (InRect(x, y, 122 + tab * 111, 222 + tab * 111, 110, 147) && songList.ShiftOffset == 0)
                    {
                        SongData.NewChoose = tab; songList.ScrollOffset = 1399; ShowPage(10, false);
                    }
                }
            }
            else if (FrmShowIndex == 11)
            {
                // Record button, matched on the press point. Stopping reloads page 11 so the new
                // file is listed; starting names the file from the current time. The click then
                // goes on to paging and the search keys.
                if (InRect(mouseDownX, mouseDownY, 1180, 1541, 350, 453))
                {
                    if (OpenLY)
                    {
                        OpenLY = false;
                        recorder.Stop();
                        ShowPage(11, false);
                    }
                    else
                    {
                        recorder.FileName = BuildRecordFileName();
                        recorder.Play();
                        OpenLY = true;
                    }
                }
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
            }
            else if (FrmShowIndex == 12)
            {
                // Search panel: only the search keys act until SingerPinyin has text; then the
                // song column at design x 82 to 420 and the singer column at x 435 to 695 each
                // have seven rows 50 units apart.
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
                if (SongData.SingerPinyin != "")
                {
                    for (row = 0; row < 7; row++)
                    {
                        if (InRect(x, y, 82, 420, 283 + row * 50, 313 + row * 50) && row < SongData.SongNowShowNum)
                        {
                            // Seven songs per page, so page 3, row 4 queues row (3 - 1) * 7 + 4 =
                            // 18.
                            SongData.AddSong(SongData.Page.SongTab.Rows[(SongData.Page.NowPage - 1) * 7 + row]);
                            songListPanel.UpdateSongColors();
                            screenRenderer.FlyX = x;
                            screenRenderer.FlyY = y;
                            return;
                        }
                    }
                    for (row = 0; row < 7; row++)
                    {
                        if (InRect(x, y, 435, 695, 283 + row * 50, 313 + row * 50) && row < SongData.SingerNowShowNum)
                        {
                            // fromSingerSearch makes GoBack from page 6 return to this panel
                            // instead of the singer grid or home.
                            fromSingerSearch = true;
                            songList.ScrollOffset = 1399;
                            FrmShowIndex = 6;
                            SongData.SingerName = SongData.SingerNameNow[row];
                            ShowPage(FrmShowIndex, true);
                            return;
                        }
                    }
                    // Paging buttons six across from design x 97, matched on the press point: 0
                    // and 1 page the songs and copy the next page's names and count into the shown
                    // ones, 2 and 3 page the singers. Each does nothing when its list fits on one
                    // page of seven.
                    for (button = 0; button < 6; button++)
                    {
                        if (InRect(mouseDownX, mouseDownY, 97 + 170 * button, 180 + 170 * button, 682, 710))
                        {
                            if (button == 0)
                            {
                                if (SongData.Page.Count <= 7)
                                {
                                    return;
                                }

                                SongData.PageSongDown(false, false);
                                SongData.SongNameNow = SongData.SongNameNext;
                                SongData.SongNowShowNum = SongData.SongNexyShowNum;
                                songListPanel.UpdateSongColors();
                                return;
                            }
                            else if (button == 1)
                            {
                                if (SongData.Page.Count <= 7)
                                {
                                    return;
                                }

                                SongData.PageSongDown(false, true);
                                SongData.SongNameNow = SongData.SongNameNext;
                                SongData.SongNowShowNum = SongData.SongNexyShowNum;
                                songListPanel.UpdateSongColors();
                                return;
                            }
                            else if (button == 2)
                            {
                                if (SongData.SPage.Count <= 7)
                                {
                                    return;
                                }

                                SongData.KgouPageSingerDown(false, false);
                                SongData.SingerNowShowNum = SongData.SingerNexyShowNum;
                                return;
                            }
                            else if (button == 3)
                            {
                                if (SongData.SPage.Count <= 7)
                                {
                                    return;
                                }

                                SongData.KgouPageSingerDown(false, true);
                                SongData.SingerNowShowNum = SongData.SingerNexyShowNum;
                            }
                            return;
                        }
                    }

                    return;
                }
            }
            else if (FrmShowIndex == 5)
            {
                // Page 5 tabs are eight across from design x 122 in steps of 111 and set LXType
                // before reading with code 3.
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
                for (tab = 0; tab < 8; tab++)
                {
                    if (InRect(x, y, 122 + tab * 111, 222 + tab * 111, 110, 147) && songList.ShiftOffset == 0)
                    {
                        ChooseNum = tab + 1;
                        SongData.SingerPinyin = ""; SongData.LXType = tab; SongData.FontNum = 0;
                        SongData.AllSongRead(3);
                        SongData.PageSongDown(true, true);
                        songList.ScrollOffset = 1399;
                        songList.UpdateTitleColors();
                        return;
                    }
                }
            }
            else if (FrmShowIndex == 6 || FrmShowIndex == 8)
            {
                // Singer songs (6) and disk songs (8) have only paging, the search keys and row
                // clicks.
                if (HandleSongPaging(x, y))
                {
                    return;
                }
                if (HandleSearchKeys(x, y))
                {
                    return;
                }
            }
            else if (FrmShowIndex == 2)
            {
                // Singer grid. The search keys are tried first; then a release inside the
                // right-hand panel ends the handling so it is not read as a swipe.
                HandleSearchKeys(x, y);
                if (InRect(x, y, 1139, 1600, 108, 726))
                {
                    return;
                }
                // A release more than 30 pixels left of the press pages forward and one more than
                // 30 to the right pages back; the distance is in raw screen pixels, not design
                // units. Ten singers fit on a page, so a list of ten or fewer does nothing.
                // ScrollOffset starts at -50 or 50 and upOrdown gives Singershow the direction.
                if (x - mouseDownX < -30)
                {
                    if (SongData.SPage.Count <= 10)
                    {
                        return;
                    }

                    SongData.PageSingerDown(false, true);
                    Singershow.LoadPic(false);
                    Singershow.upOrdown = true;
                    Singershow.ScrollOffset = -50;
                    return;
                }
                else if (x - mouseDownX > 30)
                {
                    if (SongData.SPage.Count <= 10)
                    {
                        return;
                    }

                    SongData.PageSingerDown(false, false);
                    Singershow.LoadPic(false);
                    Singershow.upOrdown = false;
                    Singershow.ScrollOffset = 50;
                    return;
                }
                // Page buttons, matched on the press point, page without a slide offset and copy
                // the next page's count into SingerNowShowNum.
                if (InRect(mouseDownX, mouseDownY, 753, 861, 699, 726))
                {
                    if (SongData.SPage.Count <= 10)
                    {
                        return;
                    }

                    SongData.PageSingerDown(false, false);
                    SongData.SingerNowShowNum = SongData.SingerNexyShowNum;
                    Singershow.LoadPic(true);
                    return;
                }
                if (InRect(mouseDownX, mouseDownY, 866, 1018, 699, 726))
                {
                    if (SongData.SPage.Count <= 10)
                    {
                        return;
                    }

                    SongData.PageSingerDown(false, true);
                    SongData.SingerNowShowNum = SongData.SingerNexyShowNum;
                    Singershow.LoadPic(true);
                    return;
                }

                // Singer type tabs, taken only while Singershow.ScrollOffset is 0: SetSingerType
                // maps the tab, then the singers are read again from the first page.
                for (tab = 0; tab < 8; tab++)
                {
                    if (InRect(x, y, 122 + tab * 111, 222 + tab * 111, 110, 147) && Singershow.ScrollOffset == 0)
                    {
                        ChooseNum = tab + 1;
                        SongData.SingerPinyin = "";
                        SetSingerType(tab);
                        SongData.AllSingerRead(0); SongData.PageSingerDown(true, true); Singershow.LoadPic(true);
                        Singershow.SlideOffset = Singershow.width;
                        return;
                    }
                }
                // Singer cells in 5 by 2: index % 5 gives the column, 216 units apart, and (index
                // + 5) / 10 gives row 0 for 0 to 4 and row 1 for 5 to 9, 278 apart. Example: index
                // 7 covers design x 505 to 665 and y 452 to 627. Cells past SingerNowShowNum are
                // empty and ignored.
                for (index = 0; index < 10; index++)
                {
                    if (InRect(x, y, 73 + index % 5 * 216, 233 + index % 5 * 216, 174 + (index + 5) / 10 * 278, 349 + (index + 5) / 10 * 278) && index < SongData.SingerNowShowNum)
                    {
                        fromSingerSearch = false;
                        songList.ScrollOffset = 1399;
                        FrmShowIndex = 6;
                        SongData.SingerName = SongData.SingerNameNow[index];

                        ShowPage(FrmShowIndex, true);
                    }
                }
            }
        }
        /// <summary>
        /// Records the press point for OnMouseUp and sets the highlight that marks the pressed
        /// control, without acting, except in two cases: a queue row's up button starts the hold
        /// timer, and keypad keys edit the fields at once.
        /// </summary>
        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseDownX = e.X;
            mouseDownY = e.Y;
            // Any press resets the idle count that Update turns into full screen.
            HYtime = 0;
            // In full screen the press is left to CheckVideoClick, which leaves full screen.
            if (ISFullScreen)
            {
                return;
            }
            // Bottom bar highlight: 0 to 4 for the left buttons and 5 to 9 for the right ones.
            // DrawHeaderText enlarges the queue count while index 8, the queue button, is held.
            for (int i = 0; i < 5; i++)
            {
                if (InRect(mouseDownX, mouseDownY, 62 + 118 * i, 172 + 118 * i, 770, 880))
                {
                    panel.mouseindex = i;
                    return;
                }
                if (InRect(mouseDownX, mouseDownY, 956 + 118 * i, 1066 + 118 * i, 770, 880))
                {
                    panel.mouseindex = i + 5;
                    return;
                }
            }
            // HitTestPopup returns -1 when neither popup is open, so popup highlights take codes
            // 40 and up only while one is shown.
            int popupHit = HitTestPopup(mouseDownX, mouseDownY);
            if (popupHit >= 0)
            {
                MouseIndex = 40 + popupHit;
                return;
            }
            if (InRect(mouseDownX, mouseDownY, 1345, 1383, 35, 74))
            {
                MouseIndex = 1; return;
            }
            if (InRect(mouseDownX, mouseDownY, 1480, 1519, 35, 74))
            {
                MouseIndex = 2; return;
            }
            if (ShowYL)
            {
                for (int button = 0; button < 3; button++)
                {
                    if (InRect(mouseDownX, mouseDownY, 746 + 100 * button, 841 + 100 * button, 179, 222))
                    {
                        screenRenderer.SelectedTab = button;
                    }
                }
            }
            // Song row buttons on the list pages other than 2: three per row, 90 units apart from
            // design x 831, rows 74 apart from y 180. Example: row 2, column 1 gives MouseIndex
            // 200 + 2 * 3 + 1 = 207.
            if (FrmShowIndex >= 1 && FrmShowIndex <= 11 && FrmShowIndex != 2)
            {
                for (int row = 0; row < SongData.SongNowShowNum; row++)
                {
                    for (int column = 0; column < 3; column++)
                    {
                        if (InRect(mouseDownX, mouseDownY, 831 + 90 * column, 921 + 90 * column, 180 + 74 * row, 216 + 74 * row))
                        {
                            MouseIndex = 200 + row * 3 + column;
                            return;
                        }
                    }
                }
            }
            // Queue overlay highlights: 40 close, 41 and 42 paging, 100 plus the row for up
            // buttons and 110 plus the row for delete buttons. A press elsewhere inside the
            // overlay stops here.
            if (ShowChooseSong != -1)
            {
                if (InRect(mouseDownX, mouseDownY, 1130, 1177, 359, 480))
                {
                    MouseIndex = 40; return;
                }
                if (InRect(mouseDownX, mouseDownY, 1213, 1321, 687, 753))
                {
                    MouseIndex = 41; return;
                }
                if (InRect(mouseDownX, mouseDownY, 1411, 1519, 687, 753))
                {
                    MouseIndex = 42; return;
                }
                // Pressing an up button arms the long press; HoldTimer_Tick moves the row after
                // six ticks unless OnMouseUp stops the timer first.
                if (ShowChooseSong == 0)
                {
                    for (int row = 0; row < SongData.ChooseNum; row++)
                    {
                        if (InRect(mouseDownX, mouseDownY, 1457, 1502, 192 + row * 61, 237 + row * 61))
                        {
                            MouseChoose = row;
                            holdingChoose = true;
                            holdTimer.Start();
                            MouseIndex = 100 + row;
                            return;
                        }
                    }
                    for (int row = 0; row < SongData.ChooseNum; row++)
                    {
                        if (InRect(mouseDownX, mouseDownY, 1508, 1553, 192 + row * 61, 237 + row * 61))
                        {
                            MouseIndex = 110 + row; return;
                        }
                    }
                }
                if (InRect(mouseDownX, mouseDownY, 1128, 1588, 109, 759))
                {
                    return;
                }
            }
            // Controls shared by song pages: 30 and 31 for the page buttons, 32 and 33 for the
            // clear and backspace keys of the search keys.
            if (FrmShowIndex >= 1)
            {
                if (InRect(mouseDownX, mouseDownY, 753, 861, 699, 726))
                {
                    MouseIndex = 30; return;
                }
                if (InRect(mouseDownX, mouseDownY, 866, 1018, 699, 726))
                {
                    MouseIndex = 31; return;
                }
                if (InRect(mouseDownX, mouseDownY, 1372, 1472, 176, 236))
                {
                    MouseIndex = 32; return;
                }
                if (InRect(mouseDownX, mouseDownY, 1459, 1559, 176, 236))
                {
                    MouseIndex = 33; return;
                }
                // Letter keypad highlight on the keypad variant: row * 5 + column for the 5 by 5
                // grid, and 26 for the extra key above it.
                if (screenRenderer.PageVariant == 0)
                {
                    if (FrmShowIndex < 9 || FrmShowIndex == 12)
                    {
                        if (InRect(mouseDownX, mouseDownY, 1486, 1546, 236, 271))
                        {
                            screenRenderer.HighlightIndex = 26;
                            return;
                        }
                        for (int row = 0; row < 5; row++)
                        {
                            for (int column = 0; column < 5; column++)
                            {
                                if (InRect(mouseDownX, mouseDownY, 1154 + column * 84, 1213 + column * 84, 298 + row * 60, 332 + 60 * row))
                                {
                                    screenRenderer.HighlightIndex = row * 5 + column; return;
                                }
                            }
                        }
                    }
                }
            }
            // Home tile highlights 0 to 7 for Main_iamge, in the same areas OnMouseUp tests.
            if (FrmShowIndex == -1)
            {
                if (InRect(mouseDownX, mouseDownY, 206, 688, 183, 419))
                {
                    Main_iamge.mouseindex = 0; return;
                }
                if (InRect(mouseDownX, mouseDownY, 698, 934, 183, 419))
                {
                    Main_iamge.mouseindex = 1; return;
                }
                if (InRect(mouseDownX, mouseDownY, 945, 1181, 183, 419))
                {
                    Main_iamge.mouseindex = 2; return;
                }
                if (InRect(mouseDownX, mouseDownY, 1191, 1427, 183, 419))
                {
                    Main_iamge.mouseindex = 3; return;
                }
                if (InRect(mouseDownX, mouseDownY, 206, 442, 431, 667))
                {
                    Main_iamge.mouseindex = 4; return;
                }
                if (InRect(mouseDownX, mouseDownY, 452, 688, 431, 667))
                {
                    Main_iamge.mouseindex = 5; return;
                }
                if (InRect(mouseDownX, mouseDownY, 698, 934, 431, 667))
                {
                    Main_iamge.mouseindex = 6; return;
                }
                if (InRect(mouseDownX, mouseDownY, 945, 1427, 431, 667))
                {
                    Main_iamge.mouseindex = 7; return;
                }
            }
            else if (FrmShowIndex == 2)
            {
                // Singer cells take MouseIndex 20 plus their index; this page stops here with or
                // without a hit.
                for (int i = 0; i < 10; i++)
                {
                    if (InRect(mouseDownX, mouseDownY, 73 + i % 5 * 216, 233 + i % 5 * 216, 174 + (i + 5) / 10 * 278, 349 + (i + 5) / 10 * 278))
                    {
                        MouseIndex = 20 + i;
                    }
                }
                return;
            }
            else if (FrmShowIndex == -2)
            {
                // Tiles take MouseIndex 70 plus the tile number on both tile pages.
                int tile = HitTestTile(mouseDownX, mouseDownY, 8);
                if (tile != -1)
                {
                    MouseIndex = 70 + tile;
                }
                return;
            }
            else if (FrmShowIndex == -5)
            {
                int tile = HitTestTile(mouseDownX, mouseDownY, 4);
                if (tile != -1)
                {
                    MouseIndex = 70 + tile;
                }
                return;
            }
            else if (FrmShowIndex == -6)
            {
                // Food highlights: 250 plus the button number for the six buttons, and 260 and 261
                // for the type page buttons.
                for (int button = 0; button < 6; button++)
                {
                    if (InRect(mouseDownX, mouseDownY, 167 + 137 * button, 247 + 137 * button, 628, 668))
                    {
                        MouseIndex = 250 + button; return;
                    }
                }
                if (InRect(mouseDownX, mouseDownY, 1057, 1137, 628, 668))
                {
                    MouseIndex = 260; return;
                }
                else if (InRect(mouseDownX, mouseDownY, 1255, 1335, 628, 688))
                {
                    MouseIndex = 261; return;
                }
            }
            else if (FrmShowIndex == -10)
            {
                // Skin highlights 500 to 503, on the same grid as OnMouseUp.
                for (int i = 0; i < 4; i++)
                {
                    if (InRect(mouseDownX, mouseDownY, 175 + (i % 2 * 784), 696 + (i % 2 * 784), 95 + (i / 2 * 327), 388 + (i / 2 * 327)))
                    {
                        MouseIndex = 500 + i; return;
                    }
                }
            }
            else if (FrmShowIndex == 9)
            {
                // Private list buttons 90 and 91; the keypad confirm below also uses 90.
                if (InRect(mouseDownX, mouseDownY, 1180, 1541, 290, 393))
                {
                    MouseIndex = 90; return;
                }
                if (InRect(mouseDownX, mouseDownY, 1180, 1541, 501, 570))
                {
                    MouseIndex = 91; return;
                }
            }
            else if (FrmShowIndex == 10)
            {
                for (int button = 0; button < 6; button++)
                {
                    if (InRect(mouseDownX, mouseDownY, 97 + 170 * button, 180 + 170 * button, 682, 710))
                    {
                        MouseIndex = 150 + button; return;
                    }
                }
            }
            else if (FrmShowIndex == 11)
            {
                if (InRect(mouseDownX, mouseDownY, 1180, 1541, 350, 453))
                {
                    MouseIndex = 190; return;
                }
            }
            else if (FrmShowIndex == -3)
            {
                // Keypad highlight 90 for confirm. The key grid is 4 rows by 3 columns from design
                // x 986, 78 apart, and y 330, 45 apart, giving keys 0 to 11.
                if (InRect(mouseDownX, mouseDownY, 510, 872, 478, 538))
                {
                    MouseIndex = 90; return;
                }
                for (int row = 0; row < 4; row++)
                {
                    for (int column = 0; column < 3; column++)
                    {
                        if (InRect(mouseDownX, mouseDownY, 986 + column * 78, 1054 + column * 78, 330 + row * 45, 365 + row * 45))
                        {
                            mainPanel.HighlightIndex = row * 3 + column;
                            // Key 10 deletes the last character of the active field in login and
                            // checkout modes, and of BottomText in exit-code mode; on an empty
                            // field it does nothing.
                            if (mainPanel.HighlightIndex == 10)
                            {
                                if (mainPanel.Mode == ModeLogin || mainPanel.Mode == ModeCheckout)
                                {
                                    if (mainPanel.Row == 0 && mainPanel.Note.Length > 0)
                                    {
                                        mainPanel.Note = mainPanel.Note.Substring(0, mainPanel.Note.Length - 1);
                                    }
                                    else if (mainPanel.Row == 1 && mainPanel.BottomText.Length > 0)
                                    {
                                        mainPanel.BottomText = mainPanel.BottomText.Substring(0, mainPanel.BottomText.Length - 1);
                                    }
                                }
                                else if (mainPanel.BottomText.Length > 0)
                                {
                                    mainPanel.BottomText = mainPanel.BottomText.Substring(0, mainPanel.BottomText.Length - 1);
                                }
                                return;
                            }
                            else if (mainPanel.HighlightIndex == 11)
                            {
                                // Key 11 clears both fields in every mode.
                                mainPanel.BottomText = ""; mainPanel.Note = "";
                                return;
                            }
                            else if (mainPanel.Mode == ModeLogin || mainPanel.Mode == ModeCheckout)
                            {
                                // Keys 0 to 9 type the digit key + 1, with 10 turned into 0: key 0
                                // types 1 and key 9 types 0. In login and checkout modes Note
                                // takes up to 11 digits and BottomText up to 10; extra digits are
                                // dropped.
                                if (mainPanel.Row == 0)
                                {
                                    if (mainPanel.Note.Length < 11)
                                    {
                                        int digit = mainPanel.HighlightIndex + 1;
                                        if (digit == 10)
                                        {
                                            digit = 0;
                                        }

                                        mainPanel.Note += digit.ToString();
                                    }
                                }
                                else if (mainPanel.BottomText.Length < 10)
                                {
                                    int digit = mainPanel.HighlightIndex + 1;
                                    if (digit == 10)
                                    {
                                        digit = 0;
                                    }

                                    mainPanel.BottomText += digit.ToString();
                                }
                            }
                            else
                            {
                                // Exit-code mode types into BottomText with no length limit.
                                int digit = mainPanel.HighlightIndex + 1;
                                if (digit == 10)
                                {
                                    digit = 0;
                                }

                                mainPanel.BottomText += digit.ToString();
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Ends a stroke; RecognizeLoop sees the flag within 200 ms and recognizes every stroke on
        /// the pad.
        /// </summary>
        private void HandWrite_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            strokeFinished = true;
        }
        /// <summary>
        /// A new stroke resets the idle count and cancels the pad wipe that Update would otherwise
        /// do.
        /// </summary>
        private void HandWrite_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            HYtime = 0;
            HandResultShown = false;
        }

        /// <summary>
        /// For each of the seven rows of string ids: if the file named by the first id exists under
        /// sourcePath, the file named by the second id there is copied over the path named by the
        /// third, overwriting it.
        /// </summary>
        private void CopyUpdateFiles(string sourcePath)
        {
            int[,] fileIds =
            {
                { 340, 364, 388 },
                { 412, 432, 452 },
                { 472, 490, 508 },
                { 526, 544, 562 },
                { 580, 600, 620 },
                { 640, 664, 688 },
                { 712, 732, 752 }
            };
            for (int i = 0; i < fileIds.GetLength(0); i++)
            {
                if (System.IO.File.Exists(sourcePath + StringTable.Get(fileIds[i, 0])))
                {
                    System.IO.File.Copy(sourcePath + StringTable.Get(fileIds[i, 1]), StringTable.Get(fileIds[i, 2]), true);
                }
            }
        }
        /// <summary>
        /// base.Initialize calls LoadContent, so the settings read in the constructor are in place
        /// before fonts and the license check load.
        /// </summary>
        protected override void Initialize()
        { 
            base.Initialize();
        }
        /// <summary>
        /// Fills every texture table. Names from StringTable get the LanPic prefix when the image
        /// differs by language and are used bare when shared, and numbered files get the loop
        /// number appended.
        /// </summary>
        private void LoadTextures()
        {
            SkinImg = new Texture2D[4];
            // Skin files are numbered 1 to 4 and go into slots 0 to 3, matching the 0-based
            // ShowSkinInex.
            for (int i = 1; i < 5; i++)
            {
                SkinImg[i - 1] = base.Content.Load<Texture2D>(StringTable.Get(772) + i.ToString());
            }

            MainImg = new Texture2D[90];
            ControlImg = new Texture2D[15];
            ChooseListTiltle = new Texture2D[11];
            SongTypeImg = new Texture2D[6];
            XgImg = new Texture2D[4];
            MusciMode = new Texture2D[4];
            FilmImg = new Texture2D[2];
            FoodImg = new Texture2D[6];
            for (int i = 1; i < 7; i++)
            {
                FoodImg[i - 1] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(810) + i.ToString());
            }

            for (int i = 0; i < 2; i++)
            {
                FilmImg[i] = base.Content.Load<Texture2D>(StringTable.Get(826) + i.ToString());
            }

            for (int i = 1; i < 5; i++)
            {
                XgImg[i - 1] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(840) + i.ToString());
            }

            OtherImg = new Texture2D[12];
            for (int i = 0; i < 12; i++)
            {
                OtherImg[i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(866) + i.ToString());
            }

            for (int i = 1; i < 5; i++)
            {
                MusciMode[i - 1] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(882) + i.ToString());
            }

            for (int i = 0; i < 6; i++)
            {
                SongTypeImg[i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(908) + (i + 1).ToString());
            }

            for (int i = 0; i < 2; i++)
            {
                SongTypeImg[i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(930) + (i + 1).ToString());
            }

            for (int i = 0; i < 11; i++)
            {
                ChooseListTiltle[i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(952) + (i + 1).ToString());
            }

            for (int i = 0; i < 7; i++)
            {
                ControlImg[i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(970) + i.ToString());
            }

            // ControlImg slots 7 to 11 follow the seven loaded into 0 to 6.
            for (int i = 0; i < 5; i++)
            {
                ControlImg[7 + i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(1008) + i.ToString());
            }

            // MainImg slots 0 to 7 are the numbered language images; slot 9 is shared.
            for (int i = 0; i < 8; i++)
            {
                MainImg[i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(1048) + i.ToString());
            }

            MainImg[9] = base.Content.Load<Texture2D>(StringTable.Get(1062));
            // Forty language images fill MainImg 10 to 49 in the order of this table; DrawPic
            // relies on slots 11 to 15 being the header parts.
            int[] localizedIds =
            {
                1098, 1132, 1156, 1188, 1222, 1250, 1276, 1298, 1322, 1356,
                1384, 1416, 1444, 1466, 1490, 1524, 1564, 1596, 1630, 1664,
                1716, 1744, 1772, 1802, 1832, 1864, 1900, 1926, 1952, 1980,
                2004, 2042, 2076, 2114, 2146, 2182, 2220, 2264, 2310, 2340
            };
            for (int i = 0; i < localizedIds.Length; i++)
            {
                MainImg[10 + i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(localizedIds[i]));
            }
            MainImg[50] = base.Content.Load<Texture2D>(StringTable.Get(2362));
            // Thirty more language images fill MainImg 51 to 80; slots 77 to 80 are the light bars
            // DrawPic moves.
            int[] moreLocalizedIds =
            {
                2384, 2420, 2440, 2478, 2502, 2528, 2552, 2580, 2600, 2634,
                2670, 2710, 2738, 2768, 2798, 2816, 2834, 2852, 2882, 2908,
                2938, 2962, 3016, 3056, 3078, 3108, 3136, 3158, 3178, 3204
            };
            for (int i = 0; i < moreLocalizedIds.Length; i++)
            {
                MainImg[51 + i] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(moreLocalizedIds[i]));
            }
            // Shared images fill MainImg 81 to 84, then language images go into 85 and 86, the
            // extra light bars for skin 2.
            int[] sharedIds = { 3226, 3252, 3278, 3304 };
            for (int i = 0; i < sharedIds.Length; i++)
            {
                MainImg[81 + i] = base.Content.Load<Texture2D>(StringTable.Get(sharedIds[i]));
            }
            MainImg[85] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(3330));
            MainImg[86] = base.Content.Load<Texture2D>(LanPic + StringTable.Get(3354));
        }
        private void InitHeaderLayout()
        {
            // DrawPic reads slots 0 to 4: 0 and 1 the header images, 2 and 3 the volume buttons,
            // and 4 the volume marker whose X it moves every frame. headerPoints 0 places the
            // scrolling text and 1 the clock.
            headerRects = new Rectangle[20]; headerPoints = new Point[10];
            headerRects[0] = new Rectangle(20, 20, ScreenSize(120, true), ScreenSize(60, false));
            headerRects[1] = new Rectangle(ScreenSize(151, true), ScreenSize(10, false), ScreenSize(1426, true), ScreenSize(97, false));
            headerRects[2] = new Rectangle(ScreenSize(1340, true), ScreenSize(30, false), ScreenSize(50, true), ScreenSize(50, false));
            headerRects[3] = new Rectangle(ScreenSize(1475, true), ScreenSize(30, false), ScreenSize(50, true), ScreenSize(50, false));
            headerRects[4] = new Rectangle(ScreenSize(1370, true), ScreenSize(31, false), ScreenSize(50, true), ScreenSize(50, false));
            headerRects[5] = new Rectangle(ScreenSize(1100, true), ScreenSize(22, false), ScreenSize(72, true), ScreenSize(62, false));
            headerPoints[0] = new Point(ScreenSize(231, true), ScreenSize(37, false)); headerPoints[1] = new Point(ScreenSize(1010, true), ScreenSize(37, false));
        }
        private void InitHandwriting(IntPtr windowHandle)
        {
            try
            {
                // Disables the close item of the game window's system menu, then binds an
                // InkCollector to the HandWrite panel with red ink 200 units wide. Any failure is
                // swallowed and the program runs without a working pad.
                IntPtr menu = SoftDecoderApi.GetSystemMenu(windowHandle, 0); SoftDecoderApi.EnableMenuItem(menu, ScClose, 3);
                inkCollector = new InkCollector { Handle = HandWrite.Handle };
                recognizers = new Recognizers();
                inkCollector.Enabled = true;
                recognizerContext = new RecognizerContext();
                inkCollector.DefaultDrawingAttributes.Color = System.Drawing.Color.Red; inkCollector.DefaultDrawingAttributes.Width = 200;
            }
            catch
            { }
            // Started even when the ink setup above threw; a background thread, so it ends with the
            // program whatever way the program exits.
            recognizeThread = new Thread(RecognizeLoop) { IsBackground = true };
            recognizeThread.Start();
        }
        /// <summary>
        /// Background loop that polls strokeFinished every 200 ms. Its results reach the game
        /// thread through plain fields, written here and read by Update and HandleSearchKeys.
        /// </summary>
        private void RecognizeLoop()
        {
            while (true)
            {
                Thread.Sleep(200);
                if (strokeFinished)
                {
                    strokeFinished = false;
                    try
                    {
                        // A fresh context each pass. The strokes come from the collector, so
                        // characters still on the pad are recognized again together with the new
                        // stroke.
                        // The result is built aside and published whole, so the candidate boxes never
                        // read it half built.
                        string result = ""; recognizerContext = new RecognizerContext();
                        recognizerContext.Strokes = inkCollector.Ink.Strokes;
                        recognitionResult = recognizerContext.Recognize(out recognitionStatus);
                        if (recognitionStatus == RecognitionStatus.NoError)
                        {
                            // Each alternate that does not start with punctuation is appended
                            // whole, so ResultString holds the candidates in the recognizer's
                            // order.
                            recognitionAlternates = recognitionResult.GetAlternatesFromSelection();

                            foreach (RecognitionAlternate alternate in recognitionAlternates)
                            {
                                if (!char.IsPunctuation(alternate.ToString()[0]))
                                {
                                    result = result + alternate.ToString();
                                }
                            }
                        }
                        // Pads a short result to six characters with its first one, because
                        // HandleSearchKeys reads characters 0 to 4 for its five candidate boxes.
                        // Example: ab becomes abaaaa. An empty result stays empty, and the boxes
                        // are not read while it is.
                        if (result.Length < 6 && result.Length > 0)
                        {
                            result = result.PadRight(6, result[0]);
                        }
                        ResultString = result;
                        // HandResultShown arms the auto-clear: Update counts handwriteClearTicks down
                        // from 200 and wipes the pad at zero. HandWrite_MouseDown clears HandResultShown,
                        // so starting a new stroke cancels a pending wipe.
                        HandResultShown = true;
                        handwriteClearTicks = 200;
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Builds the recording path from RunPath, a fixed prefix, the year, the day of the month,
        /// the long time with colons turned into dashes and a fixed suffix. Example: a long time of
        /// 14:05:09 becomes 14-05-09; the time format follows the current culture.
        /// </summary>
        private string BuildRecordFileName()
        {
            string[] parts = new string[6];
            parts[0] = RunPath;
            parts[1] = StringTable.Get(3378);
            parts[2] = DateTime.Now.Year.ToString();
            parts[3] = DateTime.Now.Day.ToString();
            parts[4] = DateTime.Now.ToLongTimeString().Replace(':', '-');
            parts[5] = StringTable.Get(3404);
            return string.Concat(parts);
        }
        /// <summary>
        /// Sets up the recorder from the settings: Channel 0 records the left channel and any other
        /// value the right, output is WAV, and the card and sample rate come from SkipSetting and
        /// SampleRate.
        /// </summary>
        private void InitRecorder()
        {
            recorder = new MP3RecorderXClass();
            recorder.RegSn = StringTable.Get(3416);
            if (set.Channel == 0)
            {
                recorder.Channels = TxChannelMode.MCM_LEFT;
            }
            else
            {
                recorder.Channels = TxChannelMode.MCM_RIGHT;
            }
            recorder.OutFormat = TxOutputFmt.OutWAVEfmt;
            recorder.CardID = set.SkipSetting;
            recorder.SampleRate = set.SampleRate;
        }
        /// <summary>
        /// Called once from Update after the splash frame. Order matters: textures and header
        /// layout must exist before the first Draw, SongData must exist before COMTab is stored on
        /// it, and a failed video load exits.
        /// </summary>
        public void FirstLoadData()
        {
            InitHandwriting(HandWrite.Handle);
            chooseCountPosition = new Point(ScreenSize(1340, true), ScreenSize(800, false));
            ChooseSongCount = StringTable.Get(3478); MouseIndex = -1;
            ShowNextImg = false; ISFullScreen = false;
            ShowTY = false; ShowXG = false; ShowDisk = false; readFromCdrom = false;
            LoginPrivate = false; ISLOCK = false; ShowYL = false; fromSingerSearch = false;
            ChooseNum = -1; ShowChooseSong = -1; diskFrameTicks = 0;
            // The light bars start off screen to the left, each 100 further out than the one
            // before, so they enter one after another.
            lightLength = ScreenSize(850, true); lightThickness = ScreenSize(30, false); ShowSkinInex = set.SkinFirst;
            lightPos1 = -lightLength; lightPos2 = -lightLength - 100;
            lightPos3 = -lightLength - 200; InitHeaderLayout(); LoadTextures();
            string connection;
            // issqlace chooses between a connection built from PathName1 and one built from
            // PrimaryIp; the same value is parsed as an int for SongRead, so it must be numeric.
            if (set.issqlace == StringTable.Get(3486))
            {
                connection = StringTable.Get(3492) + set.PathName1 + StringTable.Get(3588);
            }
            else
            {
                connection = StringTable.Get(3594) + set.PrimaryIp + StringTable.Get(3614);
            }

            Main_iamge = new MainImage();
            panel = new PanelControl();
            Singershow = new SingerFrm();
            Play = new VodPlay();
            SongState = new SongStatu(); SongState.Load();
            // SongData is read here, well before NextSong is called at the end of this method.
            SongData = new SongRead(connection, int.Parse(set.issqlace), set.SongShowCount); SongData.Read();
            screenRenderer = new ScreenRenderer();
            songList = new SongListView2(); songListPanel = new SongListPanel();
            selectionMenu = new SelectionMenu();  mainPanel = new MainPanel();
            menuPanel = new MenuPanel();  food = new FoodFrm();
            skinScreen = new SkinScreen();
            // With the serial setting on, COMTab comes from the settings and its row 0 gives the
            // port name and speed; CKSend later reads its command strings from the same row.
            if (set.isck == StringTable.Get(3688))
            {
                SongData.COMTab = set.ComRead(); serialPort = new ClassCK(SongData.COMTab.Rows[0][StringTable.Get(3694)].ToString(), Convert.ToInt32(SongData.COMTab.Rows[0][StringTable.Get(3704)]));
            }

            if (set.isly == StringTable.Get(3720))
            {
                InitRecorder();
            }

            // Play.Load receives the video panel and a second target: with a TV window, panel2
            // inside it or the window itself depending on OsdSetting, and otherwise 0. A failed
            // load shows an error and exits.
            if (TVPannel != null)
            {
                if (set.OsdSetting == StringTable.Get(3726))
                {
                    if (!Play.Load(Vedio.Handle.ToInt32(), TVPannel.panel2.Handle.ToInt32()))
                    {
                        System.Windows.Forms.MessageBox.Show(StringTable.Get(3732), StringTable.Get(3752), MessageBoxButtons.OK, MessageBoxIcon.Error); base.Exit();
                    }
                }
                else
                {
                    TVPannel.panel1.Visible = false; TVPannel.panel2.Visible = false;
                    if (!Play.Load(Vedio.Handle.ToInt32(), TVPannel.Handle.ToInt32()))
                    {
                        System.Windows.Forms.MessageBox.Show(StringTable.Get(3762), StringTable.Get(3782), MessageBoxButtons.OK, MessageBoxIcon.Error); base.Exit();
                    }
                }
            }
            else if (!Play.Load(Vedio.Handle.ToInt32(), 0))
            {
                System.Windows.Forms.MessageBox.Show(StringTable.Get(3792), StringTable.Get(3812), MessageBoxButtons.OK, MessageBoxIcon.Error); base.Exit();
            }

            // Network mode needs a local address and a successful RoomState, or the program exits;
            // RoomName is shown by DrawHeaderText. The receive thread starts only when SendKey(0)
            // succeeds, and CheckServerState waits on that thread.
            if (set.isgg == StringTable.Get(3822))
            {
                scnet = new SCNET(StringTable.Get(3828), StringTable.Get(3848), set.PrimaryIp);
                scnet.GetLocalIP(); LOCALIP = scnet.ClientSetIP;
                if (LOCALIP == "")
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(3868), StringTable.Get(3894), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    base.Exit();
                    return;
                }

                if (!SongData.RoomState())
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(3904), StringTable.Get(3924), MessageBoxButtons.OK, MessageBoxIcon.Error); base.Exit();
                    return;
                }

                RoomName = SongData.RoomRow[StringTable.Get(3934)].ToString();
                if (scnet.SendKey(0))
                {
                    netReceiveThread = new Thread(scnet.receive); netReceiveThread.Start();
                }
            }
            else if (!dongleVerified)
            {
                // Outside network mode the program ends here unless CheckDonglePassword set
                // dongleVerified during LoadContent.
                Environment.Exit(Environment.ExitCode);
                Play.ExitPlay();
                base.Exit();
                System.Windows.Forms.MessageBox.Show(StringTable.Get(3944), StringTable.Get(3974));
            }

            // With a TV window and a mode that does not match, the OSD form is created at half the
            // video panel's size at the TV window's position when OsdSetting matches, and the TV
            // window's background image is cleared.
            if (TVPannel != null && set.mode != StringTable.Get(3986))
            {
                if (set.OsdSetting == StringTable.Get(3992))
                {
                    OSD = new OSDSHOW(Vedio.Size.Width / 2, Vedio.Size.Height / 2); OSD.Show();
                    OSD.Location = TVPannel.Location;
                    OSD.label1.Text = set.TitleText;
                }
                TVPannel.BackgroundImage = null;
            }

            // In the OsdNative mode the title text is shown as scrolling text; ShowScrollMessage
            // makes the same call to restore it after a room message.
            if (set.mode == StringTable.Get(3998) && set.OsdSetting == StringTable.Get(4004))
            {
                OsdNative.SetScrollPositionOSD(0);
                OsdNative.SetScrollTextExOSD(set.TitleText, 1000, 2);
                OsdNative.SetLogoProperty2RmOSD(false, false);
            }

            // The Android receiver runs on a named thread; ControlVedio and Update call android
            // only while UseAndroid matches.
            if (set.UseAndroid == StringTable.Get(4010))
            {
                android = new Android(this);
                receiveThread = new Thread(android.ReceiveMessages);
                receiveThread.Name = StringTable.Get(4016); receiveThread.Start();
            }

            if (set.ShowLyrics == StringTable.Get(4032))
            {
                Play.YLLoad();
            }

            // dataLoaded is set last, so the guard in Update opens only after every object above
            // exists.
            SongData.NextSong();
            dataLoaded = true;
        }
        /// <summary>
        /// Converts a design length to screen pixels, horizontal when wh is true and vertical
        /// otherwise. Convert.ToInt32 rounds to the nearest integer, ties to even. Example at 1280
        /// wide: 683 / 1.25 = 546.4 gives 546.
        /// </summary>
        public static int ScreenSize(int size, bool wh)
        {
            if (wh)
            {
                return Convert.ToInt32(size / ScreenWidthBL);
            }
            return Convert.ToInt32(size / ScreenHeightBL);
        }
        /// <summary>
        /// Scales a design rectangle: X and width horizontally, Y and height vertically.
        /// </summary>
        public static Rectangle GetChangeRec(int x, int y, int w, int h)
        {
            return new Rectangle(ScreenSize(x, true), ScreenSize(y, false), ScreenSize(w, true), ScreenSize(h, false));
        }
        /// <summary>
        /// Tune buttons of the ShowTY popup, numbered row * 2 + column: 0 lowers and 1 raises the
        /// volume, 2 and 3 change the microphone with serial commands 9 and 8, and 4 and 5 call
        /// ChangeYD with false and true and apply it with SDSet.
        /// </summary>
        private void HandleTuneButton(int button)
        {
            if (button == 1)
            {
                ControlVedio(6);
            }
            else if (button == 0)
            {
                ControlVedio(7);
            }
            else if (button == 5)
            {
                SongState.ChangeYD(true); Play.SDSet();
            }
            else if (button == 4)
            {
                SongState.ChangeYD(false); Play.SDSet();
            }
            else if (button == 3)
            {
                CKSend(8);
                SongState.MicChange(true);
            }
            else if (button == 2)
            {
                CKSend(9);
                SongState.MicChange(false);
            }
        }
        /// <summary>
        /// Codes: 1 requests the next song, 2 pauses or resumes, 3 replays, 4 switches the
        /// audio track, 5 mutes (only while playing), 6 raises the volume and 7 lowers it. Other
        /// values do nothing.
        /// </summary>
        public void ControlVedio(int code)
        {
            // In network mode every control is ignored while the server station is below 1.
            if (set.isgg == StringTable.Get(4038))
            {
                if (scnet.RunStation < 1)
                {
                    return;
                }
            }

            if (code == 1)
            {
                // Next-song requests are rate limited: after one is accepted, nextSongCooldown
                // blocks others for 150 Update calls while UpdatePlayEnd counts it down. The
                // request only clears NextLoad and shows the next-song image, resuming playback if
                // it was paused.
                if (nextSongCooldown <= 0)
                {
                    SongData.NextLoad = false;
                    nextSongCooldown = 150;
                    ShowNextImg = true;
                    if (!SongState.Play)
                    {
                        SongState.Play = true;
                    }
                }
            }
            else if (code == 4)
            {
                // ChangeTack returns the new track, which is played, shown on the OSD and reported
                // to Android.
                Play.playAudio(SongState.ChangeTack());
                LoadOSD(4);
                if (set.UseAndroid == StringTable.Get(4044))
                {
                    android.Senddata(StringTable.Get(4050) + SongState.ShowaTack.ToString());
                }
            }
            else if (code == 2)
            {
                // Pause or resume also clears Mute; LoadOSD shows the pause icon only when
                // SongState.Play has become false.
                Play.PlayPaue();
                SongState.Mute = false;
                LoadOSD(2);
                if (set.UseAndroid == StringTable.Get(4056))
                {
                    // state takes one of two strings by SongState.Play after the toggle.
                    string state = StringTable.Get(4062); if (SongState.Play) { state = StringTable.Get(4068); } else { state = StringTable.Get(4074); }
                    android.Senddata(StringTable.Get(4080) + state);
                }
            }
            else if (code == 3)
            {
                Play.Relplay();
                if (!SongState.Play)
                {
                    SongState.Play = true;
                }
            }
            else if (code == 5)
            {
                // Mute is ignored while paused.
                if (SongState.Play)
                {
                    Play.Mute();
                    LoadOSD(5);
                }
            }
            else if (code == 6)
            {
                // Volume up and down change SongState first, then push ShowVOL to the player;
                // Android gets it as two digits, so 7 is sent as 07.
                SongState.AddorDelVol(true);
                Play.playvol(SongState.ShowVOL);
                if (set.UseAndroid == StringTable.Get(4086))
                {
                    android.Senddata(StringTable.Get(4092) + SongState.ShowVOL.ToString().PadLeft(2, '0'));
                }
            }
            else if (code == 7)
            {
                SongState.AddorDelVol(false);
                Play.playvol(SongState.ShowVOL);
                if (set.UseAndroid == StringTable.Get(4098))
                {
                    android.Senddata(StringTable.Get(4104) + SongState.ShowVOL.ToString().PadLeft(2, '0'));
                }
            }
        }
        /// <summary>
        /// Returns a rectangle of half the size, centred in re, used for the pressed look of a
        /// button. Example: (100, 100, 40, 40) gives (110, 110, 20, 20).
        /// </summary>
        public static Rectangle GetRectangle(Rectangle re)
        {
            return new Rectangle(re.X + re.Width / 4, re.Y + re.Height / 4, re.Width / 2, re.Height / 2);
        }
        /// <summary>
        /// Draws the skin background and header in one sprite batch. The volume buttons shrink
        /// while pressed, and the volume marker moves 4 design units for every whole 5 steps of
        /// ShowVOL: ShowVOL 50 puts it at 1368 + 40 = 1408, and ShowVOL 7 at 1368 + 4, by integer
        /// division.
        /// </summary>
        public void DrawPic(Point p, int w, int h)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(SkinImg[ShowSkinInex], new Rectangle(p.X, p.Y, w, h), Color.White);
            spriteBatch.Draw(MainImg[11], headerRects[0], Color.White);
            spriteBatch.Draw(MainImg[12], headerRects[1], Color.White);
            if (MouseIndex == 1)
            {
                spriteBatch.Draw(MainImg[13], GetRectangle(headerRects[2]), Color.White);
            }
            else
            {
                spriteBatch.Draw(MainImg[13], headerRects[2], Color.White);
            }
            if (MouseIndex == 2)
            {
                spriteBatch.Draw(MainImg[14], GetRectangle(headerRects[3]), Color.White);
            }
            else
            {
                spriteBatch.Draw(MainImg[14], headerRects[3], Color.White);
            }
            headerRects[4].X = ScreenSize(1368 + SongState.ShowVOL / 5 * 4, true);
            spriteBatch.Draw(MainImg[15], headerRects[4], Color.White);
            // Skins 0 to 2 add light bars that move 10 pixels per draw; horizontal bars use the
            // position as X and vertical ones its negative as Y, so one counter drives a pair. A
            // counter that reaches the screen width starts again off screen. Skin 3 draws no bars.
            if (ShowSkinInex == 0)
            {
                lightPos1 += 10;
                spriteBatch.Draw(MainImg[77], new Rectangle(lightPos1, set.ScreenHight / 3, lightLength, lightThickness), Color.White);
                spriteBatch.Draw(MainImg[79], new Rectangle(set.ScreenWidth / 3, -lightPos1, lightThickness, lightLength), Color.White);
                lightPos2 += 10;
                spriteBatch.Draw(MainImg[78], new Rectangle(lightPos2, set.ScreenHight * 2 / 3, lightLength, lightThickness), Color.White);
                spriteBatch.Draw(MainImg[80], new Rectangle(set.ScreenWidth * 2 / 3, -lightPos2, lightThickness, lightLength), Color.White);

                if (lightPos1 >= set.ScreenWidth)
                {
                    lightPos1 = -lightLength;
                }

                if (lightPos2 >= set.ScreenWidth)
                {
                    lightPos2 = -lightLength - 200;
                }
            }
            else if (ShowSkinInex == 1)
            {
                lightPos1 += 10;
                spriteBatch.Draw(MainImg[77], new Rectangle(lightPos1, set.ScreenHight / 3, lightLength, lightThickness), Color.White);
                lightPos2 += 10;
                spriteBatch.Draw(MainImg[80], new Rectangle(set.ScreenWidth * 2 / 3, -lightPos2, lightThickness, lightLength), Color.White);
                if (lightPos1 >= set.ScreenWidth)
                {
                    lightPos1 = -lightLength;
                }

                if (lightPos2 >= set.ScreenWidth)
                {
                    lightPos2 = -lightLength - 200;
                }
            }
            else if (ShowSkinInex == 2)
            {
                lightPos1 += 10;
                spriteBatch.Draw(MainImg[77], new Rectangle(lightPos1, set.ScreenHight / 4, lightLength, lightThickness), Color.White);
                spriteBatch.Draw(MainImg[85], new Rectangle(lightPos2, set.ScreenHight / 2, lightLength, lightThickness), Color.White);
                spriteBatch.Draw(MainImg[79], new Rectangle(set.ScreenWidth / 4, -lightPos1, lightThickness, lightLength), Color.White);
                lightPos2 += 10;
                spriteBatch.Draw(MainImg[78], new Rectangle(lightPos3, set.ScreenHight * 3 / 4, lightLength, lightThickness), Color.White);
                spriteBatch.Draw(MainImg[80], new Rectangle(set.ScreenWidth / 2, -lightPos2, lightThickness, lightLength), Color.White);
                spriteBatch.Draw(MainImg[86], new Rectangle(set.ScreenWidth * 3 / 4, -lightPos3, lightThickness, lightLength), Color.White);
                lightPos3 += 10;
                if (lightPos1 >= set.ScreenWidth)
                {
                    lightPos1 = -lightLength;
                }

                if (lightPos2 >= set.ScreenWidth)
                {
                    lightPos2 = -lightLength - 200;
                }

                if (lightPos3 >= set.ScreenWidth)
                {
                    lightPos3 = -lightLength - 300;
                }
            }

            spriteBatch.End();
        }
        /// <summary>
        /// Reads the dongle password and returns 0 when it cannot be used, 1 when its date has
        /// passed and 2 when valid, setting dongleVerified. The stored text starts with a
        /// three-digit length followed by that many characters that DesLock decrypts; 30 leading
        /// and 10 trailing characters are dropped, the next 16 must equal the dongle serial and the
        /// rest up to a separator is the date. Any exception returns 0.
        /// </summary>
        private int CheckDonglePassword()
        {
            try
            {
                DesLock des = new DesLock(StringTable.Get(4110), StringTable.Get(4130)); string data = Dongle.ReadPASS();
                int length = int.Parse(data.Substring(0, 3)); data = des.DecryptDES(data.Substring(3, length));
                if (data == "")
                {
                    return 0;
                }

                // Example with a decrypted text of 80 characters: 40 remain after the trims, 16
                // for the serial and 24 for the date and what follows it.
                data = data.Remove(0, 30); data = data.Remove(data.Length - 10, 10);
                if (data.Substring(0, 16) != Dongle.GetSN())
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(4150), StringTable.Get(4170)); base.Exit(); return 0;
                }

                data = data.Remove(0, 16);
                int end = data.IndexOf(StringTable.Get(4182));
                if (Convert.ToDateTime(data.Substring(0, end)) < DateTime.Now)
                {
                    return 1;
                }
                dongleVerified = true;
                return 2;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Runs only when isgg does not match. The dongle must be present and CheckDonglePassword
        /// must return 2, or a message is shown and the game exits. A serial file that does not
        /// match the dongle opens the ProduceID dialog and ends the check; a match can switch
        /// Android use off through LoadSN.Android.
        /// </summary>
        private void VerifyLicense()
        {
            if (set.isgg != StringTable.Get(4188))
            {
                Dongle = new OpenDog(StringTable.Get(4194)); if (!Dongle.Verification())
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(4214), StringTable.Get(4260), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    base.Exit();
                    return;
                }

                int result = CheckDonglePassword();
                if (result == 0)
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(4268), StringTable.Get(4314), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    base.Exit();
                    return;
                }
                else if (result == 1)
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(4322), StringTable.Get(4346), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    base.Exit();
                    return;
                }

                LoadSN = new SerialNumber(StringTable.Get(4354), StringTable.Get(4374), RunPath);
                string serial = Dongle.GetSN();
                if (LoadSN.ReadSerialNumber() != serial)
                {
                    ProduceID produce = new ProduceID(LoadSN.IDStr(serial)); produce.ShowDialog();

                    return;
                }
                else
                {
                    if (LoadSN.Android != StringTable.Get(4394))
                    {
                        set.UseAndroid = StringTable.Get(4408);
                    }
                }
            }
        }
        /// <summary>
        /// Shows a room message. With the OSD form it goes into the form's label; in the OsdNative
        /// mode it scrolls for text.Length * 400 Update calls, so a 10-character message lasts 4000
        /// calls, and show false puts the title text back.
        /// </summary>
        private void ShowScrollMessage(string text, bool show)
        {
            if (set.mode == StringTable.Get(4414) && OSD != null)
            {
                OSD.label1.Text = text; OSD.OSDCS = true;
            }
            else if (set.mode == StringTable.Get(4420) && set.OsdSetting == StringTable.Get(4426))
            {
                if (show)
                {
                    OsdNative.SetScrollTextExOSD(text, 4, 2);
                    scrollTextTicks = text.Length * 400;
                    scrollTextActive = true;
                }
                else
                {
                    scrollTextActive = false;
                    OsdNative.SetScrollTextExOSD(set.TitleText, 1000, 2);
                }
            }
        }
        /// <summary>
        /// Codes follow ControlVedio: 4 track, 2 pause, 5 mute, and 8 a fixed icon. With a TV
        /// window and an OSD form, the icon goes to the form. Otherwise, when mode and OsdSetting
        /// match, it is stored for RefreshOsd to draw on the video.
        /// </summary>
        public void LoadOSD(int code)
        {
            if (TVPannel != null && OSD != null)
            {
                // With an OSD form, OSD.time is reset so the form's timer restarts; each icon is
                // loaded from its file on every call.
                OSD.time = 0;
                if (code == 4)
                {
                    // The track icon is shown only in the matching mode and while playing;
                    // ShowaTack 1 chooses the first image.
                    if (set.mode == StringTable.Get(4432))
                    {
                        if (!SongState.Play)
                        {
                            return;
                        }
                        if (SongState.ShowaTack == 1)
                        {
                            OSD.pictureBox2.Image = System.Drawing.Image.FromFile(RunPath + StringTable.Get(4438));
                        }
                        else
                        {
                            OSD.pictureBox2.Image = System.Drawing.Image.FromFile(RunPath + StringTable.Get(4476));
                        }
                        OSD.pictureBox2.Visible = true;
                    }
                }
                else if (code == 2)
                {
                    if (!SongState.Play)
                    {
                        OSD.pictureBox2.Image = System.Drawing.Image.FromFile(RunPath + StringTable.Get(4514)); OSD.pictureBox2.Visible = true;
                    }
                }
                else if (code == 5)
                {
                    if (SongState.Mute)
                    {
                        OSD.pictureBox2.Image = System.Drawing.Image.FromFile(RunPath + StringTable.Get(4552)); OSD.pictureBox2.Visible = true;
                    }
                }
                else if (code == 8)
                {
                    OSD.pictureBox2.Image = System.Drawing.Image.FromFile(RunPath + StringTable.Get(4588)); OSD.pictureBox2.Visible = true;
                }
            }
            else
            {
                // Without an OSD form the icon is only recorded here; when Update runs UpdateOsd,
                // RefreshOsd draws it every 60 calls and it hides after about 120 calls of
                // playback.
                if (set.mode == StringTable.Get(4626))
                {
                    if (set.OsdSetting == StringTable.Get(4632))
                    {
                        if (code == 4)
                        {
                            if (SongState.ShowaTack == 1)
                            {
                                osdCornerImage = RunPath + StringTable.Get(4638);
                            }
                            else
                            {
                                osdCornerImage = RunPath + StringTable.Get(4684);
                            }
                            showCornerImage = true;
                        }
                        else if (code == 2)
                        {
                            if (!SongState.Play)
                            {
                                osdCornerImage = RunPath + StringTable.Get(4728); showCornerImage = true;
                            }
                            else
                            {
                                showCornerImage = false;
                            }
                        }
                        else if (code == 5)
                        {
                            if (SongState.Mute)
                            {
                                osdCornerImage = RunPath + StringTable.Get(4766); showCornerImage = true;
                            }
                            else
                            {
                                showCornerImage = false;
                            }
                        }
                        else if (code == 8)
                        {
                            osdCornerImage = RunPath + StringTable.Get(4802); showCornerImage = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs from base.Initialize. RunPath must be set before VerifyLicense, which reads the
        /// serial file there. The TV window is created only when the mode does not match and there
        /// are at least two screens, on the screen numbered by set.TVOUT.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(base.GraphicsDevice);
            Global.Graphics = graphics.GraphicsDevice;
            RunPath = System.Windows.Forms.Application.StartupPath;
            VerifyLicense();
            if (set.mode != StringTable.Get(4838))
            {
                Screen[] screens = Screen.AllScreens;
                if (screens.Length >= 2)
                {
                    TVPannel = new TvVedio(); TVPannel.Show();
                    TVPannel.Bounds = screens[set.TVOUT].Bounds;
                    // With OsdSetting matching, panel2 is made 36 pixels shorter than the window;
                    // otherwise both inner panels are hidden.
                    if (set.OsdSetting == StringTable.Get(4844))
                    {
                        TVPannel.panel2.Height = TVPannel.Height - 36;
                    }
                    else
                    {
                        TVPannel.panel2.Visible = false; TVPannel.panel1.Visible = false;
                    }
                }
            }

            // MouseHide chooses whether the pointer stays visible; when it does not, the native
            // cursor is hidden as well.
            if (set.MouseHide == StringTable.Get(4850))
            {
                base.IsMouseVisible = true;
            }
            else
            {
                base.IsMouseVisible = false; VodNative.ShowCursor(false);
            }
            MainFont = new Microsoft.Xna.Framework.SpriteFontX(StringTable.Get(4856), 16, graphics, System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
            SecondaryFont = new Microsoft.Xna.Framework.SpriteFontX(StringTable.Get(4868), 16, graphics, System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
            SmallFont = new Microsoft.Xna.Framework.SpriteFontX(StringTable.Get(4884), 14, graphics, System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
            Smallsfx = new Microsoft.Xna.Framework.SpriteFontX(new System.Drawing.Font(StringTable.Get(4900), 20), graphics, System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
            TooSmallFont = new Microsoft.Xna.Framework.SpriteFontX(StringTable.Get(4916), 15, graphics, System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
            // showtext is the header scroll text. loadingTexture is the one texture DrawSplash
            // needs, so it is loaded here rather than in LoadTextures.
            showtext = StringTable.Get(4928);
            loadingTexture = base.Content.Load<Texture2D>(StringTable.Get(4974));
        }
        protected override void UnloadContent()
        {
        }
        /// <summary>
        /// Wipes the ink pad unless a stroke is in progress. Errors are swallowed, which also
        /// covers a call when the pad failed to set up.
        /// </summary>
        private void ClearInk()
        {
            try
            {
                if (!inkCollector.CollectingInk)
                {
                    inkCollector.Ink.DeleteStrokes(); HandWrite.Refresh();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// While playing, the player position is read into Progress once every 101 Update calls:
        /// the counter climbs to 100 and the next call reads and resets it.
        /// </summary>
        private void UpdateProgress()
        {
            if (SongState.Play)
            {
                if (progressTicks >= 100)
                {
                    Progress = Play.GetPos(); progressTicks = 0;
                }
                else
                {
                    progressTicks++;
                }
            }
        }
        /// <summary>
        /// Checks the server state only once the receive thread has left the Running state. A
        /// station below 1, or equal to 1, shows an error and ends the program; 2 and 3 set
        /// serverChecked so Update stops calling this, and 2 also changes UseAndroid. While the
        /// thread still runs nothing changes, and Update calls again next frame.
        /// </summary>
        private bool CheckServerState()
        {
            if (netReceiveThread.ThreadState != ThreadState.Running)
            {
                if (scnet.RunStation < 1)
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(5004), StringTable.Get(5028), MessageBoxButtons.OK, MessageBoxIcon.Error); Play.ExitPlay();
                    Environment.Exit(Environment.ExitCode);
                    base.Exit();
                }
                else if (scnet.RunStation == 2)
                {
                    serverChecked = true;
                    set.UseAndroid = StringTable.Get(5038);
                }
                else if (scnet.RunStation == 3)
                {
                    serverChecked = true;
                }
                else if (scnet.RunStation == 1)
                {
                    System.Windows.Forms.MessageBox.Show(StringTable.Get(5044), StringTable.Get(5072), MessageBoxButtons.OK, MessageBoxIcon.Error); Play.ExitPlay();
                    base.Exit();
                }
            }
            return false;
        }
        /// <summary>
        /// If the notice file exists under RunPath, a queue row with fixed field texts and the file
        /// path in column 5 is appended. With more than two rows queued it is moved to position 1;
        /// the next-song image is shown either way.
        /// </summary>
        private void AddLocalNotice()
        {
            string path = RunPath + StringTable.Get(5082);
            if (System.IO.File.Exists(path))
            {
                System.Data.DataRow row = SongData.ChooseSongTable.NewRow();
                row[0] = StringTable.Get(5114); row[1] = StringTable.Get(5130); row[2] = StringTable.Get(5138);
                row[3] = StringTable.Get(5146); row[4] = StringTable.Get(5152); row[5] = path;
                row[6] = StringTable.Get(5158);
                row[7] = StringTable.Get(5166);
                row[8] = StringTable.Get(5174);
                row[9] = "";
                SongData.ChooseSongTable.Rows.Add(row);
                if (SongData.ChooseSongTable.Rows.Count > 2)
                {
                    SongData.ChooseEdit(SongData.ChooseSongTable.Rows.Count - 1, 1, 0);
                }

                ShowNextImg = true;
            }
        }
        /// <summary>
        /// Queues a song chosen on the server: the id from RoomRow is looked up in the static
        /// SongRead.SongTab with single quotes doubled for the filter expression, and ten columns
        /// are copied into a new queue row. The command is cleared only when the song is found, so
        /// a missing song is looked up again on the next poll.
        /// </summary>
        private void AddRoomSong()
        {
            string songId = SongData.RoomRow[StringTable.Get(5182)].ToString();
            if (songId != "")
            {
                System.Data.DataRow[] found = SongRead.SongTab.Select(StringTable.Get(5198) + songId.Replace("'", "''") + StringTable.Get(5218));
                if (found.Length > 0)
                {
                    System.Data.DataRow source = found[0]; System.Data.DataRow row = SongData.ChooseSongTable.NewRow();
                    row[0] = source[StringTable.Get(5224)]; row[1] = source[StringTable.Get(5240)]; row[2] = source[StringTable.Get(5260)];
                    row[3] = source[StringTable.Get(5276)]; row[4] = source[StringTable.Get(5292)];
                    row[5] = source[StringTable.Get(5308)];
                    row[6] = source[StringTable.Get(5328)];
                    row[7] = source[StringTable.Get(5346)];
                    row[8] = source[StringTable.Get(5364)];
                    row[9] = source[StringTable.Get(5382)];
                    SongData.ChooseSongTable.Rows.Add(row);
                    SongData.RoomCls();
                }
            }
        }
        /// <summary>
        /// Room commands are read from RoomRow after the RoomState refresh. One ends the program
        /// and shuts the machine down, one queues a local notice, and one queues a song chosen on
        /// the server.
        /// </summary>
        private void PollRoomCommands()
        {
            // RoomState refreshes RoomRow first, so every test below reads the new row.
            SongData.RoomState();
            string command;
            if ((command = SongData.RoomRow[StringTable.Get(5402)].ToString()) != null)
            {
                // The shutdown command clears itself first so it is not repeated, then ends
                // playback and the process.
                if (command == StringTable.Get(5418))
                {
                    SongData.RoomCls();
                    Play.ExitPlay();
                    Environment.Exit(Environment.ExitCode);
                    Win32.DoExitWin(Win32.ExitShutdown);
                }
                else if (command == StringTable.Get(5424))
                {
                    SongData.RoomCls();
                    AddLocalNotice();
                }
                else if (command == StringTable.Get(5432))
                {
                    AddRoomSong();
                }
            }
            // A message is shown when its flag is true and its text is not empty, then cleared so
            // it shows once.
            if (Convert.ToBoolean(SongData.RoomRow[StringTable.Get(5438)]) && SongData.RoomRow[StringTable.Get(5446)].ToString() != "")
            {
                ShowScrollMessage(SongData.RoomRow[StringTable.Get(5460)].ToString(), true);
                SongData.RoomCls();
            }
        }
        /// <summary>
        /// Polls the room every 181 Update calls. When RecentCode matches, input is locked while
        /// PDRoomUserd returns false and unlocked when it returns true.
        /// </summary>
        private void UpdateRoomPolling()
        {
            if (roomPollTicks >= 180)
            {
                PollRoomCommands();
                if (set.RecentCode == StringTable.Get(5474))
                {
                    if (SongData.PDRoomUserd())
                    {
                        ISLOCK = false;
                    }
                    else
                    {
                        ISLOCK = true;
                    }
                }
                roomPollTicks = 0;
            }
            else
            {
                roomPollTicks++;
            }
        }
        /// <summary>
        /// Counts the next-song cooldown down by one per Update and calls PLAYEnd once every 21
        /// calls.
        /// </summary>
        private void UpdatePlayEnd()
        {
            if (nextSongCooldown != 0)
            {
                nextSongCooldown--;
            }

            if (playEndTicks == 20)
            {
                Play.PLAYEnd();
                playEndTicks = 0;
            }
            else
            {
                playEndTicks++;
            }
        }
        /// <summary>
        /// Moves the TV window label 5 pixels left per call; once its right edge passes 0 it
        /// restarts at the right edge of panel1.
        /// </summary>
        private void ScrollTvLabel()
        {
            if (TVPannel != null && set.OsdSetting == StringTable.Get(5480))
            {
                TVPannel.label1.Text = showtext;
                TVPannel.label1.Left -= 5;
                if (TVPannel.label1.Right <= 0)
                {
                    TVPannel.label1.Location = new System.Drawing.Point(TVPannel.panel1.Width, 0);
                }
            }
        }
        /// <summary>
        /// The corner image hides after 121 Update calls of playback, and paused time does not
        /// count. RefreshOsd redraws every 60 calls, and osdTicks wraps after 6000.
        /// </summary>
        private void UpdateOsd()
        {
            if (showCornerImage)
            {
                if (SongState.Play)
                {
                    if (cornerTicks > 120)
                    {
                        showCornerImage = false; cornerTicks = 0;
                    }
                    else
                    {
                        cornerTicks++;
                    }
                }
            }

            osdTicks++; if (osdTicks > 6000) { osdTicks = 0; }
            if (osdTicks % 60 == 0)
            {
                RefreshOsd();
                return;
            }

            if (osdTicks % 500 == 0)
            {
                return;
            }
        }
        /// <summary>
        /// Polls the XNA mouse for a new left press: a press inside the video panel toggles full
        /// screen, and a press outside it leaves full screen when it is on.
        /// </summary>
        private void CheckVideoClick()
        {
            if (previousMouseState.LeftButton == ButtonState.Released && mouseState.LeftButton == ButtonState.Pressed)
            {
                mouseDownX = mouseState.X; mouseDownY = mouseState.Y;
                if (mouseDownX > Vedio.Location.X)
                {
                    if (mouseDownX < Vedio.Location.X + Vedio.Width)
                    {
                        if (mouseDownY > Vedio.Location.Y)
                        {
                            if (mouseDownY < Vedio.Height + Vedio.Location.Y)
                            {
                                ToggleFullScreen();
                                return;
                            }
                        }
                    }
                }
                if (ISFullScreen)
                {
                    ToggleFullScreen();
                }
            }
        }
        /// <summary>
        /// Per-frame work in a fixed order. Full screen stops the update after the keyboard, so the
        /// idle timer, pad and disk reading below wait until it ends. Example for the idle timer:
        /// with HYTime 5, 300 Update calls without a press switch to full screen.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            previousMouseState = mouseState;
            mouseState = Mouse.GetState();
            if (loadRequested)
            {
                loadRequested = false;
                FirstLoadData();
            }
            // Nothing below may run before FirstLoadData has built SongData, Play and the panels.
            if (!dataLoaded)
            {
                return;
            }

            // The server check repeats each frame until CheckServerState sets serverChecked.
            if (!serverChecked)
            {
                if (set.isgg == StringTable.Get(5552))
                {
                    CheckServerState();
                }
            }

            if (set.mode == StringTable.Get(5558))
            {
                UpdateOsd();
            }

            if (set.isgg == StringTable.Get(5564))
            {
                UpdateRoomPolling();
            }

            UpdatePlayEnd();
            if (set.UseAndroid == StringTable.Get(5570))
            {
                android.Accepinformation(ControlTxt);
            }

            if (scrollTextActive)
            {
                if (scrollTextTicks <= 0)
                {
                    scrollTextActive = false;
                    ShowScrollMessage("", false);
                }
                else
                {
                    scrollTextTicks--;
                }
            }

            // The TV label moves once every seven calls: overlayTicks counts from 6 down to 0.
            if (set.OsdSetting != StringTable.Get(5576))
            {
                if (overlayTicks == 0)
                {
                    ScrollTvLabel();
                    overlayTicks = 6;
                }
                else
                {
                    overlayTicks--;
                }
            }

            CheckVideoClick(); HandleKeyboard();
            if (ISFullScreen)
            {
                return;
            }

            if (set.HYTime != 0)
            {
                HYtime++;
                if (HYtime == set.HYTime * 60)
                {
                    ToggleFullScreen(); HYtime = 0;
                    return;
                }
            }

            // The handwriting pad is hidden whenever the keypad variant is active or no song page
            // is shown.
            if (screenRenderer.PageVariant != HandwritePage || FrmShowIndex < 1)
            {
                if (HandWrite.Visible)
                {
                    HandWrite.Visible = false;
                }
            }

            UpdateProgress();
            // ShowDisk asks for a disk read: it is cleared at once, the source chosen on the
            // selection menu is read and page 8 shows the result.
            if (ShowDisk)
            {
                ShowDisk = false;
                screenRenderer.DiskFrame = -1;
                if (readFromCdrom)
                {
                    SongData.ReadDisk(StringTable.Get(5582));
                }
                else
                {
                    SongData.ReadDisk(StringTable.Get(5588));
                }
                FrmShowIndex = 8;
                ShowPage(8, true);
            }
            // Message frames stay up for 60 Update calls, then DiskFrame returns to -1.
            if (screenRenderer.DiskFrame != -1)
            {
                diskFrameTicks++;
                if (diskFrameTicks >= 60)
                {
                    diskFrameTicks = 0; screenRenderer.DiskFrame = -1;
                }
            }
            // Counts one per Update call. The pad is wiped 200 calls after the last recognition,
            // unless a new stroke cleared HandResultShown first.
            if (HandResultShown)
            {
                handwriteClearTicks--;
                if (handwriteClearTicks == 0)
                {
                    HandResultShown = false; ClearInk();
                }
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Turns a key name from the settings into a Keys value; true only when the key went down
        /// this frame. A name that does not parse returns false instead of throwing.
        /// </summary>
        private bool IsKeyPressed(KeyboardState current, KeyboardState previous, string keyName)
        {
            try
            {
                Keys key = (Keys)Enum.Parse(typeof(Keys), keyName);
                if (current.IsKeyDown(key) && previous.IsKeyUp(key))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Handles one configured key per frame, in table order, reading key names from named
        /// columns of KeyTab row 0. When the new state's hash equals the last one the table is
        /// skipped. The next-song key skips the song at once in full screen and otherwise only
        /// shows the next-song image.
        /// </summary>
        private void HandleKeyboard()
        {
            previousKeyboardState = keyboardState; previousGamePadState = gamePadState;
            keyboardState = Keyboard.GetState(); gamePadState = GamePad.GetState(PlayerIndex.One);
            if (keyboardState.GetHashCode() == previousKeyboardState.GetHashCode())
            {
                return;
            }

            if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5594)].ToString()))
            {
                ControlVedio(2);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5614)].ToString()))
            {
                ControlVedio(3);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5636)].ToString()))
            {
                if (ISFullScreen)
                { SongData.RunCutSong(); return; }
                ShowNextImg = true;
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5662)].ToString()))
            {
                ControlVedio(5);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5680)].ToString()))
            {
                ControlVedio(6);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5706)].ToString()))
            {
                ControlVedio(7);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5732)].ToString()))
            {
                ControlVedio(4);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5746)].ToString()))
            {
                SongData.SetHelp();
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5764)].ToString()))
            {
                CKSend(8);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5786)].ToString()))
            {
                CKSend(9);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5808)].ToString()))
            {
                SelectSoundMode(0);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5824)].ToString()))
            {
                SelectSoundMode(4);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5842)].ToString()))
            {
                CKSend(0);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5856)].ToString()))
            {
                CKSend(1);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5870)].ToString()))
            {
                CKSend(2);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5884)].ToString()))
            {
                CKSend(3);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5898)].ToString()))
            {
                CKSend(4);
                return;
            }
            else if (IsKeyPressed(keyboardState, previousKeyboardState, set.KeyTab.Rows[0][StringTable.Get(5912)].ToString()))
            {
                CKSend(6);
            }
        }
        /// <summary>
        /// Draws the loading image. The first draw sets loadRequested, so FirstLoadData runs on the
        /// Update after the splash has been drawn once. A draw failure shows a message and exits.
        /// </summary>
        private void DrawSplash()
        {
            try
            {
                spriteBatch.Begin();
                spriteBatch.Draw(loadingTexture, new Rectangle(0, 0, set.ScreenWidth, set.ScreenHight), Color.White);
                if (!splashDrawn)
                {
                    splashDrawn = true; loadRequested = true;
                }
                spriteBatch.End();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(StringTable.Get(5926), StringTable.Get(5960)); base.Exit();
            }
        }
        /// <summary>
        /// Before loading finishes only the splash is drawn, and in full screen only the clear.
        /// Otherwise the background and bottom bar come first, then the page for FrmShowIndex, then
        /// the header text and the screenRenderer overlays, so later calls cover earlier ones.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            base.GraphicsDevice.Clear(Color.Black);
            if (!dataLoaded)
            {
                DrawSplash();
            }
            else
            {
                if (ISFullScreen)
                {
                    return;
                }

                DrawPic(new Point(0, 0), set.ScreenWidth, set.ScreenHight);
                panel.PanelDraw();
                if (FrmShowIndex == -1)
                {
                    Main_iamge.MainDraw();
                }
                else if (FrmShowIndex == -2)
                {
                    selectionMenu.DrawMenu();
                }
                else if (FrmShowIndex == -3)
                {
                    mainPanel.Draw();
                }
                else if (FrmShowIndex == -5)
                {
                    menuPanel.DrawButtons();
                }
                else if (FrmShowIndex == -6)
                {
                    food.FoodDraw();
                }
                else if (FrmShowIndex >= 1 && FrmShowIndex <= 11 && FrmShowIndex != 2)
                {
                    songList.DrawSongList();
                }
                else if (FrmShowIndex == -10)
                {
                    skinScreen.Draw();
                }
                else if (FrmShowIndex == 2)
                {
                    Singershow.SingerDraw();
                }
                else if (FrmShowIndex == 12)
                {
                    songListPanel.Draw();
                }
                DrawHeaderText();
                screenRenderer.DrawScreen();
                // The video panel starts hidden and is shown after the first full frame.
                if (!Vedio.Visible)
                {
                    Vedio.Visible = true;
                }
            }
            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws the queue count, the scrolling header text in a box 780 design units wide and the
        /// clock. The count is drawn 5 pixels further in with MainFont while the queue button is
        /// held, and with Smallsfx otherwise. In network mode the clock is followed by the room
        /// name.
        /// </summary>
        private void DrawHeaderText()
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Texture, SaveStateMode.None);
            if (panel.mouseindex == 8)
            {
                spriteBatch.DrawStringX(MainFont, ChooseSongCount, new Vector2(chooseCountPosition.X + 5, chooseCountPosition.Y + 5), Color.White);
            }
            else
            {
                spriteBatch.DrawStringX(Smallsfx, ChooseSongCount, new Vector2(chooseCountPosition.X, chooseCountPosition.Y), Color.White);
            }
            MainFont.Draw(spriteBatch, showtext, new Vector2(headerPoints[0].X, headerPoints[0].Y), new Vector2(ScreenSize(780, true), 50), Vector2.One, Color.White);
            if (set.isgg == StringTable.Get(5968))
            {
                spriteBatch.DrawStringX(MainFont, DateTime.Now.ToShortTimeString() + StringTable.Get(5974) + RoomName, new Vector2(headerPoints[1].X, headerPoints[1].Y), Color.White);
            }
            else
            {
                spriteBatch.DrawStringX(MainFont, DateTime.Now.ToShortTimeString(), new Vector2(headerPoints[1].X, headerPoints[1].Y), Color.White);
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Hit test in design units: the bounds are scaled and rounded like ScreenSize and compared
        /// strictly, so a point on an edge is outside. Example at 1280 wide: 62 to 172 becomes 50
        /// to 138 (49.6 and 137.6 rounded), and x 50 misses.
        /// </summary>
        private bool InRect(int x, int y, int left, int right, int top, int bottom)
        {
            left = Convert.ToInt32(left / ScreenWidthBL); right = Convert.ToInt32(right / ScreenWidthBL);
            top = Convert.ToInt32(top / ScreenHeightBL); bottom = Convert.ToInt32(bottom / ScreenHeightBL);
            if (x > left && x < right && y > top && y < bottom)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Back navigation, for target 0 only. The checkout keypad returns to food; pages 7 and 8
        /// and the other keypad modes return to the selection menu; page 6 returns to where it was
        /// opened from; every other page returns home.
        /// </summary>
        private void GoBack(int target)
        {
            if (target == 0)
            {
                if (FrmShowIndex == -3 && mainPanel.Mode == ModeCheckout)
                {
                    FrmShowIndex = -6;
                }
                else if (FrmShowIndex == 7 || FrmShowIndex == -3 || FrmShowIndex == 8)
                {
                    FrmShowIndex = -2;
                }
                else if (FrmShowIndex == 6)
                {
                    // Coming back to the search panel clears both shown counts, so it is empty
                    // until the next key.
                    if (fromSingerSearch)
                    {
                        SongData.SongNowShowNum = 0;
                        SongData.SingerNowShowNum = 0;
                        FrmShowIndex = 12;
                    }
                    else if (fromSongList)
                    {
                        fromSongList = false;
                        FrmShowIndex = -1;
                    }
                    else
                    {
                        FrmShowIndex = 2; Singershow.LoadPic(true);
                    }
                }
                else
                {
                    FrmShowIndex = -1;
                }
            }
        }
        /// <summary>
        /// Loads a page's data. reset clears every filter to its start value and sets ChooseNum by
        /// FrmShowIndex, not by page, so callers set FrmShowIndex first: pages 2 and 7 start on tab
        /// 8, page 6 keeps its tab and the others start on tab 1. Each page maps to a SongData read
        /// code, after which the first page is paged in.
        /// </summary>
        private void ShowPage(int page, bool reset)
        {
            if (reset)
            {
                SongData.LanType = 0; SongData.FontNum = 0; SongData.LXType = 0; SetSingerType(7);
                SongData.SingerPinyin = ""; SongData.SingerFontNum = 0; SongData.SongType = StringTable.Get(5986); SongData.NewChoose = 0;
                if (FrmShowIndex == 2 || FrmShowIndex == 7)
                {
                    ChooseNum = 8;
                }
                else if (FrmShowIndex != 6)
                {
                    ChooseNum = 1;
                }
            }
            if (page == 1)
            {
                SongData.AllSongRead(0); SongData.PageSongDown(true, true);
                songList.UpdateTitleColors();
            }
            else if (page == 2)
            {
                SongData.AllSingerRead(0); SongData.PageSingerDown(true, true); Singershow.LoadPic(true);
            }
            else if (page == 3)
            {
                SongData.AllSongRead(2); SongData.PageSongDown(true, true);
                songList.UpdateTitleColors();
            }
            else if (page == 4)
            {
                SongData.AllSongRead(1); SongData.PageSongDown(true, true);
                songList.UpdateTitleColors();
            }
            else if (page == 6)
            {
                SongData.AllSongRead(4); SongData.PageSongDown(true, true);
                songList.UpdateTitleColors();
            }
            else if (page == 5)
            {
                SongData.AllSongRead(3); SongData.PageSongDown(true, true);
                songList.UpdateTitleColors();
            }
            else if (page == 7)
            {
                SongData.AllSongRead(10); SongData.PageSongDown(true, true); songList.UpdateTitleColors();
            }
            else if (page == 8)
            {
                SongData.AllSongRead(14); SongData.PageSongDown(true, true);
            }
            else if (page == 9)
            {
                // The private list logs in again with the stored name and password before reading,
                // so it shows changes made by DelPrivate or ClearPrivate.
                SongData.UpdatePrivate(PrivateName, PrivatePass); SongData.AllSongRead(12); SongData.PageSongDown(true, true);
            }
            else if (page == 10)
            {
                SongData.AllSongRead(5); SongData.PageSongDown(true, true);
                songList.UpdateTitleColors();
            }
            else if (page == 11)
            {
                // The recordings list first loads the recording files from a path under RunPath.
                SongData.LoadLYMP3(RunPath + StringTable.Get(5992)); SongData.AllSongRead(11); SongData.PageSongDown(true, true);
            }
            else if (page == -6)
            {
                // The food page loads the food list with code 15 and then the type list with code
                // 16, each with its own paging.
                food.FoodShowIndex = 0; SongData.AllSongRead(15); SongData.FoodPageDownORUp(true);
                SongData.AllSongRead(16);
                SongData.FoodTypePageDownORUp(true);
            }
        }
        /// <summary>
        /// Switches the video panel between the small design box (233 by 115 at 683, 756) and the
        /// screen less a 10-pixel margin. Video watching is off during the change and back on after
        /// it. Nothing happens while the ShowYL panel is open, and full screen is entered only when
        /// Play.ISFull returns true.
        /// </summary>
        private void ToggleFullScreen()
        {
            if (ShowYL)
            {
                return;
            }
            if (set.mode == StringTable.Get(6018))
            {
                MoviePlayer.SetVideoWatch(false);
            }
            else
            {
                SoftDecoderApi.SetVideoWatch(0, false);
            }
            if (ISFullScreen)
            {
                Vedio.Size = new System.Drawing.Size(ScreenSize(233, true), ScreenSize(115, false));
                Vedio.Location = new System.Drawing.Point(ScreenSize(683, true), ScreenSize(756, false));
                VodNative.ShowCursor(true);
                ISFullScreen = false;
            }
            else if (Play.ISFull())
            {
                Vedio.Visible = true;
                Vedio.Size = new System.Drawing.Size(set.ScreenWidth - 20, set.ScreenHight - 20);
                Vedio.Location = new System.Drawing.Point(10, 10);
                ISFullScreen = true;
                VodNative.ShowCursor(false);
            }
            if (set.mode == StringTable.Get(6024))
            {
                MoviePlayer.SetVideoWatch(true);
            }
            else
            {
                SoftDecoderApi.SetVideoWatch(0, true);
            }
        }
        /// <summary>
        /// Sets SinerType and SingerSex as a pair for singer tabs 0 to 6; 7 is the value ShowPage
        /// resets to. Other values leave both unchanged.
        /// </summary>
        private void SetSingerType(int type)
        {
            if (type == 7)
            {
                SongData.SinerType = StringTable.Get(6030);
                SongData.SingerSex = StringTable.Get(6036);
            }
            else if (type == 0)
            {
                SongData.SinerType = StringTable.Get(6042);
                SongData.SingerSex = StringTable.Get(6048);
            }
            else if (type == 1)
            {
                SongData.SinerType = StringTable.Get(6054);
                SongData.SingerSex = StringTable.Get(6060);
            }
            else if (type == 2)
            {
                SongData.SinerType = StringTable.Get(6066);
                SongData.SingerSex = StringTable.Get(6072);
            }
            else if (type == 3)
            {
                SongData.SinerType = StringTable.Get(6078);
                SongData.SingerSex = StringTable.Get(6084);
            }
            else if (type == 4)
            {
                SongData.SinerType = StringTable.Get(6090);
                SongData.SingerSex = StringTable.Get(6096);
            }
            else if (type == 5)
            {
                SongData.SinerType = StringTable.Get(6102);
                SongData.SingerSex = StringTable.Get(6108);
            }
            else if (type == 6)
            {
                SongData.SinerType = StringTable.Get(6114);
                SongData.SingerSex = StringTable.Get(6120);
            }
        }
        /// <summary>
        /// Row clicks on song list pages: seven rows 74 design units apart from y 168. The three
        /// small buttons come first: 0 queues and moves up, 1 depends on the page, 2 opens the
        /// ShowYL panel when ShowLyrics matches. Then the title area queues at the end and the
        /// singer area opens that singer's songs. Exceptions are swallowed, so a row past the end
        /// of the table does nothing.
        /// </summary>
        private void HandleSongRowClick(int x, int y)
        {
            try
            {
                for (int row = 0; row < SongData.SongNowShowNum; row++)
                {
                    for (int column = 0; column < 3; column++)
                    {
                        if (InRect(x, y, 831 + 90 * column, 921 + 90 * column, 180 + 74 * row, 216 + 74 * row))
                        {
                            if (column == 0)
                            {
                                SongData.SingerPinyin = "";
                                SongData.AddSong(SongData.Page.SongTab.Rows[(SongData.Page.NowPage - 1) * 7 + row]);
                                songList.TitleColors[row] = Color.Red;
                                songList.ArtistColors[row] = Color.Red;
                                SongData.ChooseEdit(SongData.ChooseSongTable.Rows.Count - 1, 1, 0);
                                screenRenderer.FlyX = x;
                                screenRenderer.FlyY = y;
                            }
                            else if (column == 1)
                            {
                                // Button 1 removes the row on the private list, deletes the
                                // recording and reloads on page 11, and elsewhere stores the song
                                // privately, or shows message frame 1 without a login.
                                if (FrmShowIndex == 9)
                                {
                                    SongData.DelPrivate((SongData.Page.NowPage - 1) * 7 + row);
                                }
                                else if (FrmShowIndex == 11)
                                {
                                    SongData.DeleteLy((SongData.Page.NowPage - 1) * 7 + row);
                                    ShowPage(11, false);
                                }
                                else if (!LoginPrivate)
                                {
                                    screenRenderer.DiskFrame = 1;
                                }
                                else
                                {
                                    SongData.InsertPrivateSong((SongData.Page.NowPage - 1) * 7 + row);
                                }
                            }
                            else if (column == 2 && set.ShowLyrics == StringTable.Get(6128))
                            {
                                ShowYL = true; previewSongIndex = (SongData.Page.NowPage - 1) * 7 + row;
                                YLName = SongData.Page.SongTab.Rows[previewSongIndex][StringTable.Get(6134)].ToString();
                                SongData.YSong(previewSongIndex);
                                YlVedio.Visible = true;
                            }
                            return;
                        }
                    }
                    if (InRect(x, y, 79, 623, 168 + 74 * row, 228 + 74 * row))
                    {
                        SongData.SingerPinyin = "";
                        SongData.AddSong(SongData.Page.SongTab.Rows[(SongData.Page.NowPage - 1) * 7 + row]);
                        songList.TitleColors[row] = Color.Red;
                        songList.ArtistColors[row] = Color.Red;
                        screenRenderer.FlyX = x;
                        screenRenderer.FlyY = y;
                        return;
                    }
                    else if (InRect(x, y, 623, 825, 168 + 74 * row, 228 + 74 * row) && FrmShowIndex != 6)
                    {
                        // The singer name comes from column 2 of the clicked row, and fromSongList
                        // makes GoBack return home. This is skipped on page 6, which already lists
                        // one singer.
                        songList.ScrollOffset = 1399;
                        FrmShowIndex = 6;
                        fromSongList = true;
                        fromSingerSearch = false;
                        SongData.SingerName = SongData.Page.SongTab.Rows[(SongData.Page.NowPage - 1) * 7 + row][2].ToString();

                        ShowPage(FrmShowIndex, true);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the character with the given UTF-16 code as a one-character string.
        /// </summary>
        public string CharFromCode(int code)
        {
            return ((char)code).ToString();
        }
        public void LoadData()
        {
            // Reloads the current page after a search change. The keypad variant uses the normal
            // readers, page 12 reading songs with code 0 and singers with code 2; the handwriting
            // variant uses AllHandSongRead and singer codes 1 and 3. Title colours are refreshed
            // last.
            if (screenRenderer.PageVariant == 0)
            {
                if (FrmShowIndex == 12)
                {
                    SongData.AllSongRead(0); SongData.PageSongDown(true, true);
                    SongData.AllSingerRead(2); SongData.KgouPageSingerDown(true, true);
                }
                else if (FrmShowIndex == 9)
                {
                    SongData.AllSongRead(12); SongData.PageSongDown(true, true);
                }
                else
                {
                    ShowPage(FrmShowIndex, false);
                }
            }
            else if (FrmShowIndex == 12)
            {
                SongData.AllHandSongRead(1); SongData.PageSongDown(true, true);
                SongData.AllSingerRead(3); SongData.KgouPageSingerDown(true, true);
            }
            else if (FrmShowIndex == 2)
            {
                SongData.AllSingerRead(1); SongData.PageSingerDown(true, true); Singershow.LoadPic(true);
            }
            else
            {
                SongData.AllHandSongRead(FrmShowIndex); SongData.PageSongDown(true, true);
            }
            songList.UpdateTitleColors();
        }
        /// <summary>
        /// Search keys of pages below 7 and page 12, then row clicks and number buttons of the
        /// other song pages. Returns true when a search key took the click. SingerPinyin holds at
        /// most 10 characters.
        /// </summary>
        private bool HandleSearchKeys(int x, int y)
        {
            if (FrmShowIndex < 7 || FrmShowIndex == 12)
            {
                if (screenRenderer.PageVariant == 0)
                {
                    if (InRect(x, y, 1486, 1546, 236, 271))
                    {
                        // The extra key above the grid adds a fixed string and reloads.
                        if (SongData.SingerPinyin.Length < 10)
                        {
                            SongData.SingerPinyin += StringTable.Get(6154); LoadData();
                            return true;
                        }
                    }
                    else if (InRect(x, y, 1341, 1476, 114, 157))
                    {
                        // Switching to the handwriting variant clears the search text without
                        // reloading.
                        screenRenderer.PageVariant = HandwritePage; SongData.SingerPinyin = "";
                        return true;
                    }
                    for (int column = 0; column < 5; column++)
                    {
                        for (int row = 0; row < 5; row++)
                        {
                            if (InRect(x, y, 1154 + column * 84, 1213 + column * 84, 298 + row * 60, 332 + 60 * row))
                            {
                                if (SongData.SingerPinyin.Length < 10)
                                {
                                    // The 5 by 5 grid adds character code 65 + row * 5 + column +
                                    // 1, so its 25 keys give codes 66 to 90 in order.
                                    SongData.SingerPinyin += CharFromCode(65 + row * 5 + column + 1); LoadData();
                                }
                                return true;
                            }
                        }
                    }
                }
                else if (screenRenderer.PageVariant == HandwritePage)
                {
                    // Switching back to the keypad is matched on the press point and clears the
                    // search text and the candidates.
                    if (InRect(mouseDownX, mouseDownY, 1141, 1335, 114, 157))
                    {
                        screenRenderer.PageVariant = 0; SongData.SingerPinyin = "";
                        ResultString = "";
                        return true;
                    }
                    if (SongData.SingerPinyin.Length < 10 && ResultString != "")
                    {
                        // Five candidate boxes, 84 units apart from design x 1152: box n adds
                        // character n of ResultString, which RecognizeLoop pads to six characters.
                        // The pad is wiped so the next character starts clean.
                        for (int candidate = 0; candidate < 5; candidate++)
                        {
                            if (InRect(x, y, 1152 + 84 * candidate, 1215 + 84 * candidate, 230, 267))
                            {
                                SongData.SingerPinyin += ResultString[candidate];
                                ClearInk();
                                ResultString = "";
                                LoadData();
                                return true;
                            }
                        }
                    }
                }
                // Clear and backspace keys; each reloads only when there was text to change.
                if (InRect(x, y, 1372, 1472, 176, 236))
                {
                    if (SongData.SingerPinyin != "")
                    {
                        SongData.SingerPinyin = ""; LoadData();
                    }
                    return true;
                }
                if (InRect(x, y, 1459, 1559, 176, 236))
                {
                    if (SongData.SingerPinyin != "")
                    {
                        SongData.SingerPinyin = SongData.SingerPinyin.Substring(0, SongData.SingerPinyin.Length - 1); LoadData();
                    }
                    return true;
                }
            }
            if (FrmShowIndex != 12 && FrmShowIndex != 2)
            {
                HandleSongRowClick(x, y);
                // Number buttons in 2 rows of 5 from design x 1154 and y 613: row 0 gives FontNum
                // 1 to 5, row 1 columns 0 and 1 give 6 and 7, column 2 resets to 0 and columns 3
                // and 4 do nothing. Example: row 1, column 1 gives 1 * 5 + 1 + 1 = 7.
                for (int row = 0; row < 2; row++)
                {
                    for (int column = 0; column < 5; column++)
                    {
                        if (InRect(x, y, 1154 + 84 * column, 1214 + 84 * column, 613 + row * 55, 648 + row * 55))
                        {
                            if (row == 1 && column > 2)
                            {
                                return true;
                            }
                            else if (row == 1 && column == 2)
                            {
                                SongData.FontNum = 0;
                            }
                            else
                            {
                                SongData.FontNum = row * 5 + column + 1;
                            }
                            LoadData();
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when a swipe or a page button took the click, even if the list fits on one
        /// page of seven and nothing moved. A release inside the right-hand panel is never read as
        /// a swipe. Example: a press at x 500 and release at 450 gives -50, so the next page with
        /// the list shifted by -50.
        /// </summary>
        private bool HandleSongPaging(int x, int y)
        {
            if (InRect(x, y, 1139, 1600, 108, 726))
            {
            }
            else if (x - mouseDownX < -30)
            {
                if (SongData.Page.Count <= 7)
                {
                    return true;
                }

                songList.ShiftOffset = -50;
                songList.ScrollRight = true;
                SongData.PageSongDown(false, true);
                return true;
            }
            else if (x - mouseDownX > 30)
            {
                if (SongData.Page.Count <= 7)
                {
                    return true;
                }

                songList.ShiftOffset = 50;
                songList.ScrollRight = false;
                SongData.PageSongDown(false, false);
                return true;
            }
            else
            {
                if (InRect(mouseDownX, mouseDownY, 753, 861, 699, 726))
                {
                    if (SongData.Page.Count <= 7)
                    {
                        return true;
                    }

                    SongData.PageSongDown(false, false);
                    songList.AdvanceSongList();
                    return true;
                }
                if (InRect(mouseDownX, mouseDownY, 866, 1018, 699, 726))
                {
                    if (SongData.Page.Count <= 7)
                    {
                        return true;
                    }

                    SongData.PageSongDown(false, true);
                    songList.AdvanceSongList();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Maps a point to a popup control code, or -1 when no popup is open or the point is
        /// outside it. ShowXG: sound modes 1 to 4, close 25, background 0. ShowTY: a 3 by 2 grid
        /// giving 10 + row * 2 + column, buttons 16 to 23, close 25, background 0. Close boxes are
        /// tested before the background that contains them.
        /// </summary>
        private int HitTestPopup(int x, int y)
        {
            if (ShowXG)
            {
                for (int mode = 0; mode < 4; mode++)
                {
                    if (InRect(x, y, 915 + 156 * mode, 1040 + 156 * mode, 561, 686))
                    {
                        return mode + 1;
                    }
                }
                if (InRect(x, y, 1415, 1543, 503, 541))
                {
                    return 25;
                }

                if (InRect(x, y, 877, 1557, 503, 743))
                {
                    return 0;
                }
            }
            else if (ShowTY)
            {
                for (int row = 0; row < 3; row++)
                {
                    for (int column = 0; column < 2; column++)
                    {
                        if (InRect(x, y, 1003 + 124 * column, 1080 + 124 * column, 460 + 57 * row, 499 + 57 * row))
                        {
                            return 10 + row * 2 + column;
                        }
                    }
                }
                if (InRect(x, y, 991, 1051, 620, 672))
                {
                    return 16;
                }
                if (InRect(x, y, 1038, 1098, 650, 702))
                {
                    return 17;
                }
                if (InRect(x, y, 1086, 1146, 620, 672))
                {
                    return 18;
                }
                if (InRect(x, y, 1133, 1185, 650, 702))
                {
                    return 19;
                }

                if (InRect(x, y, 1218, 1360, 428, 570))
                {
                    return 20;
                }
                if (InRect(x, y, 1380, 1622, 428, 570))
                {
                    return 21;
                }
                if (InRect(x, y, 1218, 1360, 556, 698))
                {
                    return 22;
                }
                if (InRect(x, y, 1380, 1522, 556, 698))
                {
                    return 23;
                }
                if (InRect(x, y, 1400, 1528, 377, 415))
                {
                    return 25;
                }
                if (InRect(x, y, 917, 1543, 377, 737))
                {
                    return 0;
                }
            }
            return -1;
        }
        /// <summary>
        /// Modes up to 4 load the player's audio file for that mode; higher modes send serial
        /// command mode - 2 when the serial setting is on.
        /// </summary>
        private void SelectSoundMode(int mode)
        {
            if (mode <= 4)
            {
                Play.LoadAudioFile(mode);
            }
            else
            {
                if (set.isck == StringTable.Get(6160))
                {
                    CKSend(mode - 2);
                }
            }
        }
        /// <summary>
        /// ExitSys ends the program. RetSys stops playback and shuts the machine down. Any other
        /// code returns false.
        /// </summary>
        private bool CheckSystemCode(string code)
        {
            if (code == set.ExitSys)
            {
                // Playback is stopped before the process ends, and the Android loop is told to
                // stop.
                Play.ExitPlay();
                if (set.UseAndroid == StringTable.Get(6166))
                {
                    android.start = false;
                }
                Environment.Exit(Environment.ExitCode);
                base.Exit();
                return true;
            }
            else if (code == set.RetSys)
            {
                Play.ExitPlay(); Win32.DoExitWin(Win32.ExitShutdown);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends one of 16 serial commands, each a string stored in a named column of COMTab row 0.
        /// Indexes outside 0 to 15 are ignored, as is every call while the serial setting is off.
        /// </summary>
        public void CKSend(int index)
        {
            if (set.isck == StringTable.Get(6172))
            {
                int[] columnIds = { 6178, 6188, 6198, 6208, 6218, 6228, 6238, 6258, 6278, 6298, 6318, 6328, 6338, 6348, 6358, 6368 };
                if (index >= 0 && index < columnIds.Length)
                {
                    serialPort.Send(SongData.COMTab.Rows[0][StringTable.Get(columnIds[index])].ToString());
                }
            }
        }
        /// <summary>
        /// Rebuilds the OsdNative display from scratch: the next song name at 10, 10 in size 20,
        /// then the corner image when one is pending, then a refresh.
        /// </summary>
        private void RefreshOsd()
        {
            OsdNative.ClearBufferRmOSD();
            OsdNative.AddOsdTextItemsRmOSD(10, 10, 20, ShowNextName, StringTable.Get(6380), System.Drawing.Color.Blue.ToArgb(), System.Drawing.Color.Black.ToArgb());
            if (showCornerImage)
            {
                OsdNative.LoadCornerFileRmOSD(osdCornerImage, 1);
                OsdNative.SetCornerProperty1RmOSD(200, 100, 1);
                OsdNative.SetCornerProperty2RmOSD(true);
            }
            else
            {
                OsdNative.SetCornerProperty2RmOSD(false);
            }
            OsdNative.RefreshRmOSD();
        }
        /// <summary>
        /// Tiles are three per row, 490 design units apart from x 43 and 200 apart from y 112;
        /// returns the first of count tiles containing the point, or -1. Example: tile 7 is column
        /// 1, row 2, covering x 533 to 1061 and y 512 to 747.
        /// </summary>
        private int HitTestTile(int x, int y, int count)
        {
            for (int tile = 0; tile < count; tile++)
            {
                if (InRect(x, y, 43 + tile % 3 * 490, 571 + tile % 3 * 490, 112 + tile / 3 * 200, 347 + tile / 3 * 200))
                {
                    return tile;
                }
            }
            return -1;
        }
        /// <summary>
        /// Loads the settings, sizes the window from them and joins the panels and mouse handlers
        /// to the game window. Layout is designed for 1600 by 900 and scaled by ScreenWidthBL and
        /// ScreenHeightBL.
        /// </summary>
        public PriviRa()
        {
            graphics = new GraphicsDeviceManager(this);
            set = new Xmlset(); set.LoadXml();
            graphics.PreferredBackBufferWidth = set.ScreenWidth; graphics.PreferredBackBufferHeight = set.ScreenHight;
            // Example: 1280 by 720 gives 1.25 for both, so the design video box of 233 by 115 at
            // 683, 756 becomes 186 by 92 at 546, 605.
            ScreenWidthBL = 1600.0 / set.ScreenWidth; ScreenHeightBL = 900.0 / set.ScreenHight;
            // SysLanguage 0 picks the cn folder and any other value the en folder.
            LanPic = set.SysLanguage == 0 ? "cn\\" : "en\\";
            // The game window as a Windows Forms control, so the panels and mouse handlers can be
            // attached to it.
            System.Windows.Forms.Control window = System.Windows.Forms.Control.FromHandle(Window.Handle);
            Vedio = new Panel { Visible = false, BackColor = System.Drawing.Color.Black };
            Vedio.Size = new System.Drawing.Size(ScreenSize(233, true), ScreenSize(115, false));
            Vedio.Location = new System.Drawing.Point(ScreenSize(683, true), ScreenSize(756, false));
            HandWrite = new Panel { Visible = false, BackColor = System.Drawing.Color.White, Bounds = GetDrawingRec(GetChangeRec(1141, 280, 420, 300)) };
            YlVedio = new Panel { Visible = false, BackColor = System.Drawing.Color.Black, Bounds = GetDrawingRec(GetChangeRec(917, 377, 626, 360)) };
            window.Controls.Add(Vedio); window.Controls.Add(HandWrite); window.Controls.Add(YlVedio);
            // Page clicks come from these window events rather than XNA polling; only
            // CheckVideoClick polls the XNA mouse.
            window.MouseDown += OnMouseDown; window.MouseUp += OnMouseUp;
            HandWrite.MouseDown += HandWrite_MouseDown; HandWrite.MouseUp += HandWrite_MouseUp;
            holdTimer = new System.Windows.Forms.Timer { Interval = 100 }; holdTimer.Tick += HoldTimer_Tick;
        }
        private static System.Drawing.Rectangle GetDrawingRec(Rectangle re)
        {
            return new System.Drawing.Rectangle(re.X, re.Y, re.Width, re.Height);
        }
        static PriviRa()
        {
            // Starting values set before any instance exists: the home page, skin 0 and the
            // recording and list-update flags. FirstLoadData later replaces ShowSkinInex with
            // set.SkinFirst.
            FrmShowIndex = -1; Progress = 0; ShowSkinInex = 0; ShowNextName = StringTable.Get(6388); dongleVerified = false; OpenLY = false; IsupdateSongList = true;
        }
    }
}
