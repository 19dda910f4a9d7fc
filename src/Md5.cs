using System.Security.Cryptography;
using System.Text;

public class Md5 {

	// MD5 of the string's UTF-8 bytes, as 32 lowercase hex digits.
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hashBytes = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		string hashString = "";
		for (int i = 0; i < hashBytes.Length; i++)
			hashString += hashBytes[i].ToString("x2");
		return hashString;
	}
}
