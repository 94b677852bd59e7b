/*
 * Holds a shared isSound flag and the key strings other classes pass to ReadWriteFileText for each
 * saved value.
 */
using UnityEngine;

public class Data
{
	
	public static bool isSound { get; set; }
	
	public static string linkScore="Score.txt";
	public static string linkSound="Sound.txt";
	public static string linkTuto="Tuto.txt";
	public static string linkCoin="Coin.txt";
	public static string linkDefence="Defence.txt";
	public static string linkArise="Arise.txt";
	public static string linkPlayer="Player.txt";
}
