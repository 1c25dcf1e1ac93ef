using UnityEngine;
using System.Text;

public static class TextController {

	
	public static string GetUTF8String(byte[] byteArray)
	{
		return Encoding.UTF8.GetString(byteArray);
	}
	
	public static byte[] GetBytes(string givenString)
	{
		// Characters outside ASCII become '?', so this does not round-trip with GetUTF8String.
		return Encoding.ASCII.GetBytes(givenString);
	}
}
