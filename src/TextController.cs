/*
 * Converts strings to byte arrays and back, using UTF-8 encoding.
 */
using UnityEngine;
using System.Text;

public static class TextController {

	
	public static string GetUTF8String(byte[] byteArray)
	{
		return Encoding.UTF8.GetString(byteArray);
	}
	
	public static byte[] GetBytes(string givenString)
	{
		return Encoding.UTF8.GetBytes(givenString);
	}
}
