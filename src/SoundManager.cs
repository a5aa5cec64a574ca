/*
 * Plays sound effects by ID and crossfades three music tracks. Start indexes SoundGroup by refID
 * and restores the mute state from PlayerPrefs. PlaySound picks a random clip for an ID, at most
 * once every 0.3 s per ID. PlayMusic only selects currentSong, and Update moves each track's
 * volume toward full or silence to match, forcing all to zero while muted. Every static method
 * relies on the instance set in Start.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;

    public List<SoundFX> SoundGroup = new List<SoundFX>();
    private Dictionary<string, SoundFX> soundList = new Dictionary<string, SoundFX>();

    public AudioSource NormalMusic;
    public AudioSource IntenseMusic;
    public AudioSource GameOverMusic;

    public static Songs currentSong;
    public static bool soundPaused;

    public enum Songs { normal, intense, gameover }

    void Start() {
        instance = this;

        foreach (SoundFX sm in SoundGroup) {
            // Dictionary.Add throws on a duplicate refID, so each ID must be unique in SoundGroup.
            soundList.Add(sm.refID, sm);
        }
		
		var soundOFF = 0;
		// A stored 1 means muted, despite the key's name; a missing key counts as sound on.
		if(PlayerPrefs.HasKey("SoundOn"))soundOFF = PlayerPrefs.GetInt("SoundOn");
		if(soundOFF == 0){
			PauseAudio(false);
		}else{
			PauseAudio(true);	
		}

        // Volumes are zeroed here too, so a muted start has no audible volume before the first
        // Update.
        if (soundPaused) {
            NormalMusic.volume = 0;
            IntenseMusic.volume = 0;
            GameOverMusic.volume = 0;
        }
		
		
		GameManager.SetSoundButton();
    }

    public static void PauseAudio(bool paused) {
        soundPaused = paused;

        if (paused) {
            instance.NormalMusic.Pause();
            instance.IntenseMusic.Pause();
            instance.GameOverMusic.Pause();
        }
        else {
            // All three tracks play at once; only their volumes, set in Update, decide which one
            // is heard.
            instance.NormalMusic.Play();
            instance.IntenseMusic.Play();
            instance.GameOverMusic.Play();
        }

        PlayerPrefs.SetInt("SoundOn", paused ? 1 : 0);
    }

    public static void PlaySound(string clipRefID) {
        // The default volume is 0.5.
        PlaySound(clipRefID, .5f);
    }

    public static void PlaySound(string clipRefID, float volume) {
        if (soundPaused) return;
		
        if (instance.soundList.ContainsKey(clipRefID)) {
            // The clip is picked before the cooldown check but is used only when the ID has been
            // quiet for 0.3 unscaled seconds: two calls 0.2 s apart play once.
            int rand = Random.Range(0, instance.soundList[clipRefID].SFX.Count);
            if (Time.unscaledTime - instance.soundList[clipRefID].lastTimePlayed >= .3f) {
                instance.audio.PlayOneShot(instance.soundList[clipRefID].SFX[rand], volume);
                instance.soundList[clipRefID].lastTimePlayed = Time.unscaledTime;
            }
        }
        else {
            UnityEngine.Debug.LogError("Sound clip " + clipRefID + "does not exist");
        }
    }

    /// <summary>
    /// Unknown names leave currentSong unchanged.
    /// </summary>
    public static void PlayMusic(string songName) {

        switch (songName) {
            case "normal":
                currentSong = Songs.normal;
                break;
            case "intense":
                currentSong = Songs.intense;
                break;
            case "gameover":
                // Only a switch into gameover restarts its track, so repeat calls do not rewind
                // it.
                if (currentSong != Songs.gameover) {
                    instance.GameOverMusic.Play();
                }
                currentSong = Songs.gameover;
                break;
        }
    }

    void Update() {

        switch (currentSong) {
            case Songs.normal:
                // Volumes move by 2 per unscaled second, so a full fade takes 0.5 s: 0.4 with a
                // 0.1 s frame becomes 0.6.
                if(NormalMusic.volume != 1)NormalMusic.volume = Mathf.Clamp(NormalMusic.volume + Time.unscaledDeltaTime / .5f, 0, 1);
                IntenseMusic.volume = Mathf.Clamp(IntenseMusic.volume - Time.unscaledDeltaTime / .5f, 0, 1);
                GameOverMusic.volume = Mathf.Clamp(GameOverMusic.volume - Time.unscaledDeltaTime / .5f, 0, 1);
               
                break;
            case Songs.intense:
                if(IntenseMusic.volume != 1)IntenseMusic.volume = Mathf.Clamp(IntenseMusic.volume + Time.unscaledDeltaTime / .5f, 0, 1);
                NormalMusic.volume = Mathf.Clamp(NormalMusic.volume - Time.unscaledDeltaTime / .5f, 0, 1);
                GameOverMusic.volume = Mathf.Clamp(GameOverMusic.volume - Time.unscaledDeltaTime / .5f, 0, 1);
                
                break;
            case Songs.gameover:
                if(GameOverMusic.volume != 1)GameOverMusic.volume = Mathf.Clamp(GameOverMusic.volume + Time.unscaledDeltaTime / .5f, 0, 1);
                NormalMusic.volume = Mathf.Clamp(NormalMusic.volume - Time.unscaledDeltaTime / .5f, 0, 1);
                IntenseMusic.volume = Mathf.Clamp(IntenseMusic.volume - Time.unscaledDeltaTime / .5f, 0, 1);
                break;
        }

        // Applied after the fades, so the muted state overrides them every frame.
        if (soundPaused) {
            NormalMusic.volume = 0;
            IntenseMusic.volume = 0;
            GameOverMusic.volume = 0;
        }

    }
}

/// <summary>
/// One sound ID with its clip variants; lastTimePlayed is the cooldown stamp shared by all variants
/// of the ID.
/// </summary>
[System.Serializable]
public class SoundFX {
	
	public float lastTimePlayed;
	
    [SerializeField]
    public string refID = string.Empty;
    public List<AudioClip> SFX = new List<AudioClip>();
}
