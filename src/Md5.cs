using System;
using System.Security.Cryptography;
using System.Text;

public class Md5 {

	// MD5 of the string's UTF-8 bytes, as 32 lowercase hex digits.
	public static string Md5Sum(string strToEncrypt)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt)));
	}
}
