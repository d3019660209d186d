/*
 * Asks the player to rate the game through the native two-button alert and opens OGKey.StoreURL if
 * they choose Rate.
 */
using UnityEngine;

public class OGRateUs : BasePlugin
{
    public void ShowRateUs()
    {
        // Negative title first, then positive, as the four-string overload takes them.
        TechMgr.NativeHelper.ShowAlert(
            "Enjoying Ping Pong King?",
            "If you enjoy playing, would you mind taking a moment to rate it? Thanks for your support!",
            "Later",
            "Rate",
            (buttonIndex) => {
                if (LogEnabled)
                {
                    Debug.Log("OGRateUs buttonIndex " + buttonIndex);
                }

                // 1: the positive button
                if (buttonIndex == 1)
                {
                    Application.OpenURL(OGKey.StoreURL);
                }
            });
    }
}
