/*
 * Shares to Facebook by opening the feed-dialog URL through Application.OpenURL, with the caller's
 * values placed in its query string.
 */
using UnityEngine;

public class Sharer : Singleton<Sharer>
{
	private const string AppId = "YOUR_FACEBOOK_APP_ID";
	
	private const string ShareUrl = "http://www.facebook.com/dialog/feed";
	
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	
	private const string TWEET_LANGUAGE = "en";

	public void ShareFacebook(string link, string pictureLink, string name, string caption, string description, string redirectUri)
	{
		Application.OpenURL (ShareUrl + "?app_id=" + AppId
			+ "&link=" + WWW.EscapeURL (link)
			+ "&picture=" + WWW.EscapeURL(pictureLink)
			+ "&name=" + WWW.EscapeURL (name)
			+ "&caption=" + WWW.EscapeURL(caption)
			+ "&description=" + WWW.EscapeURL(description)
			+ "&redirect_uri=" + WWW.EscapeURL(redirectUri));
	}
}
