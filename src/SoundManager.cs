/*
 * A singleton that plays sound effects and the game BGM and keeps both switches saved. Awake
 * builds one child AudioSource per clip in _seClips, so SeDataIndex values must follow the clip
 * order, and Start loads the saved switches. The static helpers reach the sources through
 * Instance, so they need the singleton alive. Coin sounds rotate over five clips, so quick repeats
 * play on separate sources.
 */
using UnityEngine;
using System;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{

    [SerializeField] private AudioClip[] _seClips;
    public AudioSource GameBgm;
    private static AudioSource[] SeSource { get { return Instance._seSource; } }
    private AudioSource[] _seSource;

    private bool _enableBgm = true;
    public static bool EnableBgm { get { return Instance._enableBgm; } private set { Instance._enableBgm = value; } }
    private bool _enableSe = true;
    public static bool EnableSe { get { return Instance._enableSe; } private set { Instance._enableSe = value; } }
    private const int COIN_SOUND_LENGTH = 5;
    private static int coinCounter = 0;
    private void Awake()
    {
        // Only the instance that passes CheckInstance builds its sources.
        if (CheckInstance())
        {
            InitSe();
        }
    }

    // Use this for initialization
    void Start()
    {
        SetSetting();
    }
    public void SetSetting()
    {
        _enableBgm = DataManager.LoadBgmEnabled();
        _enableSe = DataManager.LoadSeEnabled();
    }

    /// <summary>
    /// SE音源作成
    /// </summary>
    private void InitSe()
    {
        _seSource = new AudioSource[_seClips.Length];
        for (int i = 0; i < _seSource.Length;i++)
        {
            var obj = new GameObject("SeSource_" + i.ToString());
            obj.transform.parent = transform;
            _seSource[i] = obj.AddComponent<AudioSource>();
            _seSource[i].loop = false;
            _seSource[i].playOnAwake = false;
            SeSource[i].volume = 0.7f;
            _seSource[i].clip = _seClips[i];

        }

    }

    /// <summary>
    /// This sets both flags to off and then toggles them, which leaves BGM and SE on, starts the
    /// BGM and saves both. SoundOff does the reverse and stops the BGM.
    /// </summary>
    public void SoundOn()
    {
        _enableBgm = false;
        _enableSe = false;
        toggleBGM();
        toggleSE();
    }
    public void SoundOff()
    {
        _enableBgm = true;
        _enableSe = true;
        toggleBGM();
        toggleSE();
    }

    public void toggleBGM()
    {
        if (_enableBgm)
        {
            _enableBgm = false;
            GameBgm.Stop();
        }
        else
        {
            _enableBgm = true;
            onGameBgm();
        }

        // The new state is saved on every toggle, so SetSetting can read it back later.
        DataManager.SetBgmEnabled(_enableBgm);
    }

    /// <summary>
    /// 効果音切り替え
    /// </summary>
    public void toggleSE()
    {
        if (_enableSe)
        {
            _enableSe = false;
        }
        else
        {
            _enableSe = true;
        }
        DataManager.SetSeEnabled(_enableSe);
    }

    public void onGameBgm()
    {
        // This does nothing while BGM is off, and it skips Play when the track is already playing,
        // so the track is not restarted.
        if (!_enableBgm) return;

        if (!GameBgm.isPlaying)
        {
            GameBgm.Play();
        }
    }

    #region 再生

    /// <summary>
    /// 効果音再生
    /// </summary>
    public static void SeOut(SeDataIndex id)
    {
        if (!EnableSe)
        {
            return;
        }
        // A null source array throws here. The array is then rebuilt, and the current sound is
        // dropped rather than retried.
        try
        {
            SeSource[(int)id].Play();
        }
        catch (NullReferenceException e)
        {
            Debug.Log(e);
            SoundManager.Instance.InitSe();
        }
    }
    public static void SeStop(SeDataIndex id)
    {
        if (!EnableSe)
        {
            return;
        }
        SeSource[(int)id].Stop();
    }

    #endregion

    public static void SeApplause()
    {
        SeOut(SeDataIndex.APPLAUSE);
    }

    public static void SeDecide()
    {
        SeOut(SeDataIndex.BUTTON);
    }

    public static void SeCancel()
    {
        SeOut(SeDataIndex.CANCEL);
    }
    public static void SeSlide()
    {
        SeOut(SeDataIndex.SLIDE);
    }

    public static void SeSplash()
    {
        SeOut(SeDataIndex.SPLASH);
    }

    public static void SeCoin()
    {
        // coinCounter is static and shared by all callers. Values 0 to 4 pick COIN to COIN4, so
        // six calls play COIN, COIN1, COIN2, COIN3, COIN4, then COIN again.
        switch (coinCounter)
        {
            case 0:
                SeOut(SeDataIndex.COIN);
                break;
            case 1:
                SeOut(SeDataIndex.COIN1);
                break;
            case 2:
                SeOut(SeDataIndex.COIN2);
                break;
            case 3:
                SeOut(SeDataIndex.COIN3);
                break;
            default:
                SeOut(SeDataIndex.COIN4);
                break;
        }
        coinCounter++;
        // The counter resets at COIN_SOUND_LENGTH, which is 5, so the default branch only ever
        // sees 4.
        if (coinCounter == COIN_SOUND_LENGTH)
        {
            coinCounter = 0;
        }

    }
}
