/*
 * Loads application settings from an XML file into the public fields of Xmlset, and draws the
 * eight home-screen buttons in MainImage. LoadXml walks the file element by element, matching each
 * element name against strings obtained from Login.Fsod3(Login.cmp6(n)). It then calls KeyRead to
 * fill KeyTab, may swap the two path fields, and may swap the two IP fields after pinging the
 * first. ComRead, KeyRead and HallREAD each read another XML file through a DataSet and use its
 * first table. MainImage draws textures from PriviRa.MainImg into scaled rectangles and shrinks
 * the one whose index equals mouseindex.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Net.NetworkInformation;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Windows.Forms;
using Microsoft.Ink;

namespace GARVEVAN
{
   /// <summary>
   /// Holds one instance's settings as public fields, which LoadXml fills; fields whose elements
   /// are absent, or come after a read failure, keep their initializers or the type defaults (null,
   /// 0, false).
   /// </summary>
   public class Xmlset
   {
       public string PathName1;
       public string PathName2;
       public string PassWord;
       public string SingerPath;
       public string TvImageFile;
       public string RegSn;
       public string OsdSetting;
       public string ExitSys;
       public string RetSys;
       public string AudioCh;
       public string isly;
       public string lysavepath;
       public string TitleText;
       public string ShowLyrics;
       public string ISgame;
       public string UpdataFileName;
       public string MouseHide;
       /// <summary>
       /// Set from the element matched by cmp6(242); it stays 0 if the element is missing.
       /// </summary>
       public int volue;
       public int HYTime;
       /// <summary>
       /// XrLevel, TVOUT and SkipSetting are the only fields with non-default initial values (2, 1
       /// and -1), and they keep them unless their elements parse.
       /// </summary>
       public int XrLevel = 2;
       public int TVOUT = 1;
       public int SkipSetting = -1;
       public int SongShowCount;
       public int MinVol;
       public int MaxVol;
       public int PubPalyMode;
       public int SkinFirst;
       public int ISRepeat;
       public int ZDShowPY;
       public int ScreenHight;
       public int ScreenWidth;
       public int Channel;
       public int SampleRate;
       public int ALLRUNSONGTYPE;
       public int SysLanguage;
       public DataTable DOGTab;
       /// <summary>
       /// Filled by KeyRead, which LoadXml calls after closing the settings file; it stays null if
       /// LoadXml's TestData check fails.
       /// </summary>
       public DataTable KeyTab;
       public bool ISloppy;
       public string JsEnabled;
       public string IScdrom;
       public string savechoosesong;
       public string issqlace;
       public string mode;
       public string sysmode;
       public string isck;
       public string isgg;
       /// <summary>
       /// After LoadXml, PrimaryIp and SecondaryIp may be swapped according to the ping result, so
       /// PrimaryIp is not always the value from the file.
       /// </summary>
       public string PrimaryIp;
       public string SecondaryIp;
       public string SimplifiedChinese;
       public string ClintType;
       public string RecentCode;
       public string update;
       public string HName;
       public string ShowWin;
       public string UseAndroid;
       /// <summary>
       /// Collects the trimmed text of every matching element in file order; duplicates are kept,
       /// and calling LoadXml again appends to the existing entries.
       /// </summary>
       public ArrayList PathGroup = new ArrayList();
       public ArrayList list = new ArrayList();

       /// <summary>
       /// 路径设置，包含：PathName1，PathName2，ShowLyrics，volue，password等参数
       /// </summary>
      public void LoadXml()

            {
                // The whole load runs only when Login.TestData(194) returns true; otherwise no
                // field changes and KeyTab is not loaded.
                if (Login.TestData(194))
                {
                    XmlTextReader reader = new XmlTextReader(Login.Fsod3(Login.cmp6(318)));
                    // With no resolver, the reader does not fetch external resources such as a DTD
                    // referenced by the file.
                    reader.XmlResolver = null;
               try
                {
                 // An exception while reading, such as a malformed number or missing element text,
                 // ends the loop in the empty catch below. Fields read before the failure keep
                 // their values and later ones stay at their defaults; the file is closed either way.
                 while (reader.Read())
                {
                    // Only element nodes are examined; text, comments and end tags fall through
                    // with no effect.
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Names are compared with ordinal, case-sensitive equality, and each
                            // else-if evaluates its own Login.Fsod3(Login.cmp6(n)) call, so an
                            // element matching a late branch triggers every earlier call first.
                            if (reader.Name == Login.Fsod3(Login.cmp6(122)))
                            {
                                // ReadElementString consumes the element through its end tag, so
                                // the reader is already past it when the loop calls Read again.
                                PathGroup.Add(reader.ReadElementString().Trim());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(123)))
                            {
                                TitleText = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(124)))
                            {
                                issqlace = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(125)))//路径1.
                            {
                                // Trimming leaves a clean path for the File.Exists check made
                                // after the loop.
                                PathName1 = reader.ReadElementString().Trim();
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(285)))//备用路径 1.
                            {
                                PathName2 = reader.ReadElementString().Trim();
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(291)))
                            {
                                PassWord = reader.ReadElementString().Trim();//登录密码
                               
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(242)))
                            {
                                // Text that is not a valid Int32, such as "80%" or an empty
                                // element, throws FormatException, which stops the whole read.
                                volue = Convert.ToInt32(reader.ReadElementString());
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(304)))
                            {
                                // The int.Parse branches behave the same way: one bad value stops
                                // every later element from being read.
                                MinVol = int.Parse(reader.ReadElementString());
                               
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(307)))
                            {
                                MaxVol = int.Parse(reader.ReadElementString());
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(310)))
                            {
                                SkinFirst = int.Parse(reader.ReadElementString());
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(300)))
                            {
                                RegSn = reader.ReadElementString().Trim();
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(243)))
                            {
                                ExitSys = reader.ReadElementString().Trim();
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(245)))
                            {
                                RetSys = reader.ReadElementString().Trim();
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(257)))
                            {
                                HYTime = Convert.ToInt32(reader.ReadElementString());
                                
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(262)))
                            {
                                OsdSetting = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(265)))
                            {
                                isly = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(267)))
                            {
                                lysavepath = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(271)))
                            {
                                ShowLyrics = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(273)))
                            {
                                AudioCh = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(275)))
                            {
                                savechoosesong = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(278)))
                            {
                                
                                // Convert.ToBoolean accepts "True" or "False" in any case with
                                // surrounding spaces; text such as "1" or "yes" throws and stops
                                // the read.
                                ISloppy = Convert.ToBoolean(reader.ReadElementString());
                                 
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(280)))
                            {
                                ISgame = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(282)))
                            {
                                JsEnabled = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(284)))
                            {
                                IScdrom = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(287)))
                            {
                                mode = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(289)))
                            {
                                sysmode = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(292)))
                            {
                                isck = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(294)))
                            {
                                isgg = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(296)))
                            {
                                PrimaryIp = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(298)))
                            {
                                SecondaryIp = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(301)))
                            {
                                SimplifiedChinese = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(303)))
                            {
                                // The default of 2 is replaced only if this element is reached and
                                // its text parses.
                                XrLevel = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(305)))
                            {
                                TVOUT = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(306)))
                            {
                                SkipSetting = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(308)))
                            {
                                SongShowCount = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(309)))
                            {
                                UpdataFileName = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(312)))
                            {
                                ClintType = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(313)))
                            {
                                RecentCode = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(314)))
                            {
                                update = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(315)))
                            {
                                MouseHide = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(316)))
                            {
                                PubPalyMode = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(317)))
                            {
                                ISRepeat = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(319)))
                            {
                                ZDShowPY = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(320)))
                            {
                                string size = reader.ReadElementString();
                                // Width is the text before the first "*": for "1920*1080" IndexOf
                                // gives 4, and Substring(0, 4) gives "1920"; text without "*"
                                // makes IndexOf return -1, so Substring throws and the read stops.
                                ScreenWidth = int.Parse(size.Substring(0, size.IndexOf("*")));
                                // Height is whatever remains after removing the width and "*":
                                // "1920*1080" becomes "1080"; surrounding spaces fail to parse.
                                ScreenHight = int.Parse(size.Replace(ScreenWidth.ToString() + "*", ""));
                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(323)))
                            {
                                ShowWin = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(321)))
                            {
                                UseAndroid = reader.ReadElementString();

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(324)))
                            {
                                Channel = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(325)))
                            {
                                SampleRate = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(326)))
                            {
                                ALLRUNSONGTYPE = int.Parse(reader.ReadElementString());

                            }
                            else if (reader.Name == Login.Fsod3(Login.cmp6(327)))
                            {
                                SysLanguage = int.Parse(reader.ReadElementString());

                            }
                            // The break closes the Element case only; the while loop continues
                            // with the next node.
                            break;
                    }
                   
                }
                }
                catch
                {

                }
                // Close runs after the try/catch, so the file is released whether the loop ended
                // normally or through an exception.
                reader.Close();
                // KeyRead is called outside the try, so a failure reading the key file propagates
                // out of LoadXml, and the path and IP swaps below then do not run.
                KeyRead();//读取快键。

                // When issqlace equals the value from cmp6(328) and no file exists at PathName1,
                // the two paths trade places so PathName1 holds the backup path; a null PathName1
                // also counts as missing.
                if (issqlace == Login.Fsod3(Login.cmp6(328)) && !File.Exists(PathName1))
                {
                    string temp = PathName1;
                    PathName1 = PathName2;
                    PathName2 = temp;
                }

                // The reachability check is skipped only when isgg equals the value from
                // cmp6(329); a missing isgg element (null) therefore still runs it.
                if (isgg != Login.Fsod3(Login.cmp6(329)))
                {
                    //断线重联控制
                    try
                    {
                        Ping pingSender = new Ping();
                        PingOptions options = new PingOptions();
                        options.DontFragment = true;
                        string data = Login.Fsod3(Login.cmp6(331));
                        // ASCII encoding turns each character outside ASCII into '?', so the
                        // payload length equals the string length.
                        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
                        // The timeout is in milliseconds, so a host that needs longer than 10 ms
                        // to answer counts as unreachable and causes a swap.
                        int timeout = 10;
                        // IPAddress.Parse throws for a null or malformed PrimaryIp, which sends
                        // control to the catch and swaps the addresses.
                        PingReply reply = pingSender.Send(System.Net.IPAddress.Parse(PrimaryIp), timeout, buffer);
                        if (reply.Status != IPStatus.Success)
                        {
                            // Only the primary is tested: after a swap, PrimaryIp holds the
                            // untested secondary, which may also be null.
                            string ipback = PrimaryIp; PrimaryIp = SecondaryIp; SecondaryIp = ipback;
                        }
                    }
                    catch
                    {
                        // Any exception during the ping leads to the same swap as a failed reply.
                        string ipback = PrimaryIp; PrimaryIp = SecondaryIp; SecondaryIp = ipback;
                    }

                }
            }

        }
        /// <summary>
        /// 读取com快键
        /// </summary>
        /// <returns></returns>
         public DataTable ComRead()
        {
            // ReadXml infers the table layout from the file, so the columns depend on that file's
            // elements.
            DataSet ds = new DataSet();
            ds.ReadXml(Login.Fsod3(Login.cmp6(332)));
            // Only the first table is returned; a file that yields no table makes this index
            // throw.
            return ds.Tables[0];
        }
       /// <summary>
         /// 加载快键
         /// </summary>
         public void KeyRead()
         {
             // Unlike ComRead, this stores the table in KeyTab rather than returning it, and
             // LoadXml depends on that.
             DataSet ds = new DataSet();
             ds.ReadXml(Login.Fsod3(Login.cmp6(333)));
             // Each call replaces KeyTab with a newly loaded table.
             KeyTab = ds.Tables[0];
         }
       /// <summary>
       /// Reads the file named by cmp6(334) and returns its first table, with the same inferred
       /// layout and first-table rule as ComRead.
       /// </summary>
       public DataTable HallREAD()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(Login.Fsod3(Login.cmp6(334)));
                return ds.Tables[0];
        }
    }

    /// <summary>
    /// 主界面图片加载类
    /// </summary>
    public class MainImage
    {
        /// <summary>
        /// One rectangle per main menu button. The index matches both the texture index in
        /// PriviRa.MainImg and the value compared against mouseindex.
        /// </summary>
        Microsoft.Xna.Framework.Rectangle[] buttonRects =
        {
            // The home tiles OnMouseDown tests, in design units: two wide tiles (0 and 7) and six
            // square ones, 236 high on the rows 183 and 431.
            PriviRa.GetChangeRec(206, 183, 482, 236), PriviRa.GetChangeRec(698, 183, 236, 236),
            PriviRa.GetChangeRec(945, 183, 236, 236), PriviRa.GetChangeRec(1191, 183, 236, 236),
            PriviRa.GetChangeRec(206, 431, 236, 236), PriviRa.GetChangeRec(452, 431, 236, 236),
            PriviRa.GetChangeRec(698, 431, 236, 236), PriviRa.GetChangeRec(945, 431, 482, 236)
        };
        /// <summary>
        /// Index of the button to draw shrunk; 0 by default, so button 0 is shrunk until it is set,
        /// and any value outside 0 to 7 shrinks none.
        /// </summary>
        public int mouseindex;
        /// <summary>
        /// Draws one texture stretched to the given box, or at half size centred in that box when
        /// buttonindex equals mouseindex.
        /// </summary>
        void DrawButton(Texture2D img, Point P,  int Width, int Height, int buttonindex)
        {
            
            // Each button opens and closes its own batch, so PriviRa.spriteBatch must not already
            // be inside Begin when MainDraw runs, or Begin throws.
            PriviRa.spriteBatch.Begin();
            if (mouseindex == buttonindex)
            {
                // Quarter offsets centre the half-size box: a box at X 945, Y 183, 236 by 236
                // draws at 1004, 242, 118 by 118, using integer division, so odd sizes round down.
                PriviRa.spriteBatch.Draw(img, new Microsoft.Xna.Framework.Rectangle(P.X + Width / 4, P.Y + Height / 4, Width / 2, Height / 2), Microsoft.Xna.Framework.Graphics.Color.White);
            }
            else
            {
                // The texture is scaled to fill the whole box, whatever its own size.
                PriviRa.spriteBatch.Draw(img, new Microsoft.Xna.Framework.Rectangle(P.X, P.Y, Width, Height), Microsoft.Xna.Framework.Graphics.Color.White);
            }
            PriviRa.spriteBatch.End();
            
        }
        public void MainDraw()
        {
            // Requires PriviRa.MainImg to hold at least eight textures, or indexing throws. Buttons
            // are drawn in index order, so later ones paint over earlier ones where they overlap.
            for (int i = 0; i < 8; i++)
            {
                // Position and size come from the rectangle built by PriviRa.GetChangeRec, so
                // drawing and hit testing use the same scaled boxes.
                DrawButton(PriviRa.MainImg[i], new Point(buttonRects[i].X, buttonRects[i].Y), buttonRects[i].Width, buttonRects[i].Height, i);
            }
           
 
        }
    }
}
