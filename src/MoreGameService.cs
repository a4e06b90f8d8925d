/*
 * Supplies the list of other games. The first request loads a cached JSON copy from PlayerPrefs
 * and reports it if it is valid. It then starts a download that, on success, replaces both the
 * in-memory list and the cache. The callback can fire twice on that first call, once for the cache
 * and once for the download, but only once with the held list on later calls.
 */
using System.Collections;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class MoreGameService : SingletonMono<MoreGameService>
{
	private DataMoreGame allApp;

	public DataMoreGame GetAllModelApp(System.Action<DataMoreGame> callback)
	{
		if (allApp == null) {
			string data = PlayerPrefs.GetString(GameConst.MORE_GAME, "{}");

			try {
				DataMoreGame moregame = JsonReader.Deserialize(data, typeof(DataMoreGame)) as DataMoreGame;
				if (moregame != null && moregame.data != null) {
					allApp = new DataMoreGame(moregame);
					if (callback != null)
						callback(allApp);
				}
			} catch {
				
			}

			// Runs even when the cache loaded, so cached data gets refreshed; without a valid
			// cache the value returned below is still null.
			StartCoroutine(FetchData(callback));

		}
		else if (callback != null)
			callback (allApp);

		return allApp;
	}

	IEnumerator FetchData(System.Action<DataMoreGame> callback)
	{
		string url = GameConst.URL_MORE_GAME_ANDROID;

		WWW w = new WWW(url);

		yield return w;

		if (string.IsNullOrEmpty(w.error)) {
			string s = w.text;

			try {
				DataMoreGame more = JsonReader.Deserialize(s, typeof(DataMoreGame)) as DataMoreGame;
				if (more != null && more.data != null) {
					allApp = new DataMoreGame(more);
					PlayerPrefs.SetString(GameConst.MORE_GAME, s);
				}
			} catch (System.Exception e) {
				Debug.LogError(e.Message);
			}
		}
		else
			Debug.LogError(w.error);

		// Called after success and failure alike with whatever allApp holds, which can be null.
		if (callback != null)
			callback (allApp);
	}
}
