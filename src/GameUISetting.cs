/*
 * Applies the saved graphics and audio choices and saves new ones, all as strings in PlayerPrefs.
 * Awake sets the singleton and calls InitFace and InitMusic, so the saved quality level, frame
 * rate, bloom flag and music and sound state take effect when the scene loads, even though Start
 * hides the panel at once. The tab handlers switch between three root objects and re-run the
 * matching Init method. Checkbox and button handlers reach the Face, ZhenShu, FanGuang, Music and
 * Sound methods, and each of these applies its setting and writes the new code back. A key that
 * was never saved reads as "0", which falls back to a default.
 */
using UnityEngine;

public class GameUISetting : MonoBehaviour
{

    /// <summary>
    /// The codes stored under these keys are: SAVE_HUAZHI "1" to "3" for quality levels 0, 3 and 5,
    /// SAVE_ZHENSHU "1" to "3" for 30, 45 and 60 fps, and SAVE_FANGUANG "1" for on and "2" for off.
    /// "0" is only the default returned for a key that was never written.
    /// </summary>
    private const string SAVE_HUAZHI = "SAVE_HUAZHI";
    private const string SAVE_ZHENSHU = "SAVE_ZHENSHU";
    private const string SAVE_FANGUANG = "SAVE_FANGUANG";


    /// <summary>
    /// The volume keys hold the float strings written by MusicChange and SoundChange. The open keys
    /// hold "1" for on and "2" for off.
    /// </summary>
    private const string SAVE_MUSIC = "SAVE_MUSIC";
    private const string SAVE_SOUND = "SAVE_SOUND";
    private const string SAVE_MUSIC_OPEN = "SAVE_MUSIC_OPEN";
    private const string SAVE_SOUND_OPEN = "SAVE_SOUND_OPEN";


    /// <summary>
    /// Assigned in Awake. Instance returns null until this component's object has awoken.
    /// </summary>
    private static GameUISetting mInstance = null;
    public static GameUISetting Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GameObject Root_Face;
    public GameObject Root_Music;
    public GameObject Root_System;

    /// <summary>
    /// InitFace and ButtonFaceInit index both arrays from 0 to 2, so each array needs at least
    /// three entries.
    /// </summary>
    public UICheckbox[] HuaZhi;
    public UICheckbox[] ZhenShu;
    public UICheckbox openLight;

    public UICheckbox openMusic;
    public UICheckbox openSound;
    /// <summary>
    /// MusicOpen and SoundOpen enable or disable these colliders together with the plus and minus
    /// buttons. The sliders themselves are always read through the GameObjects of these colliders.
    /// </summary>
    public BoxCollider musicBox;
    public BoxCollider soundBox;
    public UISprite musicImg;
    public UISprite soundImg;
    public ImageButton musicDel;
    public ImageButton soundDel;
    public ImageButton musicAdd;
    public ImageButton soundAdd;

    /// <summary>
    /// Awake runs before Start, so the saved settings are applied when the scene loads even though
    /// Start hides the panel right afterwards.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        InitFace();
        InitMusic();
    }

    // Use this for initialization
    void Start()
    {
        SetShow(false);
    }

    /// <summary>
    /// Showing depends on LBTool.checkFunctionOpenLevel(18). When that returns false, the call
    /// returns without changing the active state. Hiding is never blocked.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue == true)
        {
            if (LBTool.checkFunctionOpenLevel(18) == false)
            {
                return;
            }
        }

        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    /// <summary>
    /// This is a tab handler. It acts only when value is true, that is, when this tab becomes
    /// checked, and it re-reads the saved face settings so the checkboxes match PlayerPrefs.
    /// </summary>
    void OnChoose0(bool value)
    {
        if (value)
        {
            Root_Face.SetActive(true);
            Root_Music.SetActive(false);
            Root_System.SetActive(false);
            InitFace();
        }
    }

    /// <summary>
    /// This tab handler shows the music root and reloads the saved audio state.
    /// </summary>
    void OnChoose1(bool value)
    {
        if (value)
        {
            Root_Face.SetActive(false);
            Root_Music.SetActive(true);
            Root_System.SetActive(false);
            InitMusic();
        }
    }

    void OnChoose2(bool value)
    {
        if (value)
        {
            Root_Face.SetActive(false);
            Root_Music.SetActive(false);
            Root_System.SetActive(true);
        }
    }

    /// <summary>
    /// Reads each saved code and re-applies it through the same methods the checkboxes use, so
    /// every code is written back as well. A missing quality key ("0") acts like "2": HuaZhi[1] is
    /// checked, level 3 is applied and "2" is saved. A missing frame-rate key acts like "1": 30
    /// fps. A string that matches no branch leaves that setting unchanged.
    /// </summary>
    public void InitFace()
    {
        string saveStr = PlayerPrefs.GetString(SAVE_HUAZHI, "0");
        if (saveStr.Equals("0"))
        {
            HuaZhi[1].isChecked = true;
            Face1(true);
        }
        else if (saveStr.Equals("1"))
        {
            HuaZhi[0].isChecked = true;
            Face0(true);
        }
        else if (saveStr.Equals("2"))
        {
            HuaZhi[1].isChecked = true;
            Face1(true);
        }
        else if (saveStr.Equals("3"))
        {
            HuaZhi[2].isChecked = true;
            Face2(true);
        }

        string saveStr2 = PlayerPrefs.GetString(SAVE_ZHENSHU, "0");
        if (saveStr2.Equals("0"))
        {
            ZhenShu[0].isChecked = true;
            ZhenShu0(true);
        }
        else if (saveStr2.Equals("1"))
        {
            ZhenShu[0].isChecked = true;
            ZhenShu0(true);
        }
        else if (saveStr2.Equals("2"))
        {
            ZhenShu[1].isChecked = true;
            ZhenShu1(true);
        }
        else if (saveStr2.Equals("3"))
        {
            ZhenShu[2].isChecked = true;
            ZhenShu2(true);
        }

        // Only the checkbox and GameData.Bloom are restored here. The camera's MobileBloom
        // component is touched only in FanGuang.
        string saveStr3 = PlayerPrefs.GetString(SAVE_FANGUANG, "0");
        if (saveStr3.Equals("0"))
        {
            openLight.isChecked = false;
            GameData.Bloom = false;
        }
        else if (saveStr3.Equals("1"))
        {
            openLight.isChecked = true;
            GameData.Bloom = true;
        }
        else if (saveStr3.Equals("2"))
        {
            openLight.isChecked = false;
            GameData.Bloom = false;
        }
    }

    /// <summary>
    /// Face0, Face1 and Face2 apply quality levels 0, 3 and 5 and save codes "1", "2" and "3".
    /// Calls with false do nothing, so only the newly selected option acts.
    /// </summary>
    void Face0(bool value)
    {
        if (value)
        {
            QualitySettings.SetQualityLevel(0, false);
            PlayerPrefs.SetString(SAVE_HUAZHI, "1");
        }
    }

    void Face1(bool value)
    {
        if (value)
        {
            QualitySettings.SetQualityLevel(3, false);
            PlayerPrefs.SetString(SAVE_HUAZHI, "2");
        }
    }

    void Face2(bool value)
    {
        if (value)
        {
            QualitySettings.SetQualityLevel(5, false);
            PlayerPrefs.SetString(SAVE_HUAZHI, "3");
        }
    }

    /// <summary>
    /// ZhenShu0, ZhenShu1 and ZhenShu2 set the target frame rate to 30, 45 and 60 and save codes
    /// "1" to "3". Like the Face methods, they ignore false.
    /// </summary>
    void ZhenShu0(bool value)
    {
        if (value)
        {
            Application.targetFrameRate = 30;
            PlayerPrefs.SetString(SAVE_ZHENSHU, "1");
        }
    }

    void ZhenShu1(bool value)
    {
        if (value)
        {
            Application.targetFrameRate = 45;
            PlayerPrefs.SetString(SAVE_ZHENSHU, "2");
        }
    }

    void ZhenShu2(bool value)
    {
        if (value)
        {
            Application.targetFrameRate = 60;
            PlayerPrefs.SetString(SAVE_ZHENSHU, "3");
        }
    }

    /// <summary>
    /// Both branches keep the checkbox, GameData.Bloom and the saved code in step. Turning on adds
    /// MobileBloom to the main camera if it is missing and enables it. Turning off only disables an
    /// existing component and never adds one.
    /// </summary>
    void FanGuang(bool value)
    {
        if (value)
        {
            openLight.isChecked = true;
            GameData.Bloom = true;
            MobileBloom bl = Camera.main.gameObject.GetComponent<MobileBloom>();
            if (bl == null)
            {
                bl = Camera.main.gameObject.AddComponent<MobileBloom>();
            }
            bl.enabled = true;
            PlayerPrefs.SetString(SAVE_FANGUANG, "1");
        }
        else
        {
            openLight.isChecked = false;
            GameData.Bloom = false;
            MobileBloom bl = Camera.main.gameObject.GetComponent<MobileBloom>();
            if (bl != null)
            {
                bl.enabled = false;
            }
            PlayerPrefs.SetString(SAVE_FANGUANG, "2");
        }
    }

    /// <summary>
    /// Restores the defaults: quality index 1 (level 3), 30 fps and bloom off. This matches what
    /// InitFace applies when nothing is saved, except that bloom's "2" is written here.
    /// </summary>
    public void ButtonFaceInit()
    {
        HuaZhi[1].isChecked = true;
        Face1(true);
        ZhenShu[0].isChecked = true;
        ZhenShu0(true);
        openLight.isChecked = false;
        FanGuang(false);
    }

    /// <summary>
    /// Restores music and sound on or off first, then the volumes. MusicChange and SoundChange pass
    /// the checkbox state to AudioManager, so that state must already be set. A missing open key
    /// ("0") means on.
    /// </summary>
    public void InitMusic()
    {
        string saveStr0 = PlayerPrefs.GetString(SAVE_MUSIC_OPEN, "0");
        if (saveStr0.Equals("0"))
        {
            openMusic.isChecked = true;
            MusicOpen(true);
        }
        else if (saveStr0.Equals("1"))
        {
            openMusic.isChecked = true;
            MusicOpen(true);
        }
        else if (saveStr0.Equals("2"))
        {
            openMusic.isChecked = false;
            MusicOpen(false);
        }

        string saveStr1 = PlayerPrefs.GetString(SAVE_SOUND_OPEN, "0");
        if (saveStr1.Equals("0"))
        {
            openSound.isChecked = true;
            SoundOpen(true);
        }
        else if (saveStr1.Equals("1"))
        {
            openSound.isChecked = true;
            SoundOpen(true);
        }
        else if (saveStr1.Equals("2"))
        {
            openSound.isChecked = false;
            SoundOpen(false);
        }

        // "-1" marks a volume that was never saved. It falls back to 0.5, which MusicChange then
        // saves. If the stored string fails to parse, TryParse leaves value1 at 0, so the volume
        // becomes 0.
        string saveStr2 = PlayerPrefs.GetString(SAVE_MUSIC, "-1");
        if (saveStr2.Equals("-1"))
        {
            musicBox.gameObject.GetComponent<UISlider>().sliderValue = 0.5f;
            float value0 = musicBox.gameObject.GetComponent<UISlider>().sliderValue;
            MusicChange(value0);
        }
        else
        {
            float value1 = 0f;
            float.TryParse(saveStr2, out value1);
            musicBox.gameObject.GetComponent<UISlider>().sliderValue = value1;
            MusicChange(value1);
        }

        string saveStr3 = PlayerPrefs.GetString(SAVE_SOUND, "-1");
        if (saveStr3.Equals("-1"))
        {
            soundBox.gameObject.GetComponent<UISlider>().sliderValue = 0.5f;
            float value0 = soundBox.gameObject.GetComponent<UISlider>().sliderValue;
            SoundChange(value0);
        }
        else
        {
            float value1 = 0f;
            float.TryParse(saveStr3, out value1);
            soundBox.gameObject.GetComponent<UISlider>().sliderValue = value1;
            SoundChange(value1);
        }
    }

    /// <summary>
    /// Saves the level and forwards it with the current on or off checkbox, so a muted channel
    /// still keeps its level in storage.
    /// </summary>
    void MusicChange(float value)
    {
        PlayerPrefs.SetString(SAVE_MUSIC, value.ToString());
        AudioManager.Change(AudioManager.Control.Music, value, openMusic.isChecked);
    }

    void SoundChange(float value)
    {
        PlayerPrefs.SetString(SAVE_SOUND, value.ToString());
        AudioManager.Change(AudioManager.Control.Audio, value, openSound.isChecked);
    }

    /// <summary>
    /// Turning off disables the slider collider, greys the icon, disables the minus and plus
    /// buttons, saves "2" and sends the current slider value with false to AudioManager. Turning on
    /// reverses each step and saves "1".
    /// </summary>
    void MusicOpen(bool value)
    {
        if (value == true)
        {
            musicBox.enabled = true;
            musicImg.color = ImageButton.normalColor;
            musicDel.isEnabled = true;
            musicAdd.isEnabled = true;
            PlayerPrefs.SetString(SAVE_MUSIC_OPEN, "1");
            AudioManager.Change(AudioManager.Control.MusicToggle, musicBox.gameObject.GetComponent<UISlider>().sliderValue, true);
        }
        else
        {
            musicBox.enabled = false;
            musicImg.color = ImageButton.disabledColor;
            musicDel.isEnabled = false;
            musicAdd.isEnabled = false;
            PlayerPrefs.SetString(SAVE_MUSIC_OPEN, "2");
            AudioManager.Change(AudioManager.Control.MusicToggle, musicBox.gameObject.GetComponent<UISlider>().sliderValue, false);
        }
    }

    /// <summary>
    /// Works the same way as MusicOpen, for the sound slider, icon, buttons and key.
    /// </summary>
    void SoundOpen(bool value)
    {
        if (value == true)
        {
            soundBox.enabled = true;
            soundImg.color = ImageButton.normalColor;
            soundDel.isEnabled = true;
            soundAdd.isEnabled = true;
            PlayerPrefs.SetString(SAVE_SOUND_OPEN, "1");
            AudioManager.Change(AudioManager.Control.AudioToggle, soundBox.gameObject.GetComponent<UISlider>().sliderValue, true);
        }
        else
        {
            soundBox.enabled = false;
            soundImg.color = ImageButton.disabledColor;
            soundDel.isEnabled = false;
            soundAdd.isEnabled = false;
            PlayerPrefs.SetString(SAVE_SOUND_OPEN, "2");
            AudioManager.Change(AudioManager.Control.AudioToggle, soundBox.gameObject.GetComponent<UISlider>().sliderValue, false);
        }
    }

    /// <summary>
    /// Sets both volumes to 0.5 before switching both channels on, so the MusicOpen and SoundOpen
    /// calls forward 0.5 to AudioManager.
    /// </summary>
    public void ButtonMusicInit()
    {
        musicBox.gameObject.GetComponent<UISlider>().sliderValue = 0.5f;
        MusicChange(0.5f);
        soundBox.gameObject.GetComponent<UISlider>().sliderValue = 0.5f;
        SoundChange(0.5f);

        openMusic.isChecked = true;
        MusicOpen(true);
        openSound.isChecked = true;
        SoundOpen(true);
    }

    /// <summary>
    /// Steps down by 0.2 and clamps at 0. For example, 0.5 becomes 0.3, and 0.1 becomes 0 because
    /// 0.1 minus 0.2 is at most 0. The clamped slider value is then saved and sent.
    /// </summary>
    public void ButtonMusicDel()
    {
        float value = musicBox.gameObject.GetComponent<UISlider>().sliderValue;
        if (value - 0.2f <= 0)
        {
            musicBox.gameObject.GetComponent<UISlider>().sliderValue = 0;
        }
        else
        {
            musicBox.gameObject.GetComponent<UISlider>().sliderValue = value - 0.2f;
        }

        MusicChange(musicBox.gameObject.GetComponent<UISlider>().sliderValue);
    }

    /// <summary>
    /// Steps up by 0.2 and clamps at 1. For example, 0.5 becomes 0.7, and 0.9 becomes 1.
    /// </summary>
    public void ButtonMusicAdd()
    {
        float value = musicBox.gameObject.GetComponent<UISlider>().sliderValue;
        if (value + 0.2f >= 1)
        {
            musicBox.gameObject.GetComponent<UISlider>().sliderValue = 1;
        }
        else
        {
            musicBox.gameObject.GetComponent<UISlider>().sliderValue = value + 0.2f;
        }

        MusicChange(musicBox.gameObject.GetComponent<UISlider>().sliderValue);
    }

    /// <summary>
    /// Works like ButtonMusicDel, on the sound slider.
    /// </summary>
    public void ButtonSoundDel()
    {
        float value = soundBox.gameObject.GetComponent<UISlider>().sliderValue;
        if (value - 0.2f <= 0)
        {
            soundBox.gameObject.GetComponent<UISlider>().sliderValue = 0;
        }
        else
        {
            soundBox.gameObject.GetComponent<UISlider>().sliderValue = value - 0.2f;
        }

        SoundChange(soundBox.gameObject.GetComponent<UISlider>().sliderValue);
    }

    /// <summary>
    /// Works like ButtonMusicAdd, on the sound slider.
    /// </summary>
    public void ButtonSoundAdd()
    {
        float value = soundBox.gameObject.GetComponent<UISlider>().sliderValue;
        if (value + 0.2f >= 1)
        {
            soundBox.gameObject.GetComponent<UISlider>().sliderValue = 1;
        }
        else
        {
            soundBox.gameObject.GetComponent<UISlider>().sliderValue = value + 0.2f;
        }

        SoundChange(soundBox.gameObject.GetComponent<UISlider>().sliderValue);
    }

    /// <summary>
    /// Posts a GameState message that asks for the Login state, then calls the native SDK command
    /// "Logout" with the single argument shown.
    /// </summary>
    public void ButtonSystemBack()
    {
        GControl.AddMessage(GControl.GEvent.GameState, 0, GControl.gameState.Login);
        SDKInterface.CallJavaCommand("Logout", new string[] { "A" });
    }

    public void ButtonSystemExit()
    {
        Application.Quit();
    }
}
