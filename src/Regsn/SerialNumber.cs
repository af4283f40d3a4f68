/*
 * Decrypts the first line of a content file under the run path into a 16-character serial, keeping
 * its last five characters for the Android property, and checks that named DLLs beside it have
 * exact byte sizes.
 */
using System;
using Des;

namespace Regsn
{
public class SerialNumber
{
	DesLock DL;
	DesLock DL1;
	private string RunPath;
	private string Androidmation;
	public SerialNumber(string key1,string key2,string path)
	{
		RunPath=path;
		DL=new DesLock(key1,key2);
		DL1=new DesLock("KEYPART1","KEYPART2");
	}
	public string Android
	{
		get
		{
			return Androidmation;
		}
	}
	public string ReadSerialNumber()
	{
		try
		{
			System.IO.StreamReader sr=new System.IO.StreamReader(RunPath+"\\Content\\sc.txt");	
			string sn=sr.ReadLine();
			sr.Close();
			// Text shorter than 16 characters, a missing file or a decrypt failure ends in the
			// catch, returning an empty string.
			sn=DL.DecryptDES(sn);
			Androidmation=sn.Substring(sn.Length-5,5);
			return sn.Remove(16,sn.Length-16);
		}
		catch
		{
			return "";
		}
	}
	public string IDStr(string s)
	{
		// The current time is appended, so repeated calls with the same input give different
		// results.
		return DL1.EncryptDES(s+DateTime.Now);
	}
	public bool ISHF()
	{
		System.IO.FileInfo fi=new System.IO.FileInfo(RunPath+"\\Lock.dll");
		// Both files must exist with these exact lengths, or the result is false.
		if(fi.Exists && fi.Length==55264)
		{
			fi=new System.IO.FileInfo(RunPath+"\\ReadLock.dll");
			if(fi.Exists && fi.Length==8704)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	public bool ISNET()
	{
		System.IO.FileInfo fi=new System.IO.FileInfo(RunPath+"\\Net.dll");
		if(fi.Exists && fi.Length==7168)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
}
