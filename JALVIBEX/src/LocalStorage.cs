using System;
using System.IO;
using UnityEngine;

public class LocalStorage
{
	public static string GetFullPath(string a_FileName)
	{
		return JALVIBEXApplication.persistentDataPath + "/" + a_FileName;
	}

	public static void SaveBytes(string path, byte[] bytes, bool a_ForceToPlayerPrefs=false)
	{
		CreateFolder(path);
		File.WriteAllBytes(path, bytes);

		#if UNITY_EDITOR
		Debug.LogWarning ("[LocalStorage] SaveBytes - AT [" + path + "]: " + bytes);
		#endif // #if UNITY_EDITOR
	}


	
	public static byte[] ReadBytes(string path, bool a_ForceToPlayerPrefs=false)
	{
		byte[] returnVal = new byte[]{};

		if(HasFileAtPath(path))
		{
			returnVal = File.ReadAllBytes(path);
			#if UNITY_EDITOR
			Debug.LogWarning ("[LocalStorage] ReadBytes - AT [" + path + "]: " + returnVal);
			#endif // #if UNITY_EDITOR
		}
		else
		{
			#if UNITY_EDITOR
			Debug.LogWarning ("[LocalStorage] ReadBytes - AT [" + path + "] - THE FILE DOESNT EXIST?");
			#endif // #if UNITY_EDITOR
		}

		return returnVal;
	}



	public static void SaveString(string path, string text)
	{
		CreateFolder(path);
		File.WriteAllText(path, text);
		#if UNITY_EDITOR
		Debug.LogWarning ("[LocalStorage] SaveString - AT [" + path + "]: " + text);
		#endif // #if UNITY_EDITOR
	}

	
	public static string ReadString(string path)
    {
        string text = string.Empty;
		if(HasFileAtPath(path))
		{
			text = File.ReadAllText(path);
			#if UNITY_EDITOR
			Debug.LogWarning ("[LocalStorage] ReadString - AT [" + path + "]: " + text);
			#endif // #if UNITY_EDITOR
		}
		else
		{
			#if UNITY_EDITOR
			Debug.LogWarning ("[LocalStorage] ReadString - AT [" + path + "] - the file doesnt exist??");
			#endif // #if UNITY_EDITOR
		}
		return text;
	}


	public static string[] GetAllFilesAtPath(string path, bool a_ForceToPlayerPrefs=false)
	{
		string[] returnVal = new string[]{};

		if(Directory.Exists(path))
		{
			returnVal = Directory.GetFiles(path);
		}

		return returnVal;
	}


	
	public static bool HasFileAtPath(string path, bool a_ForceToPlayerPrefs=false)
	{
		bool hasFile = File.Exists(path);

		return hasFile;
	}
	
	public static void CreateFolder(string newFolder)
	{
        // edit the path
        string[] splitPath = newFolder.Split('/');
        string correctedPath = string.Empty;
        for(int i=0; i<splitPath.Length; i++)
        {
            if(!string.IsNullOrEmpty(splitPath[i]) && i != splitPath.Length-1)
            {
                correctedPath += "/" + splitPath[i];
            }
        }
        if(correctedPath.StartsWith("/") && !newFolder.StartsWith("/"))
        {
        correctedPath = correctedPath.Substring(1, correctedPath.Length-1);
        }
        
        try
        {
            if(!Directory.Exists(correctedPath))
            {
                Directory.CreateDirectory(correctedPath);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception caught creating directory [" + correctedPath + "] - Exception is: " + e);
        }
    }
	
	public static void DeleteFileAtPath(string path, bool a_ForceToPlayerPrefs=false)
	{
		if(File.Exists(path))
		{
			File.Delete(path);
		}
	}
	
	public static void DeleteFolder(string path)
	{
		if (Directory.Exists(path))
        	Directory.Delete(path, true);
	}
}
