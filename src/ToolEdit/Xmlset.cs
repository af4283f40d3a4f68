/*
 * Holds the program's settings as public fields and moves them between those fields and several
 * XML files. LoadXml streams config.xml and copies the text of each recognised element into the
 * field of the same name. WriteXML rebuilds config.xml from the fields, so values changed between
 * a LoadXml and a WriteXML end up in the file. The smaller methods load Songerxml.xml, config.xml,
 * pin.xml or cn/aa.xml through DataSet, or save DOGTab to DOG.xml. They either return the first
 * table or change a few cells of its first row and write that table back. The writers other than
 * WriteXML swallow every exception, while the table readers let exceptions reach the caller.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;  
using System.Data;
using Microsoft.Win32;
using System.Windows.Forms;
namespace ToolEdit
{
 /// <summary>
 /// Every file name used below is relative, so it resolves against the process's current directory,
 /// which is not necessarily the executable's folder.
 /// </summary>
 public class Xmlset
    {
     /// <summary>
     /// Filled from the PassWord element with surrounding whitespace trimmed, and written back
     /// under the same element name.
     /// </summary>
     public string PassWord;
     public string SingerPath;
     public Keys UpPage;
     public Keys DownPage;
     public Keys PageRet;
     public Keys OkKey;
     public Keys KeyMain;
     public Keys KeyChooseSong;
     public Keys KeyInsert;
     public Keys KeyDel;
     public Keys KeyInserSong;
     public Keys Replay;
     public Keys Stop;
     public Keys UpSound;
     public Keys DownSound;
     public Keys Radio;
     public Keys Pause;
     public Keys Mute;
     public Keys KeyNew;
     public Keys KeyLiu;
     public Keys KeySinger;
     public Keys KeyPin;
     public Keys KeyFilm;
     public Keys KeyPopo;
     public Keys KeyPopu;
     public Keys KeyHelp;
     public Keys KeyTv;
     public Keys KeyClose;
     /// <summary>
     /// Round-trips through config.xml as decimal text; see LoadXml for what happens when that text
     /// is empty or not a number.
     /// </summary>
     public int volue;
     public int HYTime;
     public int XR;
     public int TVOUT;
     /// <summary>
     /// Starts at -1 from the constructor and keeps that value if config.xml has no SK element or
     /// the read stops before reaching it.
     /// </summary>
     public int SK;
     public int SongShowCount;
     public int PubPlay;
     public int ShowWin;
     public int useandroid;
     public int Channel;
     public int SampleRate;
     public int SONGType;
     public string TvImageFile;
     public string RegSn;
     public string OSD;
     public string ExitSys;
     public string RetSys;
     public string AudioCh;
     public string SkinFirst;
     public string isly;
     public string lysavepath;
     public string minvol;
     public string TT;
     public string ISyl;
     public string ISgame;
     public string UpDataFileName;
     public string MouseHide;
     public string maxvol;
     public string ScreenSize;
     /// <summary>
     /// Assigned from outside this class; DOGWrite expects it to hold at least one row with a SONG
     /// column, or the write is silently skipped.
     /// </summary>
     public DataTable DOGTab;
     public bool ISloppy;
     public string ISjs;
     public string IScdrom;
     public string savechoosesong;
     public string issqlace;
     public string mode;
     public string sysmode;
     public string isck;
     public string isgg;
     public string ishzh;
     public string ip1;
     public string ip2;
     public string p1;
     public string p2;
     public string pctype;
     public string rc;
     public string update;
     public string ISCF;
     /// <summary>
     /// Loads Songerxml.xml, stores rr in the Rc cell and the text close in the Door cell of the
     /// first row, then writes only the first table back, so afterwards the file holds just that
     /// table. A missing file, an empty table or a missing column throws inside the try, and the
     /// file is left unchanged.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public void Write(string rr)
     {
         try
         {
             DataSet pub = new DataSet(); pub.ReadXml("Songerxml.xml");
             pub.Tables[0].Rows[0]["Rc"] = rr; pub.Tables[0].Rows[0]["Door"] = "close";
             pub.Tables[0].WriteXml("Songerxml.xml");
         }
         catch
         {
         }
     }
     /// <summary>
     /// Sets the SONG cell of DOGTab's first row to ss and saves the whole table to DOG.xml. A null
     /// DOGTab, no rows or no SONG column ends in the empty catch with nothing written.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public void DOGWrite(string ss)
     {
         try
         {
             DOGTab.Rows[0]["SONG"] = ss; DOGTab.WriteXml("DOG.xml");
         }
         catch
         {
         }
     }
     /// <summary>
     /// This overload works on config.xml instead: it sets the logo cell of the first row to false
     /// and writes the table back. WriteXML emits no logo element, so a later WriteXML drops this
     /// value again.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public void Write()
     {
         try
         {
             DataSet pub = new DataSet(); pub.ReadXml("config.xml");
             pub.Tables[0].Rows[0]["logo"] = "false";
             pub.Tables[0].WriteXml("config.xml");
         }
         catch
         {
         }
     }
     /// <summary>
     /// Sets Rc on the first row of Songerxml.xml to open and writes Door back as it was read,
     /// unlike Write(string), which always sets Door to close.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public void Writes()
     {
         try
         {
             DataSet pub = new DataSet(); pub.ReadXml("Songerxml.xml");
             pub.Tables[0].Rows[0]["Rc"] = "open";
             pub.Tables[0].WriteXml("Songerxml.xml");
         }
         catch
         {
         }
     }
     /// <summary>
     /// Rebuilds config.xml from scratch: one path element per PathGroup entry in list order, then
     /// a single set element with one child per setting in the order below. It returns at once when
     /// config.xml does not exist, so it can only replace the file, never create it. Elements in
     /// the old file that are not written here are lost, and exceptions from Save reach the caller.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public void WriteXML()
     {
         if (File.Exists("config.xml") == false)
             return;
         XmlDocument xmlDoc = new XmlDocument();
         // The root is created from a literal, so the SelectSingleNode lookup below always finds
         // it.
         xmlDoc.LoadXml("<config></config>");
         XmlNode root = xmlDoc.SelectSingleNode("config");
         int pathCount = PathGroup.Count;
         for (int i = 0; i < pathCount; i++)
         {
             XmlElement node; node = xmlDoc.CreateElement("path");
             // LoadXml fills PathGroup with trimmed strings, so a load followed by a save keeps
             // each path but not the whitespace around it.
             node.InnerText = PathGroup[i].ToString();
             root.AppendChild(node);
         }

         // All settings go under this one set element; LoadXml matches elements by name at any
         // depth, so this nesting does not matter when reading them back.
         XmlElement eleNode = xmlDoc.CreateElement("set");
         XmlElement data; data = xmlDoc.CreateElement("TT");

         data.InnerText = TT; eleNode.AppendChild(data);

         data = xmlDoc.CreateElement("issqlace");
         data.InnerText = issqlace;
         eleNode.AppendChild(data);

         data = xmlDoc.CreateElement("p1");
         data.InnerText = p1;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("p2");
         data.InnerText = p2;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("PassWord");
         data.InnerText = PassWord;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("volue");
         // Integers are written with ToString and read back by Convert.ToInt32 or int.Parse; for
         // example a volue of 35 is saved as the text 35 and loads as 35 again.
         data.InnerText = volue.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("minvol");
         data.InnerText = minvol;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("maxvol");
         data.InnerText = maxvol;
         eleNode.AppendChild(data);
         XmlElement skinFirstNode = xmlDoc.CreateElement("SkinFirst");
         skinFirstNode.InnerText = SkinFirst;
         eleNode.AppendChild(skinFirstNode);

         XmlElement exitSysNode = xmlDoc.CreateElement("ExitSys");
         exitSysNode.InnerText = ExitSys;
         eleNode.AppendChild(exitSysNode);

         XmlElement retSysNode = xmlDoc.CreateElement("RetSys");
         retSysNode.InnerText = RetSys;
         eleNode.AppendChild(retSysNode);

         XmlElement hyTimeNode = xmlDoc.CreateElement("HYTime");
         hyTimeNode.InnerText = HYTime.ToString();
         eleNode.AppendChild(hyTimeNode);

         XmlElement osdNode = xmlDoc.CreateElement("OSD");
         osdNode.InnerText = OSD;
         eleNode.AppendChild(osdNode);
         data = xmlDoc.CreateElement("isly");
         data.InnerText = isly;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("lysavepath");
         data.InnerText = lysavepath;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ISyl");
         data.InnerText = ISyl;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("AudioCh");
         data.InnerText = AudioCh;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("savechoosesong");
         data.InnerText = savechoosesong;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ISloppy");
         // bool.ToString gives True or False, which Convert.ToBoolean in LoadXml accepts back.
         data.InnerText = ISloppy.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ISgame");
         data.InnerText = ISgame;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ISjs");
         data.InnerText = ISjs;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("IScdrom");
         data.InnerText = IScdrom;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("mode");
         data.InnerText = mode;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("sysmode");
         data.InnerText = sysmode;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("isgg");
         data.InnerText = isgg;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ip1");
         data.InnerText = ip1;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ip2");
         data.InnerText = ip2;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("isck");
         data.InnerText = isck;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ishzh");
         data.InnerText = ishzh;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("XR");
         data.InnerText = XR.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("TVOUT");
         data.InnerText = TVOUT.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("SK");
         data.InnerText = SK.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("SongShowCount");
         data.InnerText = SongShowCount.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("UpDataFileName");
         data.InnerText = UpDataFileName;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("pctype");
         data.InnerText = pctype;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("rc");
         data.InnerText = rc;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("update");
         data.InnerText = update;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("MouseHide");
         data.InnerText = MouseHide;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("PubPlay");
         data.InnerText = PubPlay.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ISCF");
         data.InnerText = ISCF;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("RegSn");
         // Written from a fixed literal rather than the RegSn field, so the value LoadXml read
         // into RegSn is not carried into the saved file.
         data.InnerText = "123456";
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ScreenSize");
         data.InnerText = ScreenSize;
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("ShowWin");
         data.InnerText = ShowWin.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("useandroid");
         data.InnerText = useandroid.ToString();
         eleNode.AppendChild(data);

         data = xmlDoc.CreateElement("Channel");
         data.InnerText = Channel.ToString();
         eleNode.AppendChild(data);

         data = xmlDoc.CreateElement("SampleRate");
         data.InnerText = SampleRate.ToString();
         eleNode.AppendChild(data);
         data = xmlDoc.CreateElement("SONGType");
         data.InnerText = SONGType.ToString();
         eleNode.AppendChild(data);

         data = xmlDoc.CreateElement("TvImageFile");
         // TvImageFile is written as the text false whatever the field holds.
         data.InnerText = "false";
         eleNode.AppendChild(data);
         // The set element is attached after all path elements, so in the saved file the paths
         // come first.
         root.AppendChild(eleNode);
         // Save overwrites the existing file in place.
         xmlDoc.Save("config.xml");
     }

     /// <summary>
     /// Sets the defaults that stand until LoadXml overwrites them, and creates both lists, which
     /// LoadXml and WriteXML use without null checks. String fields other than pctype start as
     /// null.
     /// </summary>
     public Xmlset()
     {
         SK = -1;
         SongShowCount = 0;
         PubPlay = 0;
         ShowWin = 0;
         useandroid = 0;
         Channel = 0;
         SampleRate = 44100;
         SONGType = 0;
         ISloppy = false;
         pctype = "ZG-70";
         PathGroup = new ArrayList();
         list = new ArrayList();
     }
     /// <summary>
     /// Holds the path entries from config.xml in file order. LoadXml only appends, so loading
     /// twice repeats every path, and WriteXML then saves the repeats.
     /// </summary>
     public ArrayList PathGroup;
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public void LoadXml()
     {
         if ((File.Exists("config.xml") == true))
         {
             // Streaming reader over the file: each field is filled as its element goes past,
             // instead of from a loaded tree.
             XmlTextReader reader = new XmlTextReader("config.xml");
             // With no resolver, external resources the file refers to, such as a DTD, are not
             // fetched.
             reader.XmlResolver = null;
             // The first element whose text fails to convert, or any malformed XML, jumps to the
             // empty catch. Fields read before that point keep their new values, the rest keep
             // their earlier ones; the file is closed either way.
             try
             {
                 while (reader.Read())
                 {
                     // Only start tags are examined, and names are compared exactly and
                     // case-sensitively. Unmatched elements such as config and set are stepped
                     // into by the next Read, so their children are still seen.
                     if (reader.NodeType == XmlNodeType.Element)
                     {
                         if (reader.Name == "path")
                         {
                             // ReadElementString returns the element's text and moves past its end
                             // tag. It throws if the element contains child elements, which ends
                             // the load.
                             PathGroup.Add(reader.ReadElementString().Trim());
                         }
                         else if (reader.Name == "TT")
                         {
                             // Only some fields are trimmed; this one and others like it keep any
                             // whitespace around their text in the file.
                             TT = reader.ReadElementString();
                         }
                         else if (reader.Name == "issqlace")
                         {
                             issqlace = reader.ReadElementString();
                         }
                         else if (reader.Name == "p1")
                         {
                             p1 = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "p2")
                         {
                             p2 = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "PassWord")
                         {
                             PassWord = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "volue")
                         {
                             // For example, an empty volue element gives Convert.ToInt32 an empty
                             // string, which throws, so every setting after volue in the file
                             // keeps its previous value.
                             volue = System.Convert.ToInt32(reader.ReadElementString());
                         }
                         else if (reader.Name == "minvol")
                         {
                             minvol = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "maxvol")
                         {
                             maxvol = reader.ReadElementString();
                         }
                         else if (reader.Name == "SkinFirst")
                         {
                             SkinFirst = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "RegSn")
                         {
                             // RegSn is read here, trimmed, but WriteXML does not write this field
                             // back.
                             RegSn = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "ExitSys")
                         {
                             ExitSys = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "RetSys")
                         {
                             RetSys = reader.ReadElementString().Trim();
                         }
                         else if (reader.Name == "HYTime")
                         {
                             HYTime = System.Convert.ToInt32(reader.ReadElementString());
                         }
                         else if (reader.Name == "OSD")
                         {
                             OSD = reader.ReadElementString();
                         }
                         else if (reader.Name == "isly")
                         {
                             isly = reader.ReadElementString();
                         }
                         else if (reader.Name == "lysavepath")
                         {
                             lysavepath = reader.ReadElementString();
                         }
                         else if (reader.Name == "ISyl")
                         {
                             ISyl = reader.ReadElementString();
                         }
                         else if (reader.Name == "AudioCh")
                         {
                             AudioCh = reader.ReadElementString();
                         }
                         else if (reader.Name == "savechoosesong")
                         {
                             savechoosesong = reader.ReadElementString();
                         }
                         else if (reader.Name == "ISloppy")
                         {
                             // Convert.ToBoolean accepts true or false in any letter case with
                             // surrounding spaces; other text, such as 1, throws.
                             ISloppy = System.Convert.ToBoolean(reader.ReadElementString());
                         }
                         else if (reader.Name == "ISgame")
                         {
                             ISgame = reader.ReadElementString();
                         }
                         else if (reader.Name == "ISjs")
                         {
                             ISjs = reader.ReadElementString();
                         }
                         else if (reader.Name == "IScdrom")
                         {
                             IScdrom = reader.ReadElementString();
                         }
                         else if (reader.Name == "mode")
                         {
                             mode = reader.ReadElementString();
                         }
                         else if (reader.Name == "sysmode")
                         {
                             sysmode = reader.ReadElementString();
                         }
                         else if (reader.Name == "isck")
                         {
                             isck = reader.ReadElementString();
                         }
                         else if (reader.Name == "isgg")
                         {
                             isgg = reader.ReadElementString();
                         }
                         else if (reader.Name == "ip1")
                         {
                             ip1 = reader.ReadElementString();
                         }
                         else if (reader.Name == "ip2")
                         {
                             ip2 = reader.ReadElementString();
                         }
                         else if (reader.Name == "ishzh")
                         {
                             ishzh = reader.ReadElementString();
                         }
                         else if (reader.Name == "XR")
                         {
                             // int.Parse allows leading and trailing whitespace and a leading
                             // sign, so text such as " -1 " loads as -1.
                             XR = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "TVOUT")
                         {
                             TVOUT = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "SK")
                         {
                             SK = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "SongShowCount")
                         {
                             SongShowCount = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "UpDataFileName")
                         {
                             UpDataFileName = reader.ReadElementString();
                         }
                         else if (reader.Name == "pctype")
                         {
                             pctype = reader.ReadElementString();
                         }
                         else if (reader.Name == "rc")
                         {
                             rc = reader.ReadElementString();
                         }
                         else if (reader.Name == "update")
                         {
                             update = reader.ReadElementString();
                         }
                         else if (reader.Name == "MouseHide")
                         {
                             MouseHide = reader.ReadElementString();
                         }
                         else if (reader.Name == "PubPlay")
                         {
                             PubPlay = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "ISCF")
                         {
                             ISCF = reader.ReadElementString();
                         }
                         else if (reader.Name == "ScreenSize")
                         {
                             ScreenSize = reader.ReadElementString();
                         }
                         else if (reader.Name == "ShowWin")
                         {
                             ShowWin = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "useandroid")
                         {
                             useandroid = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "Channel")
                         {
                             Channel = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "SampleRate")
                         {
                             // Replaces the constructor's 44100 only when a SampleRate element is
                             // actually reached.
                             SampleRate = int.Parse(reader.ReadElementString());
                         }
                         else if (reader.Name == "SONGType")
                         {
                             SONGType = int.Parse(reader.ReadElementString());
                         }
                     }
                 }
             }
             catch
             {

             }
             reader.Close();
         }
     }
     /// <summary>
     /// Reads Songerxml.xml again on each call and returns its first table. Unlike the writers, a
     /// missing file or a file that yields no tables throws to the caller.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public DataTable ZT()
     {
         DataSet pub = new DataSet(); pub.ReadXml("Songerxml.xml");
         return pub.Tables[0];
     }
     /// <summary>
     /// Returns the first table that DataSet infers from config.xml. This is a separate copy from
     /// the fields LoadXml fills, and changes made to it are not saved by this class.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public DataTable ComRead()
     {
         DataSet pub = new DataSet(); pub.ReadXml("config.xml");
         return pub.Tables[0];
     }
     /// <summary>
     /// Same pattern for pin.xml: a fresh read on each call, the first table returned and errors
     /// passed to the caller. Nothing in this class writes pin.xml.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public DataTable KeyRead()
     {
         DataSet pub = new DataSet(); pub.ReadXml("pin.xml");
         return pub.Tables[0];
     }
     /// <summary>
     /// Reads aa.xml from the cn subfolder of the current directory and returns its first table; a
     /// missing file or folder throws to the caller.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public DataTable HallREAD()
     {
         DataSet pub = new DataSet(); pub.ReadXml("cn/aa.xml");
         return pub.Tables[0];
     }
     public ArrayList list;
 }
}
