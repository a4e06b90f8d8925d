/*
 * Settings record with one long field, zero by default, plus a constructor that copies it from
 * another record.
 */
using UnityEngine;

public class ModelSetting {
	public long last_update_avatar;

	public ModelSetting() {
		last_update_avatar = 0;
	}

	public ModelSetting(ModelSetting data) {
		last_update_avatar = data.last_update_avatar;
	}
}
