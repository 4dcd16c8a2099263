using UnityEngine;

/// <summary>
/// The game's start: loads the save data, starts Facebook and counts the play time.
/// </summary>
public class MainManager : MonoBehaviour
{
	public static MainManager instance;

	public bool catFlag;
	public FacebookInviteManager facebookInviteManager;
	[SerializeField]
	private UILabel userNameLabel;

	public float playTimeTotal;

	/// <summary>
	/// True only while the first user status load runs.
	/// </summary>
	public bool LoadUserStatusFirst;

	private void Awake()
	{
		instance = this;
		SaveData.instance = SaveData.Load();
		Cross.FacebookManager.Init();
		playTimeTotal = SaveData.instance.data.playTime;
	}

	private void Update()
	{
		playTimeTotal += Time.deltaTime;
		SaveData.instance.data.playTime = playTimeTotal;
	}

	public void InitUserStatus()
	{
		userNameLabel.text = SaveData.instance.data.userName;
	}
}
