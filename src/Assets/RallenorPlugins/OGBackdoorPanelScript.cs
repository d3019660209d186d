using UnityEngine;
using System.Collections.Generic;

public class OGBackdoorPanelScript : BasePlugin
{
    public delegate void OnClickEvent();

    public enum RowKind
    {
        Title,
        Button,
        Spacing
    }

    public class Row
    {
        public RowKind kind;
        public string label;
        public OnClickEvent onClick;
    }

    public System.Action onBackdoorAuthorizedDelegate;

    public List<Row> Rows = new List<Row>();
    public string Status = string.Empty;
    public bool IsKnobEnabled = false;
    public bool IsAuthorized = false;

    public void AddTitle(string title)
    {
        Rows.Add(new Row { kind = RowKind.Title, label = title });
        Debug.Log("[Backdoor] " + title);
    }

    public void AddButton(string label, OnClickEvent onClick)
    {
        Rows.Add(new Row { kind = RowKind.Button, label = label, onClick = onClick });
        Debug.Log("[Backdoor] button: " + label);
    }

    public void AddSpacing()
    {
        Rows.Add(new Row { kind = RowKind.Spacing, label = string.Empty });
        Debug.Log("[Backdoor]");
    }

    public void SetStatus(string status)
    {
        Status = status;
        Debug.Log("[Backdoor] status: " + status);
    }

    /// <summary>Makes the hidden knob tappable.</summary>
    public void EnableKnob()
    {
        IsKnobEnabled = true;
    }

    /// <summary>The hidden knob's tap: authorizes the backdoor once.</summary>
    public void OnKnobClick()
    {
        if (!IsKnobEnabled)
        {
            if (LogEnabled)
            {
                Debug.Log("[Backdoor] knob is not enabled");
            }
            return;
        }

        if (IsAuthorized)
        {
            return;
        }

        IsAuthorized = true;
        Debug.Log("[Backdoor] authorized");

        if (onBackdoorAuthorizedDelegate != null)
        {
            onBackdoorAuthorizedDelegate();
        }
    }

    /// <summary>A row's button press, by its label.</summary>
    public void OnButtonClick(string label)
    {
        Row row = Rows.Find(item => item.kind == RowKind.Button && item.label == label);

        if (row == null)
        {
            Debug.Log("[Backdoor] no button: " + label);
            return;
        }

        if (row.onClick != null)
        {
            row.onClick();
        }
    }
}
