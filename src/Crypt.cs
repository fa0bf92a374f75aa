using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES (CBC, PKCS7) for the cached server answers: UTF-8 text in, Base64 text out, and back.
/// </summary>
public class Crypt {
	private static readonly byte[] KEY = Encoding.ASCII.GetBytes("c4Ch3kEy");
	private static readonly byte[] IV = Encoding.ASCII.GetBytes("iV7cA9e1");

	public static string DESEncrypt(string value) {
		using (DES des = DES.Create()) {
			byte[] data = Encoding.UTF8.GetBytes(value);
			return Convert.ToBase64String(des.CreateEncryptor(KEY, IV).TransformFinalBlock(data, 0, data.Length));
		}
	}

	public static string DESDecrypt(string value) {
		using (DES des = DES.Create()) {
			byte[] data = Convert.FromBase64String(value);
			return Encoding.UTF8.GetString(des.CreateDecryptor(KEY, IV).TransformFinalBlock(data, 0, data.Length));
		}
	}
}
