using UnityEngine;

/// <summary>
/// A window that follows openFlag each frame and shows text on its label.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	public GameObject window;
	public UILabel label;
	public string text = string.Empty;
	public bool openFlag;

	private void Update()
	{
		window.SetActive(openFlag);
		label.text = text;
	}

	public void Open()
	{
		openFlag = true;
	}

	public void Close()
	{
		openFlag = false;
	}
}
