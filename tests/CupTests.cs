/*
 * Drives the cup mode through a TestGame host with script commands ("call" runs a method, "wait"
 * runs game time, "screen" returns a text dump of the shown UI) and reads private state through
 * TestGame.Field and reflection. Each test starts an amateur cup with StartAmateurCup, then feeds
 * the user's results through Play. Play turns each result into the home side's view, records fixed
 * statistics, saves it and goes back to the menu, where the cup moves on. The other helpers check
 * which screen object is active, read cup fields and the static player statistics, and read the
 * tournament result icon. Cup.Instance is read again after each step instead of holding one
 * reference across steps.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The cup mode as the player goes through it: results are given the way the end of a match gives
/// them (the home side's result, then back to the menu), so no match is kicked.
/// </summary>
public class CupTests
{
    /// <summary>
    /// Runs the whole path from cup selection to a new cup in one Run call: select the Amateur
    /// tournament, choose and activate the Cup mode, set up the competition, pick the user's team
    /// by short name, and start the cup.
    /// </summary>
    private static Cup StartAmateurCup(TestGame game, string shortName = "JPN")
    {
        game.Run("call GameManager.GoToCupSelection",
            "call GameManager.InitializeCurrentCupTournament Amateur",
            "call GameManager.OnGameModeChosen Cup",
            "call GameManager.ActivateCurrentGameMode",
            "call Cup.InitializeCompetition",
            "call Cup.SelectUserTeam " + shortName,
            "call GameManager.StartNewCup");
        return Cup.Instance;
    }

    /// <summary>
    /// Ends the user's current match with the given result of the user's team and returns to the
    /// menu, where the cup continues.
    /// </summary>
    private static Cup Play(TestGame game, MatchResult userResult)
    {
        Cup cup = Cup.Instance;
        // SaveCurrentMatchResult takes the home team's result. A user at home passes userResult as
        // it is. A guest user gets it reversed, so a guest's Won is saved as the home side's loss.
        MatchResult homeResult = cup.CurrentUserMatch.HomeTeam == cup.UserTeamModel ? userResult : Match<TeamModel>.ReverseMatchResult(userResult);
        // The same figures are added for every match. Three group matches therefore total 15
        // shots, 9 goals and 6 misses, which LosingEveryGroupMatchDropsOut checks.
        cup.UpdateCompetitionStatistics(new UncommonMatchStatistics { Shots = 5, Goals = 3, Missed = 2 });
        // "wait 1" gives the host a second of frames after returning to the menu, so the next step
        // sees the cup after it has moved on.
        game.Run("call Cup.SaveCurrentMatchResult " + homeResult, "call GameManager.BackToMenu", "wait 1");
        return Cup.Instance;
    }

    private static Cup PlayGroupStage(TestGame game, MatchResult userResult)
    {
        // Three group matches per call. Every group has four teams, so each team plays the other
        // three once, which is the 3 matches per team asserted later. The check before each match
        // confirms the cup is still in the group stage.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(Cup.Instance.CurrentMatchIsPlayOff);
            Play(game, userResult);
        }
        return Cup.Instance;
    }

    private static Cup StartPlayOff(TestGame game)
    {
        // Invokes the button's handlers directly instead of sending a click through the host.
        UIController.Instance.StartPlayOffButton.onClick.Invoke();
        Assert.True(Cup.Instance.CurrentMatchIsPlayOff);
        return Cup.Instance;
    }

    private static bool ScreenIsShown(string field)
    {
        // The field must hold a GameObject. activeInHierarchy is also false when an inactive
        // parent hides the screen.
        return ((GameObject)TestGame.Field(UIController.Instance, field)).activeInHierarchy;
    }

    private static T CupField<T>(string name)
    {
        return (T)TestGame.Field(Cup.Instance, name);
    }

    private static int TournamentVictories()
    {
        // The statistics sit in a private static field, so GetValue takes null as its target.
        var statistics = (PlayerStatistics)typeof(PlayerStatisticsHandler).GetField("_playerStatistics", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        return statistics.TournamentVictories;
    }

    private static Sprite AmateurResultIcon(TestGame game)
    {
        // Opening cup selection makes the tournament views show their result icons again. The
        // first view is read, and tests compare its sprite by reference with the gold or silver
        // icon.
        game.Run("call GameManager.GoToCupSelection");
        var views = (TournamentView[])TestGame.Field(TournamentsStorage.Instance, "_tournamentViews");
        return ((Image)TestGame.Field(views[0], "_resultIcon")).sprite;
    }

    [Fact]
    public void StartShowsTheGroupStageWithTheUserTeamInItsGroup()
    {
        using var game = new TestGame();
        Cup cup = StartAmateurCup(game);
        Assert.True(ScreenIsShown("_groupStageScreen"));
        Assert.Equal("JPN", cup.UserTeamModel.ShortName);
        Assert.Equal("Group", cup.CurrentStageName);
        // Four groups of four teams, sixteen teams in all.
        var groups = CupField<Group<TeamModel>[]>("_groups");
        Assert.Equal(4, groups.Length);
        Assert.All(groups, v => Assert.Equal(4, v.Teams.Length));
        Assert.Contains(cup.UserTeamModel, CupField<Group<TeamModel>>("_userTeamGroup").Teams);
        // The text dump must name the tournament and the user's team.
        string screen = game.Run("screen");
        Assert.Contains("AMATEUR", screen);
        Assert.Contains("JPN", screen);
    }

    [Fact]
    public void WinningEveryMatchWinsTheCup()
    {
        using var game = new TestGame();
        StartAmateurCup(game);
        // The coin count is read after the cup has started, so only the winner's reward of 100
        // separates it from the count at the end.
        int coins = PlayerStatisticsHandler.GetCurrencyCount();
        PlayGroupStage(game, MatchResult.Won);
        Assert.True(ScreenIsShown("_groupStageScreen"));
        StartPlayOff(game);
        // Stage names go Group, PlayOff1, Final. Two play-off wins bring the user to the final.
        Assert.Equal("PlayOff1", Cup.Instance.CurrentStageName);
        Play(game, MatchResult.Won);
        Assert.True(ScreenIsShown("_playOffScreen"));
        string bracket = game.Run("screen");
        // The play-off screen dump has to list the result mask and the victory result icon of the
        // match just won.
        Assert.Contains("MatchResultMask [Mask]", bracket);
        Assert.Contains("ScoreHolder [_victoryMatchResultIcon]", bracket);
        Play(game, MatchResult.Won);
        Assert.Equal("Final", Cup.Instance.CurrentStageName);
        // Moving on to the final match brings up the final-match screen.
        game.Run("call GameManager.GoToNextCupMatch");
        Assert.True(ScreenIsShown("_finalMatchScreen"));
        Play(game, MatchResult.Won);
        Assert.True(ScreenIsShown("_wonScreen"));
        string screen = game.Run("screen");
        Assert.Contains("_wonTeamName: JAPAN", screen);
        Assert.Contains("_rewardHolder: 100", screen);
        Assert.Contains("_resultCupIcon [Amateur]", screen);
        Assert.Equal(coins + 100, PlayerStatisticsHandler.GetCurrencyCount());
        Assert.Equal(1, TournamentVictories());
        // "call" reaches the CupGameSavesExist property through its get_ accessor. Its printed
        // value, trimmed, must be "False": the saved cup is gone once the cup ends.
        Assert.Equal("False", game.Run("call GameManager.get_CupGameSavesExist").Trim());
        // Reference equality: the amateur tournament now shows the gold icon itself.
        Assert.Same(TestGame.Field(TournamentsStorage.Instance, "_goldResultIcon"), AmateurResultIcon(game));
    }

    [Fact]
    public void LosingTheFinalTakesSecondPlace()
    {
        using var game = new TestGame();
        StartAmateurCup(game);
        int coins = PlayerStatisticsHandler.GetCurrencyCount();
        PlayGroupStage(game, MatchResult.Won);
        StartPlayOff(game);
        Play(game, MatchResult.Won);
        Play(game, MatchResult.Won);
        // The third play-off match is the final. Losing it gives second place, no coins and no
        // tournament victory.
        Play(game, MatchResult.Lose);
        Assert.True(ScreenIsShown("_secondPlaceScreen"));
        Assert.Equal(coins, PlayerStatisticsHandler.GetCurrencyCount());
        Assert.Equal(0, TournamentVictories());
        Assert.Same(TestGame.Field(TournamentsStorage.Instance, "_silverResultIcon"), AmateurResultIcon(game));
    }

    [Fact]
    public void LosingEveryGroupMatchDropsOut()
    {
        using var game = new TestGame();
        StartAmateurCup(game);
        // Three lost group matches end the cup at once. The lose screen sums the fixed figures
        // from Play: 3 matches, 15 shots, 9 goals, 6 misses.
        PlayGroupStage(game, MatchResult.Lose);
        Assert.True(ScreenIsShown("_loseScreen"));
        string screen = game.Run("screen");
        Assert.Contains("_matchesValue: 3", screen);
        Assert.Contains("_shotsValue: 15", screen);
        Assert.Contains("_goalsValue: 9", screen);
        Assert.Contains("_missesValue: 6", screen);
        Assert.Equal("False", game.Run("call GameManager.get_CupGameSavesExist").Trim());
    }

    [Fact]
    public void LosingAPlayOffMatchDropsOut()
    {
        using var game = new TestGame();
        StartAmateurCup(game);
        PlayGroupStage(game, MatchResult.Won);
        StartPlayOff(game);
        // Losing the first play-off match also leads to the lose screen.
        Play(game, MatchResult.Lose);
        Assert.True(ScreenIsShown("_loseScreen"));
    }

    [Fact]
    public void ASavedCupContinuesAfterARestart()
    {
        using var game = new TestGame();
        // A team other than the default, so the restored cup visibly keeps the user's choice.
        StartAmateurCup(game, "BRA");
        Cup cup = Play(game, MatchResult.Draw);
        Match<TeamModel> match = cup.CurrentUserMatch;
        // Activating Cup mode again after the restart, without StartNewCup, must resume the saved
        // cup from the group stage screen.
        game.Restart();
        game.Run("call GameManager.OnGameModeChosen Cup", "call GameManager.ActivateCurrentGameMode");
        cup = Cup.Instance;
        Assert.True(ScreenIsShown("_groupStageScreen"));
        Assert.Equal("BRA", cup.UserTeamModel.ShortName);
        // One draw and one match played. The next match has the same two teams as before the
        // restart and no result yet.
        Assert.Equal(1, cup.UserTeamModel.Draw);
        Assert.Equal(1, cup.Statistics.Matches);
        Assert.Equal(match.HomeTeam.ShortName, cup.CurrentUserMatch.HomeTeam.ShortName);
        Assert.Equal(match.GuestTeam.ShortName, cup.CurrentUserMatch.GuestTeam.ShortName);
        Assert.Equal(MatchResult.None, cup.CurrentUserMatch.Result);
        // The restored user team has to be the same object as the one inside its group, not an
        // equal copy. Otherwise results given to one would not reach the other.
        Assert.Same(cup.UserTeamModel, CupField<Group<TeamModel>>("_userTeamGroup").Teams.First(v => v.ShortName == "BRA"));
        cup = Play(game, MatchResult.Won);
        // One more result brings the count to 2, so the restored cup keeps counting.
        Assert.Equal(2, cup.UserTeamModel.Matches);
    }

    [Fact]
    public void TheTopTwoOfEachGroupMeetInTheCrossedPairsAndWinnersMeetNext()
    {
        using var game = new TestGame();
        StartAmateurCup(game);
        PlayGroupStage(game, MatchResult.Won);
        Cup cup = StartPlayOff(game);
        var groups = CupField<Group<TeamModel>[]>("_groups");
        // Every group team, and not only the user's, has played all three of its matches by the
        // time the play-off starts.
        Assert.All(groups.SelectMany(v => v.Teams), v => Assert.Equal(3, v.Matches));
        // Each adjacent pair of teams in a group compares below zero, so teams are sorted strictly
        // by CompareTo.
        Assert.All(groups, v => Assert.True(v.Teams.Zip(v.Teams.Skip(1), (a, b) => a.CompareTo(b) < 0).All(x => x)));
        // Three play-off stages: 4 matches, then 2, then the final.
        var stages = CupField<PlayOffStage<TeamModel>[]>("_playOffStages");
        Assert.Equal(3, stages.Length);
        Match<TeamModel>[] first = stages[0].Matches;
        Assert.Equal(4, first.Length);
        for (int i = 0; i < 2; i++)
        {
            // Groups are crossed in pairs. Match 2i puts group 2i's first team at home against
            // group 2i+1's second. Match 2i+1 puts group 2i+1's first team at home against group
            // 2i's second. For i = 0 that gives A1 against B2 and B1 against A2.
            Assert.Same(groups[2 * i].Teams[0], first[2 * i].HomeTeam);
            Assert.Same(groups[2 * i + 1].Teams[1], first[2 * i].GuestTeam);
            Assert.Same(groups[2 * i + 1].Teams[0], first[2 * i + 1].HomeTeam);
            Assert.Same(groups[2 * i].Teams[1], first[2 * i + 1].GuestTeam);
        }
        // After the user's single first-stage match, all four first-stage matches have results, so
        // the other matches are settled along with it.
        Play(game, MatchResult.Won);
        stages = CupField<PlayOffStage<TeamModel>[]>("_playOffStages");
        first = stages[0].Matches;
        Assert.All(first, v => Assert.NotEqual(MatchResult.None, v.Result));
        Match<TeamModel>[] second = stages[1].Matches;
        Assert.Equal(2, second.Length);
        for (int i = 0; i < second.Length; i++)
        {
            // Second-stage match i takes the winner of first-stage match 2i as home and the winner
            // of match 2i+1 as guest.
            Assert.Same(Winner(first[2 * i]), second[i].HomeTeam);
            Assert.Same(Winner(first[2 * i + 1]), second[i].GuestTeam);
        }
        // The user's next match is one of these second-stage pairings.
        Assert.Contains(Cup.Instance.UserTeamModel, new[] { Cup.Instance.CurrentUserMatch.HomeTeam, Cup.Instance.CurrentUserMatch.GuestTeam });
    }

    private static TeamModel Winner(Match<TeamModel> match)
    {
        // Any result other than Lose, Draw included, counts as a home win here.
        return match.Result == MatchResult.Lose ? match.GuestTeam : match.HomeTeam;
    }
}
