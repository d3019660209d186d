using UnityEngine;
using System.Collections.Generic;

// The backdoor panel: its rows are shown as log lines, in the order they are added.
public class OGBackdoorPanelScript : BasePlugin
{
    public delegate void OnClickEvent();

    public System.Action onBackdoorAuthorizedDelegate;

    /// <summary>
    /// A list rather than a dictionary, so duplicate labels are accepted; OnButtonClick only
    /// reaches the first one added.
    /// </summary>
    private List<KeyValuePair<string, OnClickEvent>> m_buttons = new List<KeyValuePair<string, OnClickEvent>>();
    private bool m_isKnobEnabled = false;
    private bool m_isAuthorized = false;

    public void AddTitle(string title)
    {
        Debug.Log("[Backdoor] " + title);
    }

    public void AddButton(string label, OnClickEvent onClick)
    {
        m_buttons.Add(new KeyValuePair<string, OnClickEvent>(label, onClick));
        Debug.Log("[Backdoor] button: " + label);
    }

    public void AddSpacing()
    {
        Debug.Log("[Backdoor]");
    }

    public void SetStatus(string status)
    {
        Debug.Log("[Backdoor] status: " + status);
    }

    // Makes the hidden knob tappable.
    public void EnableKnob()
    {
        m_isKnobEnabled = true;
    }

    // The hidden knob's tap: authorizes the backdoor once.
    public void OnKnobClick()
    {
        // Taps before EnableKnob are ignored, and after the first authorization the delegate never
        // fires again.
        if (!m_isKnobEnabled || m_isAuthorized)
        {
            return;
        }

        m_isAuthorized = true;
        Debug.Log("[Backdoor] authorized");

        if (onBackdoorAuthorizedDelegate != null)
        {
            onBackdoorAuthorizedDelegate();
        }
    }

    // A row's button press, by its label (the first row with that label).
    public void OnButtonClick(string label)
    {
        int index = m_buttons.FindIndex(button => button.Key == label);

        if (index < 0)
        {
            Debug.Log("[Backdoor] no button: " + label);
            return;
        }

        m_buttons[index].Value();
    }
}
