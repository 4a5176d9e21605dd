using System.Collections.Generic;
using System;
using Base;
using UnityEngine;

/// <summary>
/// @ATTACH ON AudioEngine GameObject:
/// 
/// The audio manager holds references to all the SFX the game would play.
/// </summary>
public class AudioManager : SingletonBehaviour<AudioManager> {

    #region Configuration

    public const string ICF2_LOOP = "ZalmelixFootballTheme";
    public const string BACKGROUND = "Background";

    public const string KICK1 = "Kick1";
    public const string KICK2 = "Kick2";
    public const string KICK3 = "Kick3";
    public const string KICK4 = "Kick4";

    public const string SAVE1 = "Save1";
    public const string SAVE2 = "Save2";
    public const string SAVE3 = "Save3";
    public const string SAVE4 = "Save4";

    public const string HIT_DEFENSE = "HitDefense";
    public const string HIT_POST = "HitPost";
    public const string TARGET_HIT = "TargetHit";
    public const string TARGET_HIT_BULLSEYE = "targetHitBullseye";
    public const string GOAL_CHEER = "GoalCheer";
    public const string MISS_BOO = "MissBoo";

    public const string BUTTON_1 = "Button1";
    public const string BUTTON_2 = "Button2";

    public const float DEFAULT_SOUND_FX_VOLUME = 0.5f;
    public const float DEFAULT_STADIUM_VOLUME = 0.5f;
    public const float DEFAULT_MUSIC_VOLUME = 0.5f;

    #endregion

    #region Fields

    public GameObject[] audioSourceGOs;         // drag the "AudioSources/audioSource[x]" object here.
    Dictionary<int,AudioSource> audioSources;   // This is a map of the available audioSources.

    public AudioClip[] audioClips;              // drag the audio clips here to be loaded.
    Dictionary<string, AudioClip> audioClipMap; // This is a map of the available audioClips.

    BackgroundAudioWithCrossFading backgroundAudioWithCrossFading;
    AudioSource activeBackgroundMusic;

    Dictionary<int, string> kickSoundList = new Dictionary<int, string>();
    Dictionary<int, string> saveSoundList = new Dictionary<int, string>();

    #endregion

    #region Properties

    public float SoundFxVolume { get; protected set; }
    public float StadiumVolume { get; protected set; }
    public float MusicVolume { get; protected set; }

    #endregion

    #region Methods

    protected override void OnInit() {
        #region Build Audio Clip Map

        // Store audio clip names in a list.
        List<string> audioClipNameList = new List<string>();
        // Names are paired with audioClips by position, so this order must match the inspector
        // array. The array needs at least 18 clips, and a repeated name throws in Add.
        audioClipNameList.Add(ICF2_LOOP);
        audioClipNameList.Add(BACKGROUND);

        audioClipNameList.Add(KICK1);
        audioClipNameList.Add(KICK2);
        audioClipNameList.Add(KICK3);
        audioClipNameList.Add(KICK4);

        audioClipNameList.Add(SAVE1);
        audioClipNameList.Add(SAVE2);
        audioClipNameList.Add(SAVE3);
        audioClipNameList.Add(SAVE4);

        audioClipNameList.Add(HIT_DEFENSE);
        audioClipNameList.Add(HIT_POST);
        audioClipNameList.Add(TARGET_HIT);
        audioClipNameList.Add(TARGET_HIT_BULLSEYE);
        audioClipNameList.Add(GOAL_CHEER);
        audioClipNameList.Add(MISS_BOO);

        audioClipNameList.Add(BUTTON_1);
        audioClipNameList.Add(BUTTON_2);

        // And now build the audioclip map.
        int i = 0;
        audioClipMap = new Dictionary<string, AudioClip>();
        foreach (string s in audioClipNameList)
            audioClipMap.Add(s, audioClips[i++]);

        #endregion

        #region Random Sound Maps

        // Keys come from Count, so they run 0 to 3 without gaps, as PlayRandomSoundFromList
        // requires.
        kickSoundList.Add(kickSoundList.Count, KICK1);
        kickSoundList.Add(kickSoundList.Count, KICK2);
        kickSoundList.Add(kickSoundList.Count, KICK3);
        kickSoundList.Add(kickSoundList.Count, KICK4);

        saveSoundList.Add(saveSoundList.Count, SAVE1);
        saveSoundList.Add(saveSoundList.Count, SAVE2);
        saveSoundList.Add(saveSoundList.Count, SAVE3);
        saveSoundList.Add(saveSoundList.Count, SAVE4);

        #endregion

        #region Init Audio Sources

        // Load audio sources for random access.
        audioSources = new Dictionary<int,AudioSource>();

        i = 0;
        foreach (GameObject go in audioSourceGOs) {
            audioSources.Add(i++, go.GetComponent<AudioSource>());
        }

        #endregion

        backgroundAudioWithCrossFading = GetComponent<BackgroundAudioWithCrossFading>();
        // The background track changes each time the GameManager menu toggles.
        GameManager.Instance.menuToggleHandler += Audio_MenuToggleHandler;

        #region Set Background music

        // Play background audio clip (this is a loop).
        backgroundAudioWithCrossFading.PlayClip(audioClipMap[ICF2_LOOP]);

        #endregion

        // Runs after PlayClip so the first loop gets its saved volume; the crossfade sources start
        // at volume 0.
        UpdateVolumes();
    }

    void Audio_MenuToggleHandler(object sender) {
        ChangeBackgroundMusicDueToGameState();
    }

    /// <summary>
    /// Change the background music according to GameManager's game state.
    /// 
    /// 1. If game is in menu mode and background loop is not the icf2 loop, then change it to such.
    /// 2. If game is not in menu mode (game is active) and background loop is not the background loop, then change it to such.
    /// </summary>
    protected void ChangeBackgroundMusicDueToGameState() {
        if (GameManager.Instance.IsInMenuMode) {
            backgroundAudioWithCrossFading.CrossFadeToAudioClip(audioClipMap[ICF2_LOOP]);
        }
        else {
            backgroundAudioWithCrossFading.CrossFadeToAudioClip(audioClipMap[BACKGROUND]);
        }
    }

    #endregion

    #region Audio Wrappers

    public void PlayRandomKickSound() {
        PlayRandomSoundFromList(ref kickSoundList);
    }

    public void PlayRandomSaveSound() {
        PlayRandomSoundFromList(ref saveSoundList);
    }

    /// <summary>
    /// Keys must run from 0 to Count - 1. The epsilon keeps the index below Count when Random.value
    /// is 1, so 4 entries give 0 to 3. The generator is reseeded from the clock on every call.
    /// </summary>
    public void PlayRandomSoundFromList(ref Dictionary<int, string> soundList) {
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        int randomIndex = (int)(UnityEngine.Random.value * (soundList.Count - 0.00001f));
        PlayAudioClip(soundList[randomIndex]);
    }

    public void PlayAudioClip(string clipName) {
        PlayAudioClip(clipName, 1);
    }

    public void PlayAudioClip(string clipName, float volumeMultiplier) {
        // Always plays at the world origin, at the effects volume scaled by the multiplier. The
        // default multiplier is 1.
        AudioSource.PlayClipAtPoint(audioClipMap[clipName], Vector2.zero, SoundFxVolume * volumeMultiplier);
    }

    public void PlayBackgroundAudioClip(string clipName) {
        Debug.LogWarning(backgroundAudioWithCrossFading.ActiveStadiumVolume);
        // Only the starting volume is set here; Update keeps it following ActiveStadiumVolume
        // afterwards.
        activeBackgroundMusic = PlayClipAtPoint(audioClipMap[clipName], Vector2.zero, backgroundAudioWithCrossFading.ActiveStadiumVolume);
    }

    /// Function that plays a clip at a given position, but returning a 
    /// reference to the AudioSource and adding it at the specified position.
    /// This code is from AudioSource.PlayClipAtPoint modified to return
    public static AudioSource PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
		// Like the built-in version, but it returns the AudioSource so its volume can change
		// during playback. The object is destroyed after clip.length seconds.
		GameObject go = new GameObject("One shot audio:"+clip.name);
		go.transform.position = position;

		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		GameObject.Destroy(go, clip.length);

        return source;
    }


    #endregion

    #region Misc

    /// <summary>
    /// Each volume defaults to 0.5 when its PlayerPrefs key is unset.
    /// </summary>
    public void UpdateVolumes() {
        // Retrieve the PlayerPrefs
        SoundFxVolume = PlayerPrefs.GetFloat("SoundFXVolume", DEFAULT_SOUND_FX_VOLUME);
        StadiumVolume = PlayerPrefs.GetFloat("StadiumFXVolume", DEFAULT_STADIUM_VOLUME);
        MusicVolume = PlayerPrefs.GetFloat("MusicFXVolume", DEFAULT_MUSIC_VOLUME);

        backgroundAudioWithCrossFading.UpdateVolume();
    }

    public void Update() {
        // Unity's overloaded == makes this null once the one-shot object is destroyed at the end
        // of its clip.
        if (activeBackgroundMusic != null) {
            activeBackgroundMusic.volume = backgroundAudioWithCrossFading.ActiveStadiumVolume;
        }
    }

    #endregion
}
