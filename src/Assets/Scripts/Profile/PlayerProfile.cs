/*
 * Static store of player progress backed by PlayerPrefs: current and best score, chosen skin,
 * agreement flags, visit-streak counters and a last-played time. The static constructor runs Init
 * on first use. Init loads the visit and time fields and then calls UpdateData, which resets the
 * session score and reloads the best score and skin. The visit-streak and last-played setters call
 * PlayerPrefs.Save immediately, while score and skin writes do not call Save themselves. Streak
 * milestones are one-way flags that also send a statistics event.
 */
using System;
using UnityEngine;

public static class PlayerProfile
{
    /// <summary>
    /// One-shot listeners: the ShownAgreement setter invokes them once and then clears the
    /// delegate.
    /// </summary>
    public static Action OnShownAgreementChange;

    private const string bestPlayerScoreKey = "Best_Player_Score";
    private const string gameSkinTypeKey = "Game_Skin_Type";
    private const string applyAgreementKey = "Apply_Agreement";
    private const string shownAgreementKey = "Shown_Agreement";


    private static int playerScore;
    private static int bestPlayerScore;
    private static eGameSkinType gameSkinType;

    public static int RewardedAdsCountShown;
    public static int RewardedAdsCountFailed;

    private static int _visitDayByDayCount;
    private static DateTime _visitDayByDayTime;
    private static bool _visitDayByDayThreeDays;
    private static bool _visitDayByDayFiveDays;

    private static DateTime _lastTimeGrabHourBonus;
    private static DateTime _lastTimeGrabDailyBonus;

    private static DateTime _lastTimePlayed;
    private static DateTime _serverTime;

    static PlayerProfile()
    {
        Init();
    }

    public static int PlayerScore => playerScore;

    public static int BestPlayerScore => bestPlayerScore;

    public static eGameSkinType GameSkinType => gameSkinType;

    public static bool ApplyAgreement
    {
        // Stored as 1 or 0; a missing key reads as false.
        get => PlayerPrefs.GetInt(applyAgreementKey, 0) == 1;
        set => PlayerPrefs.SetInt(applyAgreementKey, value ? 1 : 0);
    }

    public static bool ShownAgreement
    {
        get => PlayerPrefs.GetInt(shownAgreementKey, 0) == 1;
        set
        {
            PlayerPrefs.SetInt(shownAgreementKey, value ? 1 : 0);
            if (OnShownAgreementChange != null)
            {
                OnShownAgreementChange();
                OnShownAgreementChange = null;
            }
        }
    }

    public static DateTime LastTimePlayed => _lastTimePlayed;

    public static DateTime VisitDayByDayTime
    {
        get => _visitDayByDayTime;
        set
        {
            _visitDayByDayTime = value;
            PlayerPrefs.SetString("VisitDayByDayTime", _visitDayByDayTime.ToBinary().ToString());
            PlayerPrefs.Save();
        }
    }

    public static int VisitDayByDayCount
    {
        get => _visitDayByDayCount;
        set
        {
            _visitDayByDayCount = value;
            PlayerPrefs.SetInt("VisitDayByDayCount", _visitDayByDayCount);
            PlayerPrefs.Save();
        }
    }

    public static bool VisitDayByDayThreeDays
    {
        get => _visitDayByDayThreeDays;
        set
        {
            // Once the flag is true, further sets are ignored, so the value is written and the
            // event sent only while it is still false.
            if (_visitDayByDayThreeDays == false)
            {
                _visitDayByDayThreeDays = value;
                PlayerPrefs.SetInt("VisitDayByDayThreeDays", BoolToInt(_visitDayByDayThreeDays));
                PlayerPrefs.Save();

                //send log
                StatisticsEventsController.SendVisitDayByDayThreeDays();
            }
        }
    }

    public static bool VisitDayByDayFiveDays
    {
        get => _visitDayByDayFiveDays;
        set
        {
            if (_visitDayByDayFiveDays == false)
            {
                _visitDayByDayFiveDays = value;
                PlayerPrefs.SetInt("VisitDayByDayFiveDays", BoolToInt(_visitDayByDayFiveDays));
                PlayerPrefs.Save();

                //send log
                StatisticsEventsController.SendVisitDayByDayFiveDays();
            }
        }
    }

    public static void SaveLastTimePlayed(DateTime time)
    {
        _lastTimePlayed = time;
        PlayerPrefs.SetString("LastTimePlayed", _lastTimePlayed.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public static void Init()
    {
        _visitDayByDayCount = PlayerPrefs.GetInt("VisitDayByDayCount", 1);
        // Assigned through the property so the value is written back and saved. On first run there
        // is no stored value, so the current UTC time becomes the streak start.
        VisitDayByDayTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("VisitDayByDayTime", DateTime.UtcNow.ToBinary().ToString())));
        _visitDayByDayThreeDays = IntToBool(PlayerPrefs.GetInt("VisitDayByDayThreeDays", 0));
        _visitDayByDayFiveDays = IntToBool(PlayerPrefs.GetInt("VisitDayByDayFiveDays", 0));
        // A missing key yields "0", and FromBinary(0) is DateTime.MinValue.
        _lastTimePlayed = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastTimePlayed", "0")));

        UpdateData();

    }

    public static void UpdateData()
    {
        // The session score always restarts from zero; only the best score and skin come from
        // storage.
        playerScore = 0;
        bestPlayerScore = PlayerPrefs.GetInt(bestPlayerScoreKey, 0);
        gameSkinType = (eGameSkinType)PlayerPrefs.GetInt(gameSkinTypeKey, 0);
    }

    private static void SetPlayerScore(int playerScoreValue)
    {
        playerScore = playerScoreValue;
        // Only the stored best score is raised here. The bestPlayerScore field keeps its loaded
        // value until UpdateData runs, while GetBestPlayerScoreFromPlayerPrefs reads the stored
        // one directly.
        if (playerScore > bestPlayerScore)
        {
            PlayerPrefs.SetInt(bestPlayerScoreKey, playerScore);
        }
    }

    public static int GetBestPlayerScoreFromPlayerPrefs()
    {
        return PlayerPrefs.GetInt(bestPlayerScoreKey, 0);
    }

    public static void SetGameSkinType(eGameSkinType value)
    {
        gameSkinType = value;
        PlayerPrefs.SetInt(gameSkinTypeKey, (int)value);
    }

    public static void EditPlayerScore(int deltaValue)
    {
        // Adds a delta (a score of 40 with delta 15 becomes 55), then checks it against the best
        // score.
        SetPlayerScore(playerScore + deltaValue);
    }

    public static int BoolToInt(this bool _this)
    {
        return _this ? 1 : 0;
    }

    public static bool IntToBool(this int _this)
    {
        // Any positive number is true; zero and negatives are false.
        return _this > 0;
    }
}
