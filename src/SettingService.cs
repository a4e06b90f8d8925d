/*
 * Lazily loads the settings record from PlayerPrefs JSON on first access and caches it. If
 * deserializing yields nothing, a default record is created and stored at once.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class SettingService : Singleton<SettingService> {
	
	private ModelSetting setting;

	public ModelSetting UserSetting {
		get {
			if (setting == null) {
				string data = PlayerPrefs.GetString(GameConst.USER_SETTING, "{}");
				ModelSetting p = JsonReader.Deserialize(data, typeof(ModelSetting)) as ModelSetting;
				if (p != null) {
					setting = new ModelSetting(p);
				}
				else {
					setting = new ModelSetting();
					SaveToDB(setting);
				}
				
				
				return setting;
			}
			return setting;
		}
	}

	/// <summary>
	/// Overwrites the stored settings with this record's JSON.
	/// </summary>
	public void SaveToDB(ModelSetting p) {
		string data = JsonWriter.Serialize(p);
		PlayerPrefs.SetString(GameConst.USER_SETTING, data);
	}
}
