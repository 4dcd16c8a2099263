using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's save data, kept as JSON in PlayerPrefs together with the owned items.
/// </summary>
public class SaveData
{
	private const string SaveKey = "SaveData";

	public static SaveData instance;

	public enum PlayUnlockType
	{
		Facebook,
	}

	public class Data
	{
		public int user_id;
		public string userName = string.Empty;
		/// <summary>Seconds.</summary>
		public float playTime;
		public int loginTotal;
		/// <summary>One entry per cleared stage.</summary>
		public List<int> stageStars = new List<int>();
		public int endressScore;
		public int diamondPoint;
		public int chancePoint;
		public int facebookFirstLogin;
		public int facebookInviteNum;
		/// <summary>One entry per play-locked stage unlocked, with the way it was unlocked.</summary>
		public List<PlayUnlockType> playUnlockStages = new List<PlayUnlockType>();
		public string guildName = string.Empty;
	}

	public Data data = new Data();
	public ORMAccess oRMAccess = new ORMAccess();

	/// <summary>
	/// The saved data, or new data when nothing is saved.
	/// </summary>
	public static SaveData Load()
	{
		string json = PlayerPrefs.GetString(SaveKey);
		return string.IsNullOrEmpty(json) ? new SaveData() : JsonConvert.DeserializeObject<SaveData>(json);
	}

	public void Save()
	{
		PlayerPrefs.SetString(SaveKey, JsonConvert.SerializeObject(this));
		PlayerPrefs.Save();
	}

	public void AddPlayLockStage(PlayUnlockType type)
	{
		data.playUnlockStages.Add(type);
		Save();
	}
}
