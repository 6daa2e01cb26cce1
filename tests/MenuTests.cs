/*
 * Plays the game's menu, league, friendly, store, achievement, sound and scroll features as a
 * player would, and checks the outcome. Each test builds a fresh TestGame, which gives a new data
 * folder and random seed 1, and drives it with text commands through Run. It then checks the
 * resulting screen dump, private fields read by reflection, and the static player statistics.
 * Restart reopens the same data folder, so tests that restart show which values are stored and
 * read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu's modes and services through the menu scene as the player builds it.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// The command sequence that opens a new league with BRA as the user's team, ending on the
    /// league main screen. Three tests replay it in this order.
    /// </summary>
    private static readonly string[] StartLeage =
    {
        "call GameManager.GoToLeageSelection", "call GameManager.OnGameModeChosen Leage", "call GameManager.ActivateCurrentGameMode",
        "call Leage.InitializeCompetition", "call Leage.SelectUserTeam BRA", "call GameManager.StartNewLeage"
    };

    /// <summary>
    /// Reads the private league table and returns its Teams array. The tests use its order as the
    /// standings, so index 0 is first place.
    /// </summary>
    private static TeamModel[] Table()
    {
        return ((Group<TeamModel>)TestGame.Field(Leage.Instance, "_leageTable")).Teams;
    }

    /// <summary>
    /// The user's match of the current tour ends with the user's result, as the end of a match leaves it.
    /// </summary>
    private static string PlayTour(TestGame game, MatchResult userResult)
    {
        // userResult is given from the user's side. When the user plays away, it is reversed
        // before saving, so the stored result always fits the home/guest order. It then returns to
        // the menu and waits a second. The joined command output is returned.
        var home = Leage.Instance.CurrentUserMatch.HomeTeam == Leage.Instance.UserTeamModel;
        return game.Run("call Leage.SaveCurrentMatchResult " + (home ? userResult : Match<TeamModel>.ReverseMatchResult(userResult)),
            "call GameManager.BackToMenu", "wait 1");
    }

    [Fact]
    public void StartCreatesStatisticsAndReadsThemBack()
    {
        // A new data folder starts with 0 coins. After adding 30 and restarting on the same
        // folder, the count is 30, so the currency is saved and read back.
        using (var game = new TestGame())
        {
            Assert.Contains("screen: UIController/_startScreen", game.Run("screen"));
            Assert.Equal(0, PlayerStatisticsHandler.GetCurrencyCount());
            PlayerStatisticsHandler.IncrementCurrencyCount(30);
            game.Restart();
            Assert.Equal(30, PlayerStatisticsHandler.GetCurrencyCount());
        }
    }

    [Fact]
    public void CupListUnlocksOnlyWithEnoughCoins()
    {
        using (var game = new TestGame())
        {
            // Cup 1 costs 100 coins and shows the lock panel. With 0 coins, CanBeUnlocked reports
            // False, and the unlock call changes neither the cup nor the coins.
            var screen = game.Run("call GameManager.GoToCupSelection", "screen");
            Assert.Contains("_tournamentViews[0]/_title: AMATEUR", screen);
            Assert.Contains("_tournamentViews[1]/_priceToUnlock: 100", screen);
            Assert.Contains("_tournamentViews[1]/_lockedPanel [Lock]", screen);
            Assert.Equal("False", game.Run("call TournamentsStorage.CanBeUnlocked 1"));
            game.Run("call TournamentsStorage.UnlockCupFeature 1");
            Assert.False(TournamentsStorage.CupFeaturesList[1].IsUnlocked);
            Assert.Equal(0, PlayerStatisticsHandler.GetCurrencyCount());
            // With 150 coins, unlocking cup 1 takes its price of 100 and leaves 50. After a
            // restart cup 1 is still unlocked while cup 2 stays locked.
            PlayerStatisticsHandler.IncrementCurrencyCount(150);
            Assert.Equal("True", game.Run("call TournamentsStorage.CanBeUnlocked 1"));
            game.Run("call TournamentsStorage.UnlockCupFeature 1");
            Assert.Equal(50, PlayerStatisticsHandler.GetCurrencyCount());
            game.Restart();
            game.Run("call GameManager.GoToCupSelection");
            Assert.True(TournamentsStorage.CupFeaturesList[1].IsUnlocked);
            Assert.False(TournamentsStorage.CupFeaturesList[2].IsUnlocked);
        }
    }

    [Fact]
    public void LeageSimulatesATourAndContinues()
    {
        using (var game = new TestGame())
        {
            var screen = game.Run(StartLeage.Append("screen").ToArray());
            Assert.Contains("screen: UIController/_leageMainScreen", screen);
            Assert.Contains("_matchDayNumberHolder: 1", screen);
            var changeTeam = (Button)TestGame.Field(UIController.Instance, "_leageChangeTeamButton");
            Assert.True(changeTeam.gameObject.activeSelf);
            // Seven tours. The table checked on day 1 holds 8 teams, so this plays the whole
            // league.
            for (var day = 1; day <= 7; day++)
            {
                screen = game.Run("call GameManager.SimulateMatch", "screen");
                Assert.Contains("screen: UIController/_leageMatchResultScreen", screen);
                Assert.Contains("_matchResultView/_homeTeamScoreHolder [_", screen);
                // Match's level rule: the higher level wins, equal levels draw, and a result whose
                // value is the guest's level (clamped to 0..2) takes the home's.
                var match = Leage.Instance.CurrentUserMatch;
                // Worked cases: home 3 and guest 1 give 0, since 0 differs from clamp(1)=1. Home 0
                // and guest 1 give 1 by levels, which equals the clamped guest level, so the
                // expected value becomes the clamped home level, 0. Home 2 and guest 2 give 2 =
                // clamp(2), so the expected value is clamp(2)=2.
                int home = match.HomeTeam.Level, guest = match.GuestTeam.Level;
                var byLevels = home > guest ? 0 : home < guest ? 1 : 2;
                Assert.Equal((MatchResult)(byLevels == Mathf.Clamp(guest, 0, 2) ? Mathf.Clamp(home, 0, 2) : byLevels), match.Result);
                // Going back to the league adds one match for BRA per tour and keeps the table in
                // TeamModel's own sort order.
                screen = game.Run("call GameManager.StartLeage", "screen");
                Assert.Equal(day, Table().Single(t => t.ShortName == "BRA").Matches);
                Assert.Equal(Table().OrderBy(t => t).ToArray(), Table());
                if (day == 1)
                {
                    Assert.Contains("_matchDayNumberHolder: 2", screen);
                    // 8 teams: the user's match and the 6 others of the first tour, each counted once.
                    Assert.Equal(14, Table().Sum(t => t.Matches));
                    // The change-team button, visible before the first match, is hidden once a
                    // tour has been played.
                    Assert.False(((Button)TestGame.Field(UIController.Instance, "_leageChangeTeamButton")).gameObject.activeSelf);
                }
            }
            // After the seventh tour, the final screen follows BRA's place: 0 shows won, 1 shows
            // second place, and any other place shows lose. The league marker returns to 0.
            var place = Array.FindIndex(Table(), t => t.ShortName == "BRA");
            Assert.Contains(place == 0 ? "_wonScreen" : place == 1 ? "_secondPlaceScreen" : "_loseScreen", screen);
            Assert.Equal(0, Leage.Instance.LeageMarker);
        }
    }

    [Fact]
    public void LastMatchThatChangesTheOrderWinsTheLeage()
    {
        using (var game = new TestGame())
        {
            game.Run(StartLeage);
            // Six drawn tours leave one match to play, against the team read next.
            for (var tour = 0; tour < 6; tour++)
            {
                PlayTour(game, MatchResult.Draw);
            }
            // Before the last match the opponent leads by a point; the user's win puts the user first.
            var leage = Leage.Instance;
            var opponent = leage.CurrentUserMatch.HomeTeam == leage.UserTeamModel ? leage.CurrentUserMatch.GuestTeam : leage.CurrentUserMatch.HomeTeam;
            foreach (var team in Table())
            {
                // The opponent gets 10 points, the user 9 and the others 0. If a win is worth 3
                // points, as the restart test shows, the user's win ends on 12 and passes 10.
                team.Points = team == opponent ? 10 : team == leage.UserTeamModel ? 9 : 0;
            }
            // The points were changed in place, so the array is sorted again to keep the order
            // rule the table holds.
            Array.Sort(Table());
            // The private save method is called so that the stored league data holds the altered
            // points before the last match is played.
            typeof(Leage).GetMethod("SaveLeageData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(leage, null);
            Assert.Contains("screen: UIController/_wonScreen", PlayTour(game, MatchResult.Won) + game.Run("screen"));
            // Winning the league pays 2000 coins from 0, and the league save file is deleted once
            // the league is over.
            Assert.Equal(2000, PlayerStatisticsHandler.GetCurrencyCount());
            Assert.False(DataManagingUtility<LeageData>.DataExists("/Leage_save.binary"));
        }
    }

    [Fact]
    public void SavedLeageContinuesAfterRestart()
    {
        using (var game = new TestGame())
        {
            game.Run(StartLeage);
            PlayTour(game, MatchResult.Won);
            game.Restart();
            // After a restart, choosing the league mode without InitializeCompetition resumes the
            // saved league. It is on day 2, and BRA has 3 points from its one win.
            var screen = game.Run("call GameManager.OnGameModeChosen Leage", "call GameManager.ActivateCurrentGameMode", "screen");
            Assert.Contains("screen: UIController/_leageMainScreen", screen);
            Assert.Contains("_matchDayNumberHolder: 2", screen);
            Assert.Equal(3, Table().Single(t => t.ShortName == "BRA").Points);
        }
    }

    [Fact]
    public void FriendlyMatchIsPrepared()
    {
        using (var game = new TestGame())
        {
            // The difficulty is set before the mode is activated. Hard is expected to give factor
            // 1.8 and a half-level maximum of 0.5.
            var screen = game.Run("call GameManager.OnGameModeChosen Friendly", "call FriendlyMatch.SetMatchDifficulty Hard",
                "call GameManager.ActivateCurrentGameMode", "screen");
            Assert.Contains("screen: UIController/_friendlyMatchScreen", screen);
            // Both teams of the friendly match must be lines of the Friendly team list in the test
            // output folder.
            var friendly = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/TournamentTeamsList/Friendly.txt")).Split('\n');
            var match = FriendlyMatch.Instance.CurrentUserMatch;
            Assert.Contains(match.HomeTeam.Name, friendly);
            Assert.Contains(match.GuestTeam.Name, friendly);
            Assert.Equal(1.8f, FriendlyMatch.Instance.Features.TeamDifficultyFactor);
            Assert.Equal(0.5f, FriendlyMatch.Instance.Features.HalfLevelMaximum);
        }
    }

    [Fact]
    public void FreeCoinsVideoPaysAndTheCoinsShow()
    {
        using (var game = new TestGame())
        {
            // The free-coins button pays 100 coins at once, and the currency view on screen shows
            // the new total.
            game.Run("call GameManager.GoToStore", "click FreeCoinsButton");
            Assert.Equal(100, PlayerStatisticsHandler.GetCurrencyCount());
            Assert.Contains("CurrencyView/_currencyValue: 100", game.Run("screen"));
        }
    }

    [Fact]
    public void AchievementIsUnlockedOnceAndKept()
    {
        // The log is sent to a StringWriter after the game is built. The finally block puts
        // Console.Out back even when the game throws.
        var log = new StringWriter();
        try
        {
            using (var game = new TestGame())
            {
                Host.Log = log;
                PlayerStatisticsHandler.IncrementScoredGoals();
                PlayerStatisticsHandler.IncrementScoredGoals();
                game.Restart();
                PlayerStatisticsHandler.IncrementScoredGoals();
                PlayerStatisticsHandler.IncrementMatchVictories();
            }
        }
        finally
        {
            Host.Log = Console.Out;
        }
        // Two goals unlock the first-goal achievement, and a restart and a third goal do not
        // report it again. Each achievement id appears exactly once.
        Assert.Single(Regex.Matches(log.ToString(), "achievement_first_goal"));
        Assert.Single(Regex.Matches(log.ToString(), "achievement_first_victory"));
    }

    [Fact]
    public void SoundPoolReusesIdleSourcesAndFadesTheBackground()
    {
        using (var game = new TestGame())
        {
            // At start exactly one source is playing, the menu music.
            var music = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.isPlaying);
            Assert.Equal("MenuMusic", music.clip.name);
            // 4410 samples at 44100 Hz is a 0.1 s clip. While the first copy plays, a second
            // request gets another source. After 0.2 s the first source is idle and is reused.
            var shortClip = AudioClip.Create("Short", 4410, 1, 44100, false);
            var first = SoundManager.Play(shortClip);
            Assert.NotSame(music, first);
            Assert.NotSame(first, SoundManager.Play(shortClip));
            game.Run("wait 0.2");
            Assert.Same(first, SoundManager.Play(shortClip));
            // 441000 samples is a 10 s clip. The old music is still playing 0.5 s in, with volume
            // below 0.6, and has stopped after 1.1 s, so it is faded out, not cut.
            SoundManager.PlayInBackground(AudioClip.Create("Other", 441000, 1, 44100, false));
            game.Run("wait 0.5");
            Assert.True(music.isPlaying && music.volume < 0.6f);
            game.Run("wait 0.6");
            Assert.False(music.isPlaying);

            // A background clip that has ended leaves its idle source to the next one, unfaded.
            SoundManager.PlayInBackground(shortClip);
            game.Run("wait 0.2");
            var next = SoundManager.PlayInBackground(AudioClip.Create("Next", 441000, 1, 44100, false));
            game.Run("wait 1.1");
            Assert.True(next.isPlaying && next.volume == 1);
        }
    }

    [Fact]
    public void ScrollIndicatorLightsTheDotOfThePosition()
    {
        using (var game = new TestGame())
        {
            game.Run("call GameManager.GoToCupSelection");
            // Four indicator dots. The horizontal positions 0, 0.6 and 1 light the dots at indices
            // 0, 2 and 3. Only the lit dot has alpha 1, and every other dot has alpha 0.
            var dots = (Image[])TestGame.Field(TestGame.Get<ScrollBarIndicator>(), "_indicatorStepHolders");
            foreach (var (position, lit) in new[] { ("0", 0), ("0.6", 2), ("1", 3) })
            {
                game.Run("call ScrollRect.set_horizontalNormalizedPosition " + position);
                Assert.Equal(Enumerable.Range(0, 4).Select(i => i == lit ? 1f : 0f), dots.Select(d => d.color.a));
            }
        }
    }
}
