/*
 * Holds the cup configurations in a static list, saves and loads it as a binary file, and mirrors
 * each entry onto a tournament view by position. InitializeCupFeatures fills the list by loading
 * the saved file or by building and saving seven defaults, then draws the views. Lookups,
 * replacement and unlocking all work on that shared list, and unlocking spends currency through
 * PlayerStatisticsHandler before saving. A world-cup configuration built in Awake is the fallback
 * when a lookup finds nothing. CompetitionFeatures, defined here too, is the serializable base for
 * team names, difficulty and reward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentsStorage : MonoBehaviour
{
    public static TournamentsStorage Instance;

    [SerializeField] private Sprite
        _goldResultIcon,
        _silverResultIcon,
        _noneResultIcon;

    [SerializeField] private TournamentView[] _tournamentViews;

    /// <summary>
    /// Null until InitializeCupFeatures loads or creates it; its order must match _tournamentViews.
    /// </summary>
    public static List<CupFeatures> CupFeaturesList;

    private const string CupsDataFileName = "/Cup_features.binary";

    private const string LeagesDataFileName = "/leage_features.binary";

    /// <summary>
    /// Stays false unless LoadCupFeatures read a non-null list, which is what makes
    /// InitializeCupFeatures rebuild the defaults.
    /// </summary>
    private bool _loadIsSuccessful;

    private static CupFeatures TEMP_worldCupCupFeatures;


    private void Awake()
    {
        // Each Awake overwrites Instance, so the most recently awakened storage is the one others
        // reach.
        Instance = this;

        TEMP_InitializeWorldCupMode();
    }

    private void TEMP_InitializeWorldCupMode()
    {
        // Its numbers equal the SemiPro defaults except for type, team list and a reward of 1000
        // instead of 750.
        TEMP_worldCupCupFeatures = new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.WorldCup,
            CompetitionTeams = GetTeamsList(Tournament.WorldCup),
            IsUnlocked = true,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 0,
            Reward = 1000,
            TeamDifficultyFactor = 2.4f,
            HalfLevelMaximum = 0.2f
        };
    }

    public static CupFeatures GetCupFeatures(Tournament tournamentType)
    {
        // Exists and Find both match the first entry of the given type; when the list is null or
        // lacks the type, the world-cup fallback is returned.
        if (CupFeaturesList!=null && CupFeaturesList.Exists(v => v.TournamentType == tournamentType))
        {
            return CupFeaturesList.Find(v => v.TournamentType == tournamentType);
        }
        return TEMP_worldCupCupFeatures;
    }

    public void SetCupFeature(CupFeatures cupFeatures)
    {
        // Before initialization there is nothing to replace, so the call does nothing.
        if (CupFeaturesList == null) return;
        int index = CupFeaturesList.FindIndex(v => v.TournamentType == cupFeatures.TournamentType);
        if (index == -1)
        {
            Debug.LogWarning("No such tournament in list!");
            return;
        }
        // Replaces the entry in place, keeping list order and thus the pairing with views, then
        // writes the file.
        CupFeaturesList[index] = cupFeatures;
        SaveCupFeatures();
    }

    public void UnlockCupFeature(int tournamentNumber)
    {
        // tournamentNumber is compared with the enum's integer value, not with the list position.
        int index = CupFeaturesList.FindIndex(v => (int)v.TournamentType == tournamentNumber);
        // Example: price 500 with 600 currency unlocks and leaves 100 by adding the negated price;
        // with 400 nothing changes, yet views are refreshed and the list saved either way.
        if (CupFeaturesList[index].PriceToUnlock <= PlayerStatisticsHandler.GetCurrencyCount())
        {
            CupFeaturesList[index].IsUnlocked = true;
            PlayerStatisticsHandler.IncrementCurrencyCount(-CupFeaturesList[index].PriceToUnlock);
        }
        InitializeTournamentViews();
        SaveCupFeatures();
    }

    public bool CanBeUnlocked(int tournamentNumber)
    {
        var index = CupFeaturesList.FindIndex(v => (int)v.TournamentType == tournamentNumber);
        // Asks PlayerStatisticsHandler about the entry's price and changes nothing.
        return PlayerStatisticsHandler.HasEnoughCurrencyCount(CupFeaturesList[index].PriceToUnlock);
    } 

    public void InitializeCupFeatures()
    {
        // With no file, _loadIsSuccessful keeps its false default, so the next branch creates the
        // defaults.
        if (DataExists())
        {
            LoadCupFeatures();
        }

        if (!_loadIsSuccessful)
        {
            // Defaults are saved at once so the next run loads them instead of rebuilding.
            CreateCupFeaturesList();
            SaveCupFeatures();
        }

        InitializeTournamentViews();
    }

    /// <summary>
    /// Builds seven entries from Amateur to Legend with rising price and reward; only Amateur
    /// starts unlocked at price 0. This order is the order views are matched against.
    /// </summary>
    private void CreateCupFeaturesList()
    {
        var cupFeaturesList = new List<CupFeatures>();

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 4,
            MaxTeamLevel = 1,
            PlayOffStagesCount = 3,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.Amateur,
            CompetitionTeams = GetTeamsList(Tournament.Amateur),
            IsUnlocked = true,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 0,
            Reward = 100,
            TeamDifficultyFactor = 3f,
            HalfLevelMaximum = 0.1f
        });

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 4,
            MaxTeamLevel = 1,
            PlayOffStagesCount = 3,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.Advanced,
            CompetitionTeams = GetTeamsList(Tournament.Advanced),
            IsUnlocked = false,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 100,
            Reward = 150,
            TeamDifficultyFactor = 2.8f,
            HalfLevelMaximum = 0.15f
        });

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.SemiPro,
            CompetitionTeams = GetTeamsList(Tournament.SemiPro),
            IsUnlocked = false,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 500,
            Reward = 750,
            TeamDifficultyFactor = 2.4f,
            HalfLevelMaximum = 0.2f
        });

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.Pro,
            CompetitionTeams = GetTeamsList(Tournament.Pro),
            IsUnlocked = false,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 1000,
            Reward = 1500,
            TeamDifficultyFactor = 2f,
            HalfLevelMaximum = 0.25f
        });

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.Star,
            CompetitionTeams = GetTeamsList(Tournament.Star),
            IsUnlocked = false,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 2000,
            Reward = 3000,
            TeamDifficultyFactor = 2f,
            HalfLevelMaximum = 0.28f
        });

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.SuperStar,
            CompetitionTeams = GetTeamsList(Tournament.SuperStar),
            IsUnlocked = false,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 6000,
            Reward = 10000,
            TeamDifficultyFactor = 2f,
            HalfLevelMaximum = 0.4f
        });

        cupFeaturesList.Add(new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.Legend,
            CompetitionTeams = GetTeamsList(Tournament.Legend),
            IsUnlocked = false,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 25000,
            Reward = 50000,
            TeamDifficultyFactor = 1.8f,
            HalfLevelMaximum = 0.5f
        });

        CupFeaturesList = cupFeaturesList;
    }

    public void InitializeTournamentViews()
    {
        // Views pair with entries by index, so a count mismatch logs an error and leaves every
        // view untouched.
        if (CupFeaturesList.Count != _tournamentViews.Length)
        {
            Debug.LogError("Invalid arrays!");
            return;
        }

        for (var i = 0; i < _tournamentViews.Length; i++)
        {
            InitializeTournamentView(_tournamentViews[i], CupFeaturesList[i]);
        }
    }

    private void InitializeTournamentView(TournamentView tournamentView, CupFeatures cupFeatures)
    {
        // Title is the enum name in capitals, e.g. Tournament.SemiPro shows as SEMIPRO.
        tournamentView.SetTitle(cupFeatures.TournamentType.ToString().ToUpper());
        tournamentView.SetPrice(cupFeatures.PriceToUnlock);
        tournamentView.SetReward(cupFeatures.Reward);
        tournamentView.SetResultIcon(GetResultIcon(cupFeatures.LasTournamentResult));
        tournamentView.SetLockedPanelActive(!cupFeatures.IsUnlocked);
        tournamentView.SetPlayButtonState(cupFeatures.IsUnlocked);
        tournamentView.SetUnlockButtonState(!cupFeatures.IsUnlocked);
    }

    private Sprite GetResultIcon(TournamentResult tournamentResult)
    {
        switch (tournamentResult)
        {
            case TournamentResult.Gold:
                return _goldResultIcon;
            case TournamentResult.Silver:
                return _silverResultIcon;
            case TournamentResult.None:
                return _noneResultIcon;
            default:
                // Results other than Gold, Silver and None throw here, which stops
                // InitializeTournamentViews mid-loop.
                throw new ArgumentOutOfRangeException("tournamentResult", tournamentResult, null);
        }
    }

    private void SaveCupFeatures()
    {
        // Writes the whole static list under the cups file name.
        DataManagingUtility<List<CupFeatures>>.SaveDataWithBinarryFormatter(CupFeaturesList, CupsDataFileName);
    }

    private void LoadCupFeatures()
    {
        CupFeaturesList = DataManagingUtility<List<CupFeatures>>.LoadDataWithBinarryFormatter(CupsDataFileName);
        _loadIsSuccessful = CupFeaturesList != null;
    }

    public void DeleteData()
    {
        // Only the saved data is targeted; the list in memory and the views are not touched.
        DataManagingUtility<List<CupFeatures>>.ClearData(CupsDataFileName);
    }

    private bool DataExists()
    {
        return DataManagingUtility<List<CupFeatures>>.DataExists(CupsDataFileName);
    }

    private static string[] GetTeamsList(Tournament tournamentType)
    {
        // Each tournament reads a Resources text asset named after its enum value, split the same
        // way as the friendly team list.
        var teamsList = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>($"TournamentTeamsList/{tournamentType}").text;
        return teamsList.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.None);
    }
}

/// <summary>
/// Serializable base that FriendlyMatchFeatures extends.
/// </summary>
[Serializable]
public abstract class CompetitionFeatures
{
    public Tournament TournamentType;

    public string[] CompetitionTeams;

    public float TeamDifficultyFactor;
    
    public float HalfLevelMaximum;

    public int Reward;

    protected CompetitionFeatures() {}

    /// <summary>
    /// Copies only the team list and the two difficulty values; the array is shared by reference,
    /// and TournamentType and Reward keep their defaults.
    /// </summary>
    protected CompetitionFeatures(CompetitionFeatures competitionFeatures)
    {
        CompetitionTeams = competitionFeatures.CompetitionTeams;
        TeamDifficultyFactor = competitionFeatures.TeamDifficultyFactor;
        HalfLevelMaximum = competitionFeatures.HalfLevelMaximum;
    }

    /// <summary>
    /// Counts array entries, so empty names left by the split are included; a null CompetitionTeams
    /// throws.
    /// </summary>
    public int TeamsCount { get { return CompetitionTeams.Length; } }
}
