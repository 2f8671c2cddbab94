/*
 * Encrypts and decrypts byte arrays with AES, deriving the key from a string so both sides only
 * need to share that string. Encrypt writes the random IV followed by the ciphertext, and Decrypt
 * expects exactly that layout, so data must be read back with the same key string it was written
 * with.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTor.Framework.util
{
	/// <summary>
	/// AES-шифрование хранимых схем XSD и файлов синхронизации. Ключ - SHA-256 от строки ключа,
	/// случайный вектор инициализации записывается перед шифротекстом.
	/// </summary>
	public static class AESDecryptor
	{
		private const string defaultKey = "JalvaTor.Framework.XsdSchema";

		public static byte[] Encrypt(byte[] data)
		{
			return Encrypt(data, defaultKey);
		}

		public static byte[] Encrypt(byte[] data, string key)
		{
			using (Aes aes = CreateAes(key))
			using (MemoryStream result = new MemoryStream())
			{
				// A fresh IV on each call means equal inputs encrypt to different outputs.
				aes.GenerateIV();
				result.Write(aes.IV, 0, aes.IV.Length);
				using (CryptoStream crypto = new CryptoStream(result, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					crypto.Write(data, 0, data.Length);
				}
				return result.ToArray();
			}
		}

		public static byte[] Decrypt(byte[] data)
		{
			return Decrypt(data, defaultKey);
		}

		public static byte[] Decrypt(byte[] data, string key)
		{
			using (Aes aes = CreateAes(key))
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				// Input shorter than one block (16 bytes) makes Array.Copy throw.
				Array.Copy(data, iv, iv.Length);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					return decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
				}
			}
		}

		private static Aes CreateAes(string key)
		{
			Aes aes = Aes.Create();
			using (SHA256 sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
			}
			return aes;
		}
	}
}
