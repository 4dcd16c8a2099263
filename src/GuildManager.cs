using UnityEngine;

public class GuildManager : MonoBehaviour
{
	/// <summary>
	/// Makes the player's guild under that name.
	/// </summary>
	public void GuildGen(string name)
	{
		SaveData.instance.data.guildName = name;
		SaveData.instance.Save();
	}
}
