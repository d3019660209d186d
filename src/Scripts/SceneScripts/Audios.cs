using UnityEngine;
using System.Collections;

/// <summary>
/// Central audio player. Slot 0 of AudioSources is always the BGM source and slots 1 and up are a
/// shared SFX pool. Init must run before any other method, because until then AudioSources is not
/// filled.
/// </summary>
public class Audios : MonoBehaviour {
    public AudioClip BGM;
    public AudioClip PingPongPlayer;
    public AudioClip PingPongEnemy;
    public AudioClip TouchTable;
    public AudioClip Lose;
    public AudioClip ManAUseForce;
    public AudioClip Herray;
    public AudioClip HomeSceneBGM;
    public AudioClip FirstEndingSceneBGM;
    public AudioClip TrueEndingSceneBGM;

    public AudioSource[] AudioSources;
    /// <summary>
    /// One BGM slot plus 15 SFX slots; GetAvailableSource needs at least 2.
    /// </summary>
    private int m_maxAudioCount = 16;
    private bool m_sfxEnabled = true;
    private bool m_bgmEnabled = true;
    private float m_sfxVolume = 1.0F;
    private float m_bgmVolume = 1.0F;

    /// <summary>
    /// Set up child audio source container
    /// </summary>
    public void Init()
    {
        GameObject s_audioSource= new GameObject();
        s_audioSource.name = "Audio Sources";
        // Passing false keeps the container's local transform relative to this object.
        s_audioSource.transform.SetParent( transform, false );
        
        for (int i = 0; i < m_maxAudioCount; i++) {
            s_audioSource.AddComponent<AudioSource>();
        }

        // Every method treats index 0 of this array as the BGM source.
        AudioSources = s_audioSource.GetComponents<AudioSource>();
        
    }

    /// <summary>
    /// Plays the BGM.
    /// </summary>
    /// <param name="audio">Audio.</param>
    /// <param name="isLooping">true or false defaults to true</param>    
    public void PlayBgm( AudioClip audio, bool isLooping = true) {
        // When BGM is disabled, the clip and settings are still stored without playing, so a later
        // EnabledBgm(true) starts this clip.
        AudioSource s_audioSource = AudioSources[0];
        if ( s_audioSource != null ) {
            s_audioSource.clip = audio;
            s_audioSource.loop = isLooping;
            s_audioSource.pitch = 1;
            s_audioSource.volume = m_bgmVolume;
            if (m_bgmEnabled) {
                s_audioSource.Play ();
            }
            
        }
        
    }

    /// <summary>
    /// Pause BGM
    /// </summary>
    public void PauseBgm() {
        AudioSource s_audioSource = AudioSources[0];
        if ( s_audioSource != null ) {
            s_audioSource.Pause();
        }
        
    }

    /// <summary>
    /// Resume BGM
    /// </summary>
    public void ResumeBgm() {
        AudioSource s_audioSource = AudioSources[0];
        if ( s_audioSource != null ) {
            s_audioSource.UnPause();
        }
        
    }

    /// <summary>
    /// Stop BGM
    /// </summary>
    public void StopBgm() {
        AudioSource s_audioSource = AudioSources[0];
        if ( s_audioSource != null ) {
            s_audioSource.Stop();
        }
    }

    /// <summary>
    /// Play SFX 
    /// </summary>
    /// <param name="audio">Audio.</param>
    /// <param name="options">Name / value pairs with the keys "pitch", "volume", "loop" and "pan"; defaults are 1, the SFX volume, false and 0 respectively</param>
    public void PlaySfx( AudioClip audio, params object[] options) {
        // Options must be an even count of distinct string-keyed pairs; an odd count makes Hash
        // return null. Pitch, volume and pan must be boxed floats (0.5f, not 0.5) and loop a bool,
        // or the unboxing casts throw InvalidCastException.
        Hashtable optionsTable = Hash(options);
       
        // This is never null while there are two or more sources. When every SFX slot is busy it
        // reuses slot 1, cutting off whatever plays there.
        AudioSource s_audioSource = GetAvailableSource();
        if ( s_audioSource != null ) {
            s_audioSource.clip = audio;
            if ( optionsTable.Contains("pitch") ) {
                s_audioSource.pitch = (float)optionsTable["pitch"];
            }
            else {
                s_audioSource.pitch = 1;
            }
            if ( optionsTable.Contains("volume") ) {
                s_audioSource.volume = (float)optionsTable["volume"];
            }
            else {
                s_audioSource.volume = m_sfxVolume;
            }
            if ( optionsTable.Contains("loop") ) {
                s_audioSource.loop = (bool)optionsTable["loop"];
            }
            else {
                s_audioSource.loop = false;
            }
            if( optionsTable.Contains("pan") ) {
                s_audioSource.panStereo = (float)optionsTable["pan"];
            }
            else {
                s_audioSource.panStereo = 0;
            }
            // When SFX is disabled the source is still configured but stays silent.
            if( m_sfxEnabled ) {
                s_audioSource.Play ();
            }
            
        }       
    }

    
    /// <summary>
    /// Pause Current playing sfx. 
    /// </summary>    
    public void PauseSfx( AudioClip audio ) {
        // Only pausing is skipped when SFX is disabled; resume and stop still act.
        if( !m_sfxEnabled ) return;
        // The search includes slot 0, so passing the current BGM clip acts on the BGM source. Only
        // the first source holding the clip is affected.
        AudioSource s_audioSource = GetAudioSourceForClip(audio);
        if ( s_audioSource != null ) {
            s_audioSource.Pause();
        }
    }

    /// <summary>
    /// Resume Paused sfx. 
    /// </summary>    
    public void ResumeSfx( AudioClip audio ) {
        AudioSource s_audioSource = GetAudioSourceForClip(audio);
        if ( s_audioSource != null ) {
            s_audioSource.UnPause();
        }
    }

    /// <summary>
    /// Stop SFX. 
    /// </summary>    
    public void StopSFX( AudioClip audio ) {
        AudioSource s_audioSource = GetAudioSourceForClip(audio);
        if ( s_audioSource != null ) {
            s_audioSource.Stop();
        }

    }

    /// <summary>
    /// Stop all sfx. 
    /// </summary>
    public void StopAllSfx() {
        // Starts at 1 so the BGM keeps playing.
        for (int i = 1, size = AudioSources.Length; i < size; i++) {
            AudioSource s_audioSource = AudioSources[i];
            s_audioSource.Stop ();
        }
    }

    
    /// <summary>
    /// Pauses all played BGM and SFX
    /// </summary>   
    public void PauseAll() {
        for (int i = 0, size = AudioSources.Length; i < size; i++) {
            AudioSource s_audioSource = AudioSources[i];
            s_audioSource.Pause ();
        }
    }

    /// <summary>
    /// Continue to play all paused audio sources
    /// </summary>   
    public void ResumeAll( AudioClip audio ) {
        for (int i = 0, size = AudioSources.Length; i < size; i++) {
            AudioSource s_audioSource = AudioSources[i];
            s_audioSource.UnPause ();
        }
    }

    /// <summary>
    /// Stops all playing audio sources
    /// </summary>   
    public void StopAll() {
        for (int i = 0, size = AudioSources.Length; i < size; i++) {
            AudioSource s_audioSource = AudioSources[i];
            s_audioSource.Stop();
        }
    }

    /// <summary>
    /// Sets the volume for the background music
    /// </summary>
    /// <param name="volume">Volume.</param>
    public void SetBGMVolume(float volume) {
        // The stored value is reapplied by every later PlayBgm.
        m_bgmVolume = volume;
        AudioSource s_audioSource = AudioSources[0];
        if ( s_audioSource != null ) {
            s_audioSource.volume = m_bgmVolume;
        }
    }

    /// <summary>
    /// Gets the background music volume
    /// </summary>
    /// <returns>BGM volume</returns>
    public float BGMVolume() {
        // This reads the live source volume, not the stored m_bgmVolume, and falls back to 0 when
        // slot 0 is missing.
        AudioSource s_audioSource = AudioSources[0];
        if ( s_audioSource != null ) {
            return s_audioSource.volume;
        }
        return 0;
    }

    /// <summary>
    /// Sets the volume for Sound FX
    /// </summary>
    /// <param name="volume">Volume for all Sound FX</param>
    public void SetSFXVolume (float volume) {
        m_sfxVolume = volume;
        // Skips slot 0 so BGM volume is untouched. Explicit "volume" options given to PlaySfx are
        // overwritten here.
        for ( int i = 1, size = AudioSources.Length; i < size; i++ ) {
            AudioSource s_audioSource = AudioSources[i];
            if ( s_audioSource != null ) {
                s_audioSource.volume = m_sfxVolume;
            }
            
        }
    }

    /// <summary>
    /// Enable or Disable the BGM audio. isEnabled = true to enable and play the Background music. If false,
    /// the BGM playback is cancelled
    /// </summary>
    /// <param name="isEnabled">true or false</param>
    public void EnabledBgm(bool isEnabled) {
        if ( AudioSources == null || AudioSources.Length <= 0 ) {
            return;
        }
        if ( isEnabled ) {
            m_bgmEnabled = true;
            AudioSource s_audioSource = AudioSources[0];
            // Calling Play on a playing AudioSource restarts the clip from the beginning.
            s_audioSource.Play ();
        }
        else {
            m_bgmEnabled = false;
            AudioSource s_audioSource = AudioSources[0];
            s_audioSource.Stop ();
        }
    }


    /// <summary>
    /// Enable or Disable the SFX audio. isEnabled = true to enable and play the SFX. If false,
    /// the SFX playback is cancelled
    /// </summary>
    /// <param name="isEnabled">true or false</param>
    public void EnabledSfx(bool isEnabled) {
        if ( isEnabled ) {
            m_sfxEnabled = true;
        }
        else {
            m_sfxEnabled = false;
            // Disabling stops only SFX slots; BGM is left as is.
            for (int i = 1, size = AudioSources.Length; i < size; i++) {
                AudioSource s_audioSource = AudioSources[i];
                s_audioSource.Stop();
            }
        }
    }
    /// <summary>
    /// Enable or Disable setting. isEnabled = true to enable and play the all audio. If false,
    /// sound is cancelled
    /// </summary>
    /// <param name="isEnabled">true or false</param>
    public void EnabledAll(bool isEnabled) {
        // SFX is switched before BGM. EnabledSfx has no empty-array guard, unlike EnabledBgm.
        EnabledSfx(isEnabled);
        EnabledBgm(isEnabled);
    }

    /// <summary>
    /// Converts params into an Hash that Audios understands
    /// </summary>
    /// <param name="args">params [] of name / value pairs</param>
    /// <returns>Hashtable containing arguments params</returns>
    private Hashtable Hash( params object[] args ) {
        if (args.Length % 2 == 1)
        {
            return null;
        }
       
        Hashtable s_hash = new Hashtable();
        for (int i = 0; i < args.Length; i+=2)
        {
            // A non-string key becomes a null key and a repeated key is a duplicate; Hashtable.Add
            // throws on either.
            s_hash.Add( args[i] as string, args[i+1] );
        }
       
        return s_hash;
    }

    /// <summary>
    /// Check if BGM is enabled 
    /// </summary>
    /// <returns>true or false</returns>
    public bool isBgmEnabled() {
        return m_bgmEnabled;
    }

    /// <summary>
    /// Check if SFX is enabled
    /// </summary>
    /// <returns>true or false</returns>
    public bool isSfxEnabled() {
        return m_sfxEnabled;
    }

    /// <summary>
    /// Gets the first SFX audio source that is not playing, or the first SFX source if all are busy
    /// </summary>
    /// <returns>An audio source for SFX playback</returns>
    private AudioSource GetAvailableSource() {
        for (int i = 1, size = AudioSources.Length; i < size; i++) {
            AudioSource s_audioSource = AudioSources[i];
            if ( s_audioSource.isPlaying == false ) {
                return s_audioSource;
            }
        }
        // Fallback when all SFX slots are playing.
        return AudioSources[1];
    }

    /// <summary>
    /// Gets the audio source for a given audio clip
    /// </summary>
    /// <param name="audio">Audio.</param>
    private AudioSource GetAudioSourceForClip(AudioClip audio) {
        for (int i = 0, size = AudioSources.Length; i < size; i++) {
            AudioSource s_audioSource = AudioSources[i];
            if ( s_audioSource.clip == audio ) {
                return s_audioSource;
            }

        }
        return null;
    }
}
