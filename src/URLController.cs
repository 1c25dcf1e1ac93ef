/*
 * Opens a URL by passing it straight to Application.OpenURL.
 */
using UnityEngine;

public class URLController {

	public static void OpenURL(string url){
		Application.OpenURL(url);
	}
}
