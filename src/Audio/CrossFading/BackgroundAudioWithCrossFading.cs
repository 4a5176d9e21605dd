using UnityEngine;
using Base;

/// <summary>
/// Two looping child sources that swap roles on each crossfade. The one named AudioSource1 takes
/// the stadium volume and the other takes the music volume.
/// </summary>
public class BackgroundAudioWithCrossFading : MonoBehaviour {

    const float DEFAULT_CROSS_FADING_FULL_TIME = 1.0f;

    AudioSource audioSource1;
    AudioSource audioSource2;
    AudioSource activeAudioSource;
    AudioSource inactiveAudioSource;

    float crossFadingFullTime = DEFAULT_CROSS_FADING_FULL_TIME;
    bool isCrossFading;
    float currentCrossFadingTime;
    float lastRealTime;

    public float ActiveStadiumVolume {
        get {
            // Always returns the volume of whichever source is AudioSource1, whether it is active
            // or not. The check compares names.
            if (activeAudioSource.name == audioSource1.name) {
                return activeAudioSource.volume;
            }
            return inactiveAudioSource.volume;
        }
    }

    #region Configuration

    void Awake() {
        // At awake create both audio sources.
        audioSource1 = CreateChildAudioSource("AudioSource1");
        audioSource2 = CreateChildAudioSource("AudioSource2");

        // Setup active configuration.
        activeAudioSource = audioSource1;
        inactiveAudioSource = audioSource2;

        // Both sources start silent; UpdateVolume or a crossfade sets the real level.
        activeAudioSource.volume = 0;
        activeAudioSource.priority = 10;
        activeAudioSource.loop = true;

        inactiveAudioSource.volume = 0;
        inactiveAudioSource.priority = 10;
        inactiveAudioSource.loop = true;

        // At the begining we don't cross fade.
        isCrossFading = false;

        // Save a last Time.realtimeSinceStartup.
        lastRealTime = Time.realtimeSinceStartup;
    }

    void Update() {

        // Because we need FadeIn and FadeOut to occur at the same time for different audio sources,
        // the Time.timeScale variable is useless. To simplify it, we consider Time.realtimeSinceStartup
        // because note that Time.timeScale = 0.
        float currentRealTime = Time.realtimeSinceStartup;
        // Real time is used so fades still run while Time.timeScale is 0. lastRealTime updates
        // every frame, so the first fade frame only gets one frame's delta.
        float deltaRealTime = currentRealTime - lastRealTime;

        if (isCrossFading) {
            // How much time has passed since last frame.
            currentCrossFadingTime += deltaRealTime;
            float fraction = currentCrossFadingTime / crossFadingFullTime;

            // We are done cross fading when fraction is greater or equal to one.
            if (fraction > 1.0f) {
                // Cut to the chase...
                fraction = 1.0f;
                // Clamping to 1 lands both volumes exactly on their targets. Stopping the
                // faded-out source keeps it from looping on silently.
                currentCrossFadingTime = 0;
                inactiveAudioSource.Stop();

                // Then we stop cross fading.
                isCrossFading = false;
            }

            // Get the actual background stadium volume (from PlayerPrefs) to use this 
            // audio clip as the Background Stadium Volume. This is done to identify which
            // audio source regards to the background and which one is Music.
            // This is useless if/when SoundFxSource is used instead of manually building 
            // audio sources by code.
            float inactiveVolume = inactiveAudioSource.name == audioSource1.name ? AudioManager.Instance.StadiumVolume : AudioManager.Instance.MusicVolume;
            float activeVolume = activeAudioSource.name == audioSource1.name ? AudioManager.Instance.StadiumVolume : AudioManager.Instance.MusicVolume;
            
            // Example: halfway through (0.5 s of 1 s) with stadium 0.5 and music 0.8, the outgoing
            // stadium source is at 0.25 and the incoming music at 0.4.
            inactiveAudioSource.volume = (1 - fraction)*inactiveVolume;
            activeAudioSource.volume = fraction*activeVolume;
        }

        // Update last time.
        lastRealTime = Time.realtimeSinceStartup;
    }

    #endregion

    #region Methods

    public void UpdateVolume() {
        // Sets only the active source. During a fade, Update overwrites it on the next frame.
        float volume = activeAudioSource.name == audioSource1.name ? AudioManager.Instance.StadiumVolume : AudioManager.Instance.MusicVolume;
        activeAudioSource.volume = volume;
    }

    public void PlayClip(AudioClip clip){
        activeAudioSource.clip = clip;
        activeAudioSource.Play();
    }

    public void CrossFadeToAudioClip(AudioClip clip) {
        // First we need to swap active and inactive audio sources.
        AudioSource aux = activeAudioSource;
        activeAudioSource = inactiveAudioSource;
        inactiveAudioSource = aux;

        // Set new clip, play it without audio.
        activeAudioSource.clip = clip;
        activeAudioSource.volume = 0;
        activeAudioSource.Play();

        // Set control variables.
        isCrossFading = true;
        // Calling again in the middle of a fade swaps the roles back and restarts the fade from
        // zero.
        currentCrossFadingTime = 0;
    }

    #endregion

    #region Auxiliar

    public AudioSource CreateChildAudioSource(string name) {
        // Build new child with an AudioSource.
        GameObject child = new GameObject(name);
        child.transform.position = Vector3.zero;
        // Placed at the world origin before parenting, so it keeps world position zero under the
        // parent.
        child.transform.parent = transform;
        return child.AddComponent<AudioSource>();
    }

    #endregion
}
