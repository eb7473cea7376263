/*
 * Holds shared static values (PlayerPrefs key names, leaderboard ids and a salt) and a salted MD5
 * helper used for save verification.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Utilities {
	
	/// <summary>
	/// Renaming either key leaves existing saves without a matching hash, so the next load resets
	/// them.
	/// </summary>
	public static string scoreVerifyField = "2sQtVhi5L4";
	public static string moneyVerifyField = "2sZtNpj5Q4";
	
	public static int randomNumber = 822601;
	public static string randomString = "pRcbIZElHl";
	
	public static string leaderboard1 = "CgkIsoXuzacYEAIQBw";
	public static string leaderboard2 = "CgkIsoXuzacYEAIQBQ";
	public static string leaderboard3 = "CgkIsoXuzacYEAIQCA";
	public static string leaderboard4 = "CgkIsoXuzacYEAIQCQ";

	/// <summary>
	/// Appends the salt, UTF-8 encodes the text, hashes it with MD5 and emits each byte as two
	/// lowercase hex digits. For example, byte 0x0A becomes "0a", giving 32 characters.
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
    {
        strToEncrypt = strToEncrypt+randomString+string.Empty;
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
 
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
 
        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
 
        return hashString.PadLeft(32, '0');
    } 
}
