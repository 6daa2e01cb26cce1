/*
 * Cup-specific statistics type that adds no members to CompetitionStatistics.
 */
using System;

[Serializable]
public class CupStatistics : CompetitionStatistics
{
}
