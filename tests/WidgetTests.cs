/*
 * Drives the smaller widgets from home and rival mode: the how-to-play animation, the touch-table
 * notification, the ball trail, the timing tuner and the font pre-cache. Each is checked at fixed
 * times counted in frames by Wait.
 */
using UnityEngine;
using Xunit;

public class WidgetTests : SceneTest
{
    [Fact]
    public void HowToPlayAnimatesTheLeftHitThenTheRightHit()
    {
        Start();
        Game.Settings.OnHowToPlayBtnDown();
        HowToPlayInstruction howTo = Game.Settings.HowToPlayPanel.GetComponent<HowToPlayInstruction>();
        Assert.Equal(0f, howTo.RightFingerImage.color.a);
        // At 1.4 seconds the left-hit step has moved ManA and pressed the left finger; by 4.6
        // seconds the instruction shows the right hit.
        Wait(1.4f);
        Assert.Equal(new Vector3(-269f, -202f, 0f), howTo.ManAImage.rectTransform.localPosition);
        Assert.Same(howTo.FingerDownSprite, howTo.LeftFingerImage.sprite);
        Assert.False(howTo.HitLeftBtnShadowImage.enabled);
        Wait(3.2f);
        Assert.Same(howTo.HitRightInstructionSprite, howTo.InstructionImage.sprite);
        Assert.Equal(new Vector3(5f, -202f, 0f), howTo.ManAImage.rectTransform.localPosition);
    }

    [Fact]
    public void TouchTableNotificationGrowsThenResets()
    {
        Start();
        PlayFromHome();
        TouchTableNotification touch = Find<TouchTableNotification>();
        touch.SetMaskColor(Color.red);
        touch.TextFunction();
        Assert.True(touch.MaskTrans.gameObject.activeSelf);
        // The mask grows past 50 units within 0.3 seconds, and after another 0.3 seconds it is
        // hidden and back to zero size.
        Wait(0.3f);
        Assert.True(touch.MaskTrans.sizeDelta.x > 50f);
        Assert.Equal(Color.red, touch.GreenCoverImage.GetComponent<UnityEngine.UI.Image>().color);
        Wait(0.3f);
        Assert.False(touch.MaskTrans.gameObject.activeSelf);
        Assert.Equal(Vector2.zero, touch.MaskTrans.sizeDelta);
    }

    [Fact]
    public void BallTrailTimingTuningAndFontPrecache()
    {
        Start();
        PlayFromHome();
        BallTrail trail = Find<BallTrail>();
        trail.TurnOnTrailImage();
        Assert.True(trail.TrailImage.enabled);
        trail.TurnOffTrailImage();
        Assert.False(trail.TrailImage.enabled);

        TimingTuning tuner = Game.Tuner;
        // A total of 2 seconds, an enable start of 1 and a zone size of 0.5 give a zone 175 units
        // wide at x 0. A click one second after StartLog lands near x 0, with an interval close to
        // 1.
        tuner.SetTotalTime(2f);
        tuner.SetEnableStartTime(1f);
        tuner.SetEnableZoneSize(0.5f);
        tuner.StartLog();
        Wait(1f);
        tuner.ClickTime();
        Assert.InRange(tuner.Interval, 0.95f, 1.05f);
        Assert.InRange(tuner.ClickTimingImage.transform.localPosition.x, -5f, 5f);
        Assert.Equal(0f, tuner.EnableZoneImage.transform.localPosition.x);
        Assert.Equal(175f, tuner.EnableZoneImage.rectTransform.sizeDelta.x);
        tuner.IsInHitBackZone(true);
        Assert.Equal(Color.green, tuner.LightImage.color);
        tuner.SlowNotification(true);
        Assert.Equal("慢", tuner.VelocityText.text);
        tuner.LightSwitch();
        Assert.False(tuner.LightImage.gameObject.activeSelf);

        FontUtils fontUtils = Find<FontUtils>();
        // Pre-caching runs over four seconds of frames and is expected to have requested '~' among
        // its characters.
        fontUtils.PreCache();
        Wait(4f);
        Assert.Contains('~', fontUtils.FontTmp.theFont.RequestedCharacters);
    }
}
