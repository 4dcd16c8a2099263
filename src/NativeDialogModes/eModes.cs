using UnityEngine;

namespace NativeDialogModes
{
	/// <summary>
	/// The values are given explicitly because modes are passed as numbers.
	/// </summary>
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG = 1
	}
}
