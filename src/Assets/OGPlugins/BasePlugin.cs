/*
 * Base of the plugins TechMgr adds: a log switch copied from OGKey.EnableTechLogs when the plugin
 * is made, and empty Init, pause and backdoor hooks for subclasses to override.
 */
using UnityEngine;

public abstract class BasePlugin : MonoBehaviour
{
    protected bool m_logEnabled = OGKey.EnableTechLogs;

    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public virtual void Init()
    {
    }

    public virtual void _OnApplicationPause(bool pauseStatus)
    {
    }

    public virtual void _RegisterBackdoor()
    {
    }
}
