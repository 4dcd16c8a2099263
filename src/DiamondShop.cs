using UnityEngine;

public class DiamondShop : MonoBehaviour
{
	/// <summary>
	/// The game's Facebook switch.
	/// </summary>
	public static bool FacebookFlag = true;

	/// <summary>
	/// The store page of the app that CageHamsterButton promotes.
	/// </summary>
	public static string CageHamsterButtonURL = "market://search?q=hamster";

	/// <summary>
	/// Whether that promotion may show.
	/// </summary>
	public static bool DispCageHamsterButton = true;

	public MessageWindow shopWindow;

	public static bool CheckDispCageHamsterButton()
	{
		return DispCageHamsterButton;
	}

	public void OpenOrConnect()
	{
		shopWindow.Open();
	}
}
