/*
 * Reads and writes the saved values under the keys of Data, through PlayerPrefs; a key never saved
 * reads as string.Empty.
 */
using UnityEngine;

public class ReadWriteFileText
{
	public static string GetStringFromPrefab(string key){
		return PlayerPrefs.GetString(key);
	}
	
	public static void SaveStringToPrefab(string key,string value){
		PlayerPrefs.SetString(key,value);
	}
}
