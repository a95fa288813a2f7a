using UnityEngine;

namespace NativeDialogModes
{
	/// <summary>
	/// Determines how the ND works. So far, just two modes:
	/// - FAST_APP_SWITCH_SHARE_DIALOG: uses the built-in share dialog from the Facebook app. Only works if the app is installed
	/// - WEBVIEW_DIALOG_MODE: uses the Facebook's share ui dialog.
	/// </summary>
	public enum eModes
	{
		/// <summary>
		/// Ordinal values matter if these modes are stored or compared as integers.
		/// </summary>
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
