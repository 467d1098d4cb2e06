// Stand-in for the EncryptedPlayerPrefs plug-in: it keeps values through PlayerPrefs, encrypted and
// signed together with the key they are stored under, so that it reads back only what it wrote there;
// anything else under a key reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static byte[] s_CipherKey;
	static byte[] s_SignKey;

	/// <summary>Derives the keys from the pass phrase; called once before any other use.</summary>
	public static void PrepareUse()
	{
		byte[] phrase = Encoding.UTF8.GetBytes("EncryptedPlayerPrefs pass phrase");
		s_CipherKey = HMACSHA256.HashData(phrase, Encoding.UTF8.GetBytes("cipher"));
		s_SignKey = HMACSHA256.HashData(phrase, Encoding.UTF8.GetBytes("sign"));
	}

	public static void SetInt(string key, int value) { Store(key, "i" + value); }
	public static void SetString(string key, string value) { Store(key, "s" + value); }

	public static int GetInt(string key, int defaultValue)
	{
		string v = Read(key, 'i');
		int n;
		return v != null && int.TryParse(v, out n) ? n : defaultValue;
	}

	public static string GetString(string key, string defaultValue)
	{
		string v = Read(key, 's');
		return v != null ? v : defaultValue;
	}

	static void Store(string key, string typedValue)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = s_CipherKey;
			aes.GenerateIV();
			byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(typedValue), aes.IV);
			byte[] body = new byte[aes.IV.Length + data.Length];
			aes.IV.CopyTo(body, 0);
			data.CopyTo(body, aes.IV.Length);
			byte[] sign = Sign(key, body);
			byte[] all = new byte[body.Length + sign.Length];
			body.CopyTo(all, 0);
			sign.CopyTo(all, body.Length);
			PlayerPrefs.SetString(key, Convert.ToBase64String(all));
		}
	}

	// The value under key when this class wrote it there with the given type, else null.
	static string Read(string key, char type)
	{
		string stored = PlayerPrefs.GetString(key, string.Empty);
		byte[] all;
		try
		{
			all = Convert.FromBase64String(stored);
		}
		catch (FormatException)
		{
			return null;
		}
		if (all.Length < 16 + 16 + 32)
		{
			return null;
		}
		byte[] body = new byte[all.Length - 32];
		Array.Copy(all, body, body.Length);
		byte[] sign = new byte[32];
		Array.Copy(all, body.Length, sign, 0, 32);
		if (!CryptographicOperations.FixedTimeEquals(sign, Sign(key, body)))
		{
			return null;
		}
		using (Aes aes = Aes.Create())
		{
			aes.Key = s_CipherKey;
			byte[] iv = new byte[16];
			Array.Copy(body, iv, 16);
			byte[] data = new byte[body.Length - 16];
			Array.Copy(body, 16, data, 0, data.Length);
			string typed = Encoding.UTF8.GetString(aes.DecryptCbc(data, iv));
			return typed.Length > 0 && typed[0] == type ? typed.Substring(1) : null;
		}
	}

	static byte[] Sign(string key, byte[] body)
	{
		byte[] k = Encoding.UTF8.GetBytes(key + "\0");
		byte[] msg = new byte[k.Length + body.Length];
		k.CopyTo(msg, 0);
		body.CopyTo(msg, k.Length);
		return HMACSHA256.HashData(s_SignKey, msg);
	}
}
