/*
 * Tests of Audios through SceneTest. AudioSources[0] plays the music and sources 1 to 15 play
 * effects. Play options, pause, resume, stop, volume and the enable switches are checked against
 * the stub AudioSource's state.
 */
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
    [Fact]
    public void MusicAndEffectsPlayWithTheirOptionsPauseResumeAndStop()
    {
        Start();
        Audios audios = Game.Audios;
        // Options follow the clip as name–value pairs; this first effect lands on source 1.
        audios.PlaySfx(audios.Herray, "pitch", 2f, "volume", 0.5f, "loop", true, "pan", -1f);
        AudioSource sfx = audios.AudioSources[1];
        Assert.Same(audios.Herray, sfx.clip);
        Assert.Equal(2f, sfx.pitch);
        Assert.Equal(0.5f, sfx.volume);
        Assert.True(sfx.loop);
        Assert.Equal(-1f, sfx.panStereo);
        // A later effect takes the next source, and its pitch is back at 1, so options do not
        // carry over.
        audios.PlaySfx(audios.Lose);
        Assert.Same(audios.Lose, audios.AudioSources[2].clip);
        Assert.Equal(1f, audios.AudioSources[2].pitch);

        audios.PauseSfx(audios.Herray);
        Assert.False(sfx.isPlaying);
        audios.ResumeSfx(audios.Herray);
        Assert.True(sfx.isPlaying);
        audios.StopSFX(audios.Herray);
        Assert.False(sfx.isPlaying);

        audios.PauseBgm();
        Assert.False(audios.AudioSources[0].isPlaying);
        audios.ResumeBgm();
        Assert.True(audios.AudioSources[0].isPlaying);
        audios.SetBGMVolume(0.3f);
        Assert.Equal(0.3f, audios.BGMVolume());
        audios.SetSFXVolume(0.2f);
        // SetSFXVolume is checked on the last effect source.
        Assert.Equal(0.2f, audios.AudioSources[15].volume);
        audios.StopAll();
        Assert.False(audios.AudioSources[0].isPlaying);
    }

    [Fact]
    public void DisabledAudioDoesNotPlay()
    {
        Start();
        Audios audios = Game.Audios;
        audios.PlaySfx(audios.Herray, "loop", true);
        // Switching audio off stops what plays, and later plays and resumes stay silent until
        // EnabledBgm(true) starts the music again.
        audios.EnabledAll(false);
        Assert.False(audios.isSfxEnabled());
        Assert.False(audios.AudioSources[1].isPlaying);
        Assert.False(audios.AudioSources[0].isPlaying);
        audios.PlaySfx(audios.Lose);
        audios.PlayBgm(audios.BGM);
        Assert.False(audios.AudioSources[0].isPlaying);
        Assert.False(audios.AudioSources[1].isPlaying);
        audios.ResumeBgm();
        audios.ResumeAll(audios.Lose);
        Assert.False(audios.AudioSources[0].isPlaying);
        Assert.False(audios.AudioSources[1].isPlaying);
        audios.EnabledBgm(true);
        Assert.True(audios.AudioSources[0].isPlaying);
    }

    [Fact]
    public void EffectsTakeTheFirstFreeSourceElseTheFirstOne()
    {
        Start();
        Audios audios = Game.Audios;
        // The stub AudioSource keeps playing until it is stopped, so these 15 calls leave every
        // effect source busy, and the next effect falls back to source 1.
        for (int i = 1; i < 16; i++)
            audios.PlaySfx(audios.TouchTable);
        audios.PlaySfx(audios.Lose);
        Assert.Same(audios.Lose, audios.AudioSources[1].clip);
        Assert.Same(audios.TouchTable, audios.AudioSources[15].clip);
    }
}
