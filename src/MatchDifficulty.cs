/*
 * Turns a team difficulty into integer AI levels for the goalkeeper, the shot curve and the shot,
 * each with random spread. The three public methods share CalculateFactor and differ only in the
 * cap on each random roll.
 */
using UnityEngine;

public static class MatchDifficulty
{
    private static int _numberOfMultipliers = 4;
    /// <summary>
    /// Static initializers run once, when the class is first used, so these maxima are fixed from
    /// then on. The curve and shot maxima are read from MatchLogic.Instance on every call.
    /// </summary>
    private static int _maxGoalKeeperLevel = GoalKeeperLevel.share.getMaxLevel();
    private static int _maxTeamLevel = Team.MaxLevel;

    private static int AiGoalKeeperLevelFactorMaxValue
    {
        // Integer division: for example, a maximum of 40 with team max 5 gives 40 / (5 * 4) = 2. A
        // quotient below 1 truncates to 0, and every roll is then 0.
        get { return _maxGoalKeeperLevel / (_maxTeamLevel * _numberOfMultipliers); }
    }

    private static int AiCurveLevelFactorMaxValue
    {
        get { return MatchLogic.Instance.MaxAICurveLevel / (_maxTeamLevel * _numberOfMultipliers); }
    }

    private static int AiShotLevelFactorMaxValue
    {
        get { return MatchLogic.Instance.MaxAIShotLevel / (_maxTeamLevel * _numberOfMultipliers); }
    }

    public static int GetGoalkeeperAIDifficultyLevel(int teamDifficulty, float teamDifficultyFactor,float halfLevelMaximum)
    {
        return CalculateFactor(AiGoalKeeperLevelFactorMaxValue, teamDifficulty, teamDifficultyFactor, halfLevelMaximum);
    }

    public static int GetAIShotCurveDifficultyLevel(int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        return CalculateFactor(AiCurveLevelFactorMaxValue, teamDifficulty, teamDifficultyFactor, halfLevelMaximum);
    }

    public static int GetAIShotDifficultyLevel(int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        return CalculateFactor(AiShotLevelFactorMaxValue, teamDifficulty, teamDifficultyFactor, halfLevelMaximum);
    }

    private static int CalculateFactor(int factorMaxValue, int teamDifficulty, float teamDifficultyFactor, float halfLevelMaximum)
    {
        // Random.Range(1, 4) returns 1, 2 or 3, so there is a one-in-three chance that a factor
        // below 2.5 grows by 1 and a half level above 0.4 shrinks by 0.4.
        var teamFactor = teamDifficultyFactor < 2.5f ? RandomizeValue(teamDifficultyFactor, 1f) : teamDifficultyFactor;
        var halfLevelMax = halfLevelMaximum > 0.4f ? RandomizeValue(halfLevelMaximum, -0.4f) : halfLevelMaximum;
        // Example: teamDifficulty 6 and an unchanged factor of 2 give childFactor 3. With cap 2
        // the result is 12 plus four rolls of 3 times [0, 2], so 12 to 36 before truncation. A
        // difficulty of 0 or less uses halfLevelMax instead.
        var childFactor = teamDifficulty > 0 ? teamDifficulty/teamFactor : halfLevelMax;
        var result = _numberOfMultipliers * childFactor + childFactor * Random.Range(0f, factorMaxValue) + childFactor * Random.Range(0f, factorMaxValue) 
            + childFactor * Random.Range(0f, factorMaxValue) + childFactor * Random.Range(0f, factorMaxValue);

        return (int) result;
    }

    private static float RandomizeValue(float value, float delta)
    {
        var randomValue = Random.Range(1, 4);

        if (randomValue == 2)
        {
            value += delta;
        }
        return value;
    }
}
