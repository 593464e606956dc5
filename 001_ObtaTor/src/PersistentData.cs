/*
 * Keeps the game's settings in PlayerPrefs: music, sound and haptic switches, the player name, a
 * perfect-click flag, and any object stored as JSON. Every save flushes to disk at once with
 * PlayerPrefs.Save. Saving music, sound or the name also raises a static event, but haptic changes
 * raise none. The toggles read the stored value and save its inverse through the same save
 * methods, so listeners hear about toggles too.
 */
using Newtonsoft.Json;
using UnityEngine;

public static class PersistentData
{
    /// <summary>
    /// These strings are the PlayerPrefs key names, so renaming one leaves any value already saved
    /// under the old name unread.
    /// </summary>
    private const string DATA_MUSIC		    = "MUSIC";
    private const string DATA_SOUND		    = "SOUND";
    private const string DATA_HAPTIC	    = "HAPTIC";
    private const string DATA_PLAYER_NAME   = "PLAYER_NAME";
    private const string DATA_PERFECT_CLICKED = "IS_PERFECT_CLICKED";

    // ================================================
    public static event System.Action<bool> OnSoundStateChanged;
    public static event System.Action<bool> OnMusicStateChanged;
    public static event System.Action<string> OnNameChanged;

    /// <summary>
    /// Static events hold their subscribers for the whole run, across scene loads; this drops every
    /// handler of all three events at once.
    /// </summary>
    public static void ClearStateChangedReferences() {
        OnSoundStateChanged = null;
        OnMusicStateChanged = null;
        OnNameChanged = null;
    }

    // ================================================
    public static void LoadInitialStates() {
        // Replays the stored music and sound values to the current subscribers, so it only reaches
        // listeners that subscribed before the call. Haptic and the name are not replayed.
        bool musicOn = LoadMusicState();
        bool soundOn = LoadSoundState();

        if(OnMusicStateChanged != null)
            OnMusicStateChanged(musicOn);

        if(OnSoundStateChanged != null)
            OnSoundStateChanged(soundOn);
    }

    // ================================================
    public static void SaveMusicState(bool musicOn) {
        // Switches are stored as 1 or 0, and the loaders treat any nonzero value as on.
        int val = musicOn? 1 : 0;
        PlayerPrefs.SetInt(DATA_MUSIC, val);
        PlayerPrefs.Save();

        if(OnMusicStateChanged != null)
            OnMusicStateChanged(musicOn);
    }

    public static void SaveSoundState(bool soundOn) {
        int val = soundOn? 1 : 0;
        PlayerPrefs.SetInt(DATA_SOUND, val);
        PlayerPrefs.Save();

        if(OnSoundStateChanged != null)
            OnSoundStateChanged(soundOn);
    }

    public static void SaveHapticState(bool hapticOn) {
        int val = hapticOn ? 1 : 0;
        PlayerPrefs.SetInt(DATA_HAPTIC, val);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A null object is logged and skipped, so whatever is already stored under the key stays.
    /// </summary>
    public static void SaveJsonData<T>(T obj, string key) {
        if (obj == null) {
            Debug.Log(string.Format("[ERROR] Attempted to save {0} but object is null", key));
            return;
        }

        string str = JsonConvert.SerializeObject(obj);
        PlayerPrefs.SetString(key, str);
        PlayerPrefs.Save();
    }

    public static void SavePlayerName(string n) {
        PlayerPrefs.SetString(DATA_PLAYER_NAME, n);
        PlayerPrefs.Save();

        if(OnNameChanged != null)
            OnNameChanged(n);
    }

    // ================================================
    public static bool LoadMusicState() {
        // The default of 1 means music starts on when nothing has been saved yet; sound and haptic
        // do the same.
        int soundState = PlayerPrefs.GetInt(DATA_MUSIC, 1);
        return (soundState != 0);
    }

    public static bool LoadSoundState() {
        int soundState = PlayerPrefs.GetInt(DATA_SOUND, 1);
        return (soundState != 0);
    }

    public static bool LoadHapticState() {
        int hapticState = PlayerPrefs.GetInt(DATA_HAPTIC, 1);
        return (hapticState != 0);
    }

    public static T LoadJsonData<T>(string key)
    {
        try
        {
            string str2 = string.Empty;
            if (PlayerPrefs.HasKey(key))
            {
                str2 = PlayerPrefs.GetString(key);
            }

            return JsonConvert.DeserializeObject<T>(str2);
        }
        catch (System.Exception e) {
            Debug.Log(string.Format("[Error] Deserializing {0}. {1}", key, e.ToString()));
            return default(T);
        }
    }

    public static bool TryLoadJsonData<T>(string key, out T obj) {
        // The result reports only whether the key exists. It can be true while obj is default(T),
        // if the stored JSON failed to parse.
        obj = PlayerPrefs.HasKey(key) ? LoadJsonData<T>(key) : default(T);
        return PlayerPrefs.HasKey(key);
    }

    public static bool IsPerfectClicked {
        // Unlike the switches, this flag defaults to 0, so it reads false until it is set.
        get { return PlayerPrefs.GetInt(DATA_PERFECT_CLICKED, 0) != 0; }
        set { PlayerPrefs.SetInt(DATA_PERFECT_CLICKED, value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static string LoadPlayerName() {
        // Returns "Player" until a name has been saved.
        return PlayerPrefs.GetString(DATA_PLAYER_NAME, "Player");
    }

    // ================================================
    public static bool ToggleMusicState() {
        bool musicOn = LoadMusicState();
        SaveMusicState(!musicOn);
        return !musicOn;
    }

    public static bool ToggleSoundState() {
        bool soundOn = LoadSoundState();
        SaveSoundState(!soundOn);
        return !soundOn;
    }

    public static bool ToggleHapticState() {
        bool hapticOn = LoadHapticState();
        SaveHapticState(!hapticOn);
        return !hapticOn;
    }
}
