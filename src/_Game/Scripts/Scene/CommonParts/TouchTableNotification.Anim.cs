/*
 * Shows the mask, then runs the notification effect as a coroutine.
 */
using UnityEngine;

public partial class TouchTableNotification : MonoBehaviour
{
    public void PlayAnim()
    {
        MaskTrans.gameObject.SetActive(true);
        StartCoroutine(touchTableNotificationEffect());
    }
}
