/*
 * Debug widget that shows hit timing on a 700-unit bar centred on 0. Update adds scaled frame time
 * to timer every frame. StartLog marks a start; ClickTime measures the time since that mark and
 * places markers through LogHitTiming. SetTotalTime, SetEnableStartTime and SetEnableZoneSize must
 * be called before ClickTime, and TotalTime must be nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimingTuning : MonoBehaviour
{
    public Image LightImage;
    public Image SlidingBarImage;
    public Image EnableZoneImage;
    public Image ClickTimingImage;
    public Text VelocityText;
    public float TotalTime;
    public float HitBackStartTime;
    public float StartTime;
    public float EndTime;
    public float Interval;
    public float EnableInterval;
    public float EnableStartTime;
    public float timer;

    public void SlowNotification(bool isSlow)
    {
        if (isSlow == true)
        {
            VelocityText.text = "慢";
        }
        else
        {
            VelocityText.text = "快";
        }
    }
    public void IsInHitBackZone(bool isInZone)
    {
        if (isInZone == true)
        {
            LightImage.color = Color.green;
        }
        else
        {
            LightImage.color = Color.red;
        }
    }

    private void Update()
    {
        // Uses scaled time, so timer stops when Time.timeScale is 0.
        timer += Time.deltaTime;
    }

    public void LogHitTiming()
    {
        // Example: EnableStartTime 0.2 and TotalTime 1 give Lerp 140, minus 350, so x is -210.
        // Lerp clamps t, so the marker stays within -350 to 350.
        EnableZoneImage.transform.localPosition = new Vector3(Mathf.Lerp(0, 700, EnableStartTime / TotalTime) - 350, EnableZoneImage.transform.localPosition.y, 0);
        // Width is not clamped. An interval of 0.1 over a total of 1 gives 70 units.
        EnableZoneImage.rectTransform.sizeDelta = new Vector2(EnableInterval / TotalTime * 700, EnableZoneImage.rectTransform.sizeDelta.y);
        ClickTimingImage.transform.localPosition = new Vector3(Mathf.Lerp(0, 700, Interval / TotalTime) - 350, ClickTimingImage.transform.localPosition.y, 0);
    }
    public void StartLog()
    {
        StartTime = timer;
    }
    public void ClickTime()
    {
        EndTime = timer;
        Interval = EndTime - StartTime;
        LogHitTiming();
    }
    public void SetTotalTime(float totalTime)
    {
        TotalTime = totalTime;
    }
    public void SetEnableZoneSize(float enableTime)
    {
        EnableInterval = enableTime;
    }
    public void SetEnableStartTime(float startTime)
    {
        EnableStartTime = startTime;
    }
    public void SlideSwitch()
    {
        SlidingBarImage.gameObject.SetActive(!SlidingBarImage.gameObject.activeSelf);
    }
    public void LightSwitch()
    {
        LightImage.gameObject.SetActive(!LightImage.gameObject.activeSelf);
        // Each object flips on its own state, so if the two start out of step they stay out of
        // step.
        VelocityText.gameObject.SetActive(!VelocityText.gameObject.activeSelf);
    }
}
