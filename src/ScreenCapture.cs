/*
 * Static PNG helpers that save, delete and load textures as files under the persistent data path.
 * They also upload a texture as a form post and capture a screen rectangle. Loading, uploading and
 * capturing run as coroutines that report through callbacks. TakeScreenShotAndUpload chains
 * capture and upload on a MonoBehaviour the caller supplies.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class ScreenCapture : MonoBehaviour
{
	public const string LOCAL_FILE = "file://";

	public static IEnumerator GetFile (string file, Action<Texture2D> callback)
	{
		string savePath = Application.persistentDataPath + "/" + file + ".png";
		
		savePath = LOCAL_FILE + savePath.Replace("\\", "/");
		
		bool isOK = false;
		
		WWW www = null;
		
		try {
			www = new WWW (savePath);
		}
		catch {
			Debug.LogError("Failed getfile: " + file);
		}
		
		if (www != null) {
			yield return www;
			
			try {
				if (string.IsNullOrEmpty (www.error) && www.texture != null) {
					isOK = true;
					if (callback != null)
						callback (www.texture);
				}
			}
			catch {
				Debug.LogError("Failed getfile: " + file);
			}
		}
		
		// Reports null when the WWW could not be created, or the load gave an error or no texture.
		if (false == isOK && callback != null) {
			callback (null);
		}
	}

	public static void DeleteFile(string file)
	{
		string savePath = Application.persistentDataPath + "/" + file + ".png";
		// File.Delete does nothing when the file is absent.
		File.Delete(savePath);
	}

	public static void SaveToFile (Texture2D tex, string file)
	{
		//save to local file
		byte[] pngData = tex.EncodeToPNG();

		string savePath = Application.persistentDataPath + "/" + file + ".png";
		// Overwrites any existing file with the same name.
		File.WriteAllBytes(savePath, pngData);	

	}
	
	public static IEnumerator UploadToServer (Texture2D tex, string name, string serverUrl, Action<bool> callback)
	{
		// Init params
		byte[] bytes = tex.EncodeToPNG();
		
		WWWForm form = new WWWForm ();
		
		// Add total frame
		form.AddField ("frameCount", Time.frameCount.ToString ());
		// Add image to upload
		form.AddBinaryData ("image", bytes, name + ".png", "image/png");
				
		// Start upload
		WWW w = new WWW (serverUrl, form);
		
		// Wait while uploading	
		yield return w;
		
		// Is at error ?
		if (!String.IsNullOrEmpty (w.error)) {
			Debug.LogError ("Error upload Screenshot:" + w.error);
			
			if (callback != null)
				callback (false);
		}
		else {
			// Success means only that the request gave no error; the server's reply text is
			// logged, not checked.
			if (callback != null)
				callback (true);

			Debug.Log ("Upload image result:" + w.text);
		}
	}

	public static IEnumerator TakeScreenShotToTexture (Rect rect, Action<Texture2D> callback)
	{
		// ReadPixels needs the finished frame, so capture waits for the end of the frame.
		yield return new WaitForEndOfFrame ();

		try
		{
			// Tao screen shot
			Texture2D tex = new Texture2D ((int)rect.width, (int)rect.height , TextureFormat.RGB24, false);
			tex.ReadPixels (rect, 0, 0);
			tex.Apply ();
			
			// Callback
			callback(tex);
		}
		catch(Exception ex)
		{
			Debug.LogError("TakeScreenShotToTexture ERROR " + ex.Message);
			// Failures are reported as a null texture.
			callback(null);
		}
	}


	public static IEnumerator TakeScreenShotAndUpload (MonoBehaviour mono, Rect rect, string name, string serverUrl, Action<bool> callback)
	{
		// Wait UI update at frame end point, ignore hide button in game must be call this after some frame
		yield return new WaitForSeconds(1.0f);

		// Make texture
		yield return mono.StartCoroutine(TakeScreenShotToTexture(rect, delegate(Texture2D tex) {
			if(tex)
			{
				// continue upload when tex make success
				callback(true);
				mono.StartCoroutine(ScreenCapture.UploadToServer(tex, name, serverUrl, null));
				// StartCoroutine runs UploadToServer up to its first yield, after EncodeToPNG, so
				// the PNG bytes are taken before the texture is destroyed.
				Destroy(tex);
			}
			else
			{
				callback(false);
			}
		}));
	}
}
