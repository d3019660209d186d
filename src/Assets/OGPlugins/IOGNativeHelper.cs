/*
 * Contract for native alerts and the on-screen keyboard, reached through TechMgr.NativeHelper;
 * answers come back later through the passed delegates, such as the pressed button's index.
 */
using UnityEngine;

public interface IOGNativeHelper
{
    void ShowAlert(string title, string message, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate);

    void ShowAlert(string title, string message, string negativeButtonTitle, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate);

    /// <summary>
    /// Only text and the done callback are required; the defaults ask for a plain, single-line,
    /// visible keyboard with autocorrection and no placeholder.
    /// </summary>
    void OpenKeyboard(string text,
        OnKeyboardDoneEvent onKeyboardDoneEvent,
        TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
        bool autocorrection = true,
        bool multiline = false,
        bool secure = false,
        bool alert = false,
        string textPlaceholder = "");
}
