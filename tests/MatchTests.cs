/*
 * Plays whole matches through host input instead of calling match code. Goal and Miss are swipe
 * commands from the ball's screen point over 0.2 seconds, and "wait", "click" and "screen" run
 * time, press a named object and dump the UI. Helpers use reflection to read the in-match view's
 * shot rows as G/M/- strings, the result view's texts and objects, the static player statistics
 * and animators. ComputerKicksGoWide edits the computer's strike parameters so its kicks miss,
 * which makes scores predictable. The tests cover a friendly, the computer's turn, the pitch's
 * reactions, a tied cup play-off, endless mode and the extra life after a loss.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Matches played as the player plays them: the ball rests in the middle of the screen, a swipe up
/// from it scores, one to the right misses; a round (the user's kick and the computer's) takes
/// under 11 seconds.
/// </summary>
public class MatchTests
{
    /// <summary>
    /// Swipe from (540, 960) to (540, 1400) over 0.2 seconds, straight up from the ball. Miss ends
    /// at x 1000 instead, off to the right.
    /// </summary>
    private const string Goal = "swipe 540 960 540 1400 0.2";
    private const string Miss = "swipe 540 960 1000 1400 0.2";

    private static void StartFriendly(TestGame game)
    {
        game.Run("call GameManager.OnGameModeChosen Friendly", "call GameManager.ActivateCurrentGameMode", "call GameManager.StartMatch", "wait 1");
    }

    private static void Rounds(TestGame game, int count, string swipe)
    {
        for (var i = 0; i < count; i++)
        {
            // Each round is a swipe and 11 seconds of game time, enough for the user's kick and
            // the computer's reply.
            game.Run(swipe, "wait 11");
        }
    }

    /// <summary>
    /// A shot row: G scored, M missed, - not taken.
    /// </summary>
    private static string Row(string field)
    {
        var view = TestGame.Field(MatchLogic.Instance, "_inMatchView");
        // Each slot's sprite name gives a letter: "_shotInGoal" gives G, "_shotMissed" gives M,
        // any other gives '-'. A row after one missed kick reads "M----".
        return string.Concat(((Image[])TestGame.Field(view, field)).Select(i => i.sprite.name == "_shotInGoal" ? 'G' : i.sprite.name == "_shotMissed" ? 'M' : '-'));
    }

    private static string ResultText(string field)
    {
        // Two steps of reflection: the result view object, then the named Text in it.
        return ((Text)TestGame.Field(TestGame.Field(MatchLogic.Instance, "_inMatchResultView"), field)).text;
    }

    private static bool ResultObjectShown(string field)
    {
        return ((GameObject)TestGame.Field(TestGame.Field(MatchLogic.Instance, "_inMatchResultView"), field)).activeInHierarchy;
    }

    private static void ComputerKicksGoWide()
    {
        // The computer's kicks all go wide to the right.
        var parameters = typeof(StrikeController).GetField("_aiStrikeParameters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TestGame.Field(MatchLogic.Instance, "_aiStrikeController"));
        parameters.GetType().GetField("AllowableLeftPoint").SetValue(parameters, -1f);
        parameters.GetType().GetField("AllowableRightPoint").SetValue(parameters, 1.02f);
    }

    private static PlayerStatistics Statistics()
    {
        return (PlayerStatistics)typeof(PlayerStatisticsHandler).GetField("_playerStatistics", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
    }

    /// <summary>
    /// Most animated objects here keep their animator in "_animator", hence the default.
    /// </summary>
    private static Animator AnimatorOf(Object owner, string field = "_animator")
    {
        return (Animator)TestGame.Field(owner, field);
    }

    [Fact]
    public void AWholeMatchIsWonThroughSwipesAndItsResultGoesToTheFriendly()
    {
        using (var game = new TestGame())
        {
            StartFriendly(game);
            Assert.Equal("-----", Row("_userTeamShots"));
            Assert.Equal("-----", Row("_aiTeamShots"));
            var match = FriendlyMatch.Instance.CurrentUserMatch;
            // In a friendly the user plays the home team; the screen shows its short name in
            // capitals.
            Assert.Contains("_userTeamName: " + match.HomeTeam.ShortName.ToUpper(), game.Run("screen"));

            Rounds(game, 5, Goal);

            Assert.Equal("GGGGG", Row("_userTeamShots"));
            // The computer took all five of its kicks and scored fewer than five, so 5 against
            // aiGoals is a win.
            Assert.DoesNotContain('-', Row("_aiTeamShots"));
            var aiGoals = Row("_aiTeamShots").Count(c => c == 'G');
            Assert.True(aiGoals < 5);
            Assert.Equal("YOU WON", ResultText("_resultTitle"));
            // A won friendly gives 3 points. The ad panel and the lose/draw button stay hidden,
            // and the statistics count 5 goals and 1 victory.
            Assert.Equal("+3 POINTS", ResultText("_resultConclusion"));
            Assert.Equal("5", ResultText("_userTeamScore"));
            Assert.Equal(aiGoals.ToString(), ResultText("_aiTeamScore"));
            Assert.False(ResultObjectShown("_adPanel"));
            Assert.False(ResultObjectShown("_loseAndDrawButton"));
            Assert.Equal(5, Statistics().ScoredGoals);
            Assert.Equal(1, Statistics().MatchVictories);

            // The victory button leads back to the menu scene with a video ad, and the result is
            // kept in PlayerPrefs under FRIENDLY_RESULT as the int of MatchResult.Won.
            game.Run("click _victoryButton", "wait 1");
            var screen = game.Run("screen");
            Assert.Contains("scene: Menu", screen);
            Assert.Contains("ad: video", screen);
            Assert.Equal((int)MatchResult.Won, PlayerPrefs.GetInt("FRIENDLY_RESULT"));
        }
    }

    [Fact]
    public void TheComputerKicksOnItsTurnWithItsKickerAndTakesNoTouches()
    {
        using (var game = new TestGame())
        {
            StartFriendly(game);
            // During the user's turn the computer's kicker is hidden and strikes are allowed.
            Assert.False(Kicker.Instance.gameObject.activeSelf);
            Assert.True(StrikeController.StrikeIsAllowed);

            // Four seconds after a miss it is the computer's turn: the kicker shows and user
            // strikes are blocked.
            game.Run(Miss, "wait 4");
            Assert.Equal("M----", Row("_userTeamShots"));
            Assert.True(Kicker.Instance.gameObject.activeSelf);
            Assert.False(StrikeController.StrikeIsAllowed);
            // A goal swipe during the computer's turn changes nothing. Two seconds later the
            // kicker's Kick trigger has fired and the computer's row is still empty.
            game.Run(Goal, "wait 2");
            Assert.Contains("Kick", Host.FiredTriggers(AnimatorOf(Kicker.Instance)));
            Assert.Equal("-----", Row("_aiTeamShots"));

            game.Run("wait 4");
            Assert.Equal("M----", Row("_userTeamShots"));
            // The computer's first shot is then in its row as G or M, and the goal counter shows
            // the number of Gs.
            Assert.Matches("^[GM]----$", Row("_aiTeamShots"));
            Assert.Equal(Row("_aiTeamShots").Count(c => c == 'G').ToString(), ((InMatchView)TestGame.Field(MatchLogic.Instance, "_inMatchView")).AIGoalsCount.text);
            // Back to the user's turn: kicker hidden, strikes allowed again.
            Assert.False(Kicker.Instance.gameObject.activeSelf);
            Assert.True(StrikeController.StrikeIsAllowed);
        }
    }

    [Fact]
    public void ThePitchFollowsTheKick()
    {
        using (var game = new TestGame())
        {
            StartFriendly(game);
            var wallPlayers = Wall.Share.GetComponentsInChildren<SoccerPlayer>();
            // At kick-off every wall player fires WallStateMachine, at least one gets a non-zero
            // idle type, and the runner fires Run.
            Assert.All(wallPlayers, p => Assert.Contains("WallStateMachine", Host.FiredTriggers(p.GetComponent<Animator>())));
            Assert.Contains(wallPlayers, p => p.GetComponent<Animator>().GetInteger("WallIdleAnimationType") != 0);
            Assert.Contains("Run", Host.FiredTriggers(AnimatorOf(Object.FindObjectOfType<Runner>())));

            // A swipe that lifts short of a strike, then one begun off the ball: neither strikes.
            game.Run("swipe 540 960 540 1000 0.1", "swipe 540 1300 540 1800 0.2", "wait 0.5");
            Assert.True(StrikeController.StrikeIsAllowed);

            // A swipe by hand from the ball, to the left into the wall: the line follows it, the strike clears it.
            var line = Object.FindObjectOfType<SwipeVisualizer>().GetComponent<LineRenderer>();
            var ball = Camera.main.WorldToScreenPoint(Ball.BallTransform.position);
            // Thirteen touches, one frame each at 60 frames per second: Began on the ball, then
            // twelve Moved, each 20 pixels left and 40 up. The line and the recorded swipe hold
            // twelve points.
            for (var i = 0; i <= 12; i++)
            {
                var position = new Vector2(ball.x - 20 * i, ball.y + 40 * i);
                Host.Touches(new Touch { position = position, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
                Host.RunFrame(1 / 60f);
            }
            Assert.Equal(12, line.positionCount);
            Assert.Equal(12, SwipeVisualizer.lastSwipe.positions.Count);
            // The swipe ends where the last move left it, 240 left and 480 up, and the line is
            // cleared.
            Host.Touches(new Touch { position = new Vector2(ball.x - 240, ball.y + 480), phase = TouchPhase.Ended });
            Host.RunFrame(1 / 60f);
            Assert.Equal(0, line.positionCount);

            var look = Camera.main.transform.forward;
            game.Run("wait 1.6");
            // Within 1.6 seconds the camera has turned more than 2 degrees to follow the ball, and
            // the strike has hit the wall hard enough for a WallStateSpatInFace reaction.
            Assert.True(Vector3.Angle(look, Camera.main.transform.forward) > 2);
            Assert.Contains(wallPlayers, p => Host.FiredTriggers(p.GetComponent<Animator>()).Contains("WallStateSpatInFace"));
            game.Run("wait 1");
            // The kick stopped by the wall counts as a miss.
            Assert.Equal("M----", Row("_userTeamShots"));

            // Without smoothing the camera snaps to face the ball.
            Object.FindObjectOfType<SmoothLookAt>().smooth = false;
            game.Run("wait 0.1");
            // With smoothing off, 0.1 seconds is enough for the camera to point within 1 degree of
            // the ball.
            Assert.True(Vector3.Angle(Ball.BallTransform.position - Camera.main.transform.position, Camera.main.transform.forward) < 1);
        }
    }

    [Fact]
    public void ATiedPlayOffMatchGoesOnARoundAtATime()
    {
        using (var game = new TestGame())
        {
            game.Run("call GameManager.GoToCupSelection", "call GameManager.InitializeCurrentCupTournament Amateur", "call GameManager.OnGameModeChosen Cup",
                "call GameManager.ActivateCurrentGameMode", "call Cup.InitializeCompetition", "call Cup.SelectUserTeam JPN", "call GameManager.StartNewCup");
            for (var i = 0; i < 3; i++)
            {
                var cup = Cup.Instance;
                // The same group stage as CupTests, all won by the user, converted to the home
                // side's view but without statistics.
                var homeResult = cup.CurrentUserMatch.HomeTeam == cup.UserTeamModel ? MatchResult.Won : MatchResult.Lose;
                game.Run("call Cup.SaveCurrentMatchResult " + homeResult, "call GameManager.BackToMenu", "wait 1");
            }
            UIController.Instance.StartPlayOffButton.onClick.Invoke();
            Assert.True(Cup.Instance.CurrentMatchIsPlayOff);
            // Unlike the cup tests, the play-off match is actually played.
            game.Run("call GameManager.StartMatch", "wait 1");
            ComputerKicksGoWide();

            // Five misses on each side leave it 0–0, so there is no result screen and the user
            // kicks again.
            Rounds(game, 5, Miss);
            Assert.Equal("MMMMM", Row("_userTeamShots"));
            Assert.Equal("MMMMM", Row("_aiTeamShots"));
            Assert.False(ResultObjectShown("_resultScreen"));
            Assert.True(StrikeController.StrikeIsAllowed);

            // The sixth round's goal lands in the first of the five slots, so MMMMM becomes GMMMM.
            // The computer's wide kick then settles it 1–0, and the play-off win sends the user to
            // the next stage.
            Rounds(game, 1, Goal);
            Assert.Equal("GMMMM", Row("_userTeamShots"));
            Assert.True(ResultObjectShown("_resultScreen"));
            Assert.Equal("YOU WON", ResultText("_resultTitle"));
            Assert.Equal("YOU GO TO THE NEXT STAGE", ResultText("_resultConclusion"));
            Assert.Equal("1", ResultText("_userTeamScore"));
            Assert.Equal("0", ResultText("_aiTeamScore"));
        }
    }

    [Fact]
    public void EndlessModeGoesOnUntilTheFirstMissAndAddsTheGoalsToTheTotalScore()
    {
        using (var game = new TestGame())
        {
            game.Run("call GameManager.OnGameModeChosen Endless", "call GameManager.ActivateCurrentGameMode", "call GameManager.StartMatch", "wait 1");
            for (var i = 0; i < 3; i++)
            {
                // In endless mode only five seconds pass per round, because the computer never
                // kicks and its kicker stays hidden.
                game.Run(Goal, "wait 5");
                Assert.False(Kicker.Instance.gameObject.activeSelf);
            }
            Assert.Equal("GGG--", Row("_userTeamShots"));
            Assert.False(ResultObjectShown("_resultScreen"));

            // The first miss ends the run: GGGM-, an empty computer row, a score of 3 on the
            // result screen and 3 added to TotalScore.
            game.Run(Miss, "wait 4");
            Assert.Equal("GGGM-", Row("_userTeamShots"));
            Assert.Equal("-----", Row("_aiTeamShots"));
            Assert.True(ResultObjectShown("_resultScreen"));
            Assert.Equal("3", ResultText("_userTeamScore"));
            Assert.Equal(3, Statistics().TotalScore);
            // The lose/draw button returns to the menu.
            Assert.Contains("scene: Menu", game.Run("click _loseAndDrawButton", "wait 1", "screen"));
        }
    }

    /// <summary>
    /// The user plays as the guest and loses: the screen says so, the ad panel's video gives one
    /// more try, won here, and the friendly keeps the result from the home side's view.
    /// </summary>
    [Fact]
    public void ALostMatchAsTheGuestGetsOneExtraLifeAndIsKeptFromTheHomeSidesView()
    {
        using (var game = new TestGame())
        {
            game.Run("call GameManager.OnGameModeChosen Friendly", "call GameManager.ActivateCurrentGameMode");
            var match = FriendlyMatch.Instance.CurrentUserMatch;
            // The short names differ, so swapping home and guest makes the user the guest in a way
            // the screen can show.
            Assert.NotEqual(match.HomeTeam.ShortName, match.GuestTeam.ShortName);
            (match.HomeTeam, match.GuestTeam) = (match.GuestTeam, match.HomeTeam);
            game.Run("call GameManager.StartMatch", "wait 1");
            // The user's name on screen is now the guest team's.
            Assert.Contains("_userTeamName: " + match.GuestTeam.ShortName.ToUpper(), game.Run("screen"));

            // The computer kicks normally here and the test expects a loss. The result screen then
            // shows 0 points and the ad panel and lose/draw button, and hides the victory button.
            Rounds(game, 5, Miss);
            Assert.Equal("YOU LOSE", ResultText("_resultTitle"));
            Assert.Equal("0 POINTS", ResultText("_resultConclusion"));
            Assert.True(ResultObjectShown("_adPanel"));
            Assert.True(ResultObjectShown("_loseAndDrawButton"));
            Assert.False(ResultObjectShown("_victoryButton"));

            // Watching the ad restarts the match once: the result screen goes, another restart is
            // not allowed, and the rows and goal counter are reset.
            game.Run("click WatchAdButton", "wait 1");
            Assert.False(ResultObjectShown("_resultScreen"));
            Assert.False(MatchLogic.Instance.RestartIsAllowed);
            Assert.Equal("-----", Row("_userTeamShots"));
            Assert.Equal("0", ((InMatchView)TestGame.Field(MatchLogic.Instance, "_inMatchView")).UserGoalsCount.text);

            // The restarted match is won: the same result screen now offers the victory button.
            ComputerKicksGoWide();
            // Five goals against five wide kicks win the restarted match.
            Rounds(game, 5, Goal);
            Assert.Equal("YOU WON", ResultText("_resultTitle"));
            Assert.False(ResultObjectShown("_adPanel"));
            Assert.False(ResultObjectShown("_loseAndDrawButton"));

            game.Run("click _victoryButton", "wait 1");
            Assert.Contains("ad: video", game.Run("screen"));
            // The user won as the guest, so the friendly keeps Lose, the home side's result.
            Assert.Equal((int)MatchResult.Lose, PlayerPrefs.GetInt("FRIENDLY_RESULT"));
        }
    }
}
