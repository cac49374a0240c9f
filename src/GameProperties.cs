/*
 * Holds the player's session and progress values as one shared object, created lazily on first use
 * of instance. Some properties persist through PlayerPrefs: the constructor loads email, device
 * ID, friend referral code, free spins and frenzy bar and passes them through their setters, which
 * write them straight back, so the defaults are stored on the first run. The maximum meteorite HP
 * lives only in PlayerPrefs; every other value stays in memory and resets on each launch.
 */
using UnityEngine;

public class GameProperties
{

    /// <summary>
    /// The constructor also assigns this, so any later new GameProperties() replaces the shared
    /// instance.
    /// </summary>
    public static GameProperties _instance;

    private string _userEmail;
    private int _claims;
    private float _timeUntilUnlock;
    private string _facebookLink;
    private string _referalCode;
    private string _referalCodeFriend;
    private bool _isBlacklisted;
    private int _freeSpins;
    private bool _meteoriteState;
    private int _meteoriteHP;
    private float _meteoriteTime;
    private int _meteoritePrize;
    private string _meteoriteServerID;
    private string _deviceID;
    private float _frenzyBar;
    private bool _inFrenzyMode;

    public GameProperties()
    {
        _instance = this;
        this.userEmail = PlayerPrefs.GetString("user_email", string.Empty);
        // Falls back to the hardware identifier; going through the setter stores it, so later runs
        // read the saved value.
        this.deviceID = PlayerPrefs.GetString("device_id", SystemInfo.deviceUniqueIdentifier);
        this.referalCodeFriend = PlayerPrefs.GetString("ref_code_friend", "default_ref_code_friend");
        // A first run starts with 3 free spins, and that 3 is saved immediately.
        this.freeSpins = PlayerPrefs.GetInt("free_spins", 3);
        // Defaults to 0 when nothing is stored.
        this.frenzyBar = PlayerPrefs.GetFloat("frenzy_bar");
        // Frenzy mode is only derived here: a saved bar of exactly 1 restarts in frenzy mode,
        // while 0.99 does not. The inFrenzyMode setter does not persist anything.
        this.inFrenzyMode = this.frenzyBar == 1;
    }

    public static GameProperties instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameProperties();
            }

            return _instance;
        }
    }

    public string userEmail
    {
        get
        {
            return _userEmail;
        }
        set
        {
            _userEmail = value;
            // Writing an empty string still creates the key, so PlayerPrefs.HasKey alone cannot
            // tell whether a user has logged in.
            PlayerPrefs.SetString("user_email", value);
        }
    }

    public string deviceID
    {
        get { return _deviceID; }
        set 
        { 
            _deviceID = value;
            PlayerPrefs.SetString("device_id", value);
        }
    }

    public int claims
    {
        get
        {
            return _claims;
        }
        set
        {
            _claims = value;
        }
    }

    public float timeUntilUnlock
    {
        get
        {
            return _timeUntilUnlock;
        }
        set
        {
            _timeUntilUnlock = value;
        }
    }

    public bool isBlacklisted
    {
        get
        {
            return _isBlacklisted;
        }
        set
        {
            _isBlacklisted = value;
        }
    }

    public string facebookLink
    {
        get
        {
            return _facebookLink;
        }
        set
        {
            _facebookLink = value;
        }
    }

    public string referalCode
    {
        get
        {
            return _referalCode;
        }
        set
        {
            _referalCode = value;
        }
    }

    public string referalCodeFriend
    {
        get
        {
            return _referalCodeFriend;
        }
        set
        {
            _referalCodeFriend = value;
            PlayerPrefs.SetString("ref_code_friend", value);
        }
    }

    public int freeSpins
    {
        get
        {
            return _freeSpins;
        }
        set
        {
            _freeSpins = value;
            PlayerPrefs.SetInt("free_spins", value);
        }
    }

    public bool meteoriteState
    {
        get
        {
            return _meteoriteState;
        }
        set
        {
            _meteoriteState = value;
        }
    }

    /// <summary>
    /// There is no backing field: each read and write goes to PlayerPrefs, and a read before any
    /// write returns 0.
    /// </summary>
    public int maxMeteoriteHP
    {
        get
        {
            return PlayerPrefs.GetInt("max_meteorite_hp");
        }
        set
        {
            PlayerPrefs.SetInt("max_meteorite_hp", value);
        }
    }  

    public int meteoriteHP
    {
        get
        {
            return _meteoriteHP;
        }
        set
        {
            _meteoriteHP = value;
        }
    }

    public int meteoritePrize
    {
        get
        {
            return _meteoritePrize;
        }
        set
        {
            _meteoritePrize = value;
        }
    }


    public float meteoriteTime
    {
        get
        {
            return _meteoriteTime;
        }
        set
        {
            _meteoriteTime = value;
        }
    }

    public string meteoriteServerID
    {
        get
        {
            return _meteoriteServerID;
        }
        set
        {
            _meteoriteServerID = value;
        }
    }

    public float frenzyBar
    {
        get
        {
            return _frenzyBar;
        }
        set
        {
            _frenzyBar = value;
            // Saved on every assignment, so the frenzy state survives a restart through the check
            // in the constructor.
            PlayerPrefs.SetFloat("frenzy_bar", _frenzyBar);
        }
    }

    public bool inFrenzyMode
    {
        get
        {
            return _inFrenzyMode;
        }
        set
        {
            _inFrenzyMode = value;
        }
    }
}
