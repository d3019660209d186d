/*
 * Base for scene objects whose visibility is a single canvas; SetViewActive toggles it and then
 * fires the matching enable or disable hook.
 */
using UnityEngine;

public abstract class BaseScene : MonoBehaviour
{
    public GameObject m_canvas;

    public virtual void Init()
    {
    }

    protected virtual void OnViewDisable()
    { 
    }

    protected virtual void OnViewEnable()
    {
    }

    public void SetViewActive(bool active)
    {
        m_canvas.SetActive(active);
        if (active)
            OnViewEnable();
        else
            OnViewDisable();
    }
}
