/// <summary>
/// Plain integer counters for shots, misses, on-target shots, goals and saves.
/// </summary>
public class UncommonMatchStatistics
{
    public int Shots;
    public int Missed;
    public int OnTarget;
    public int Goals;
    public int Saves;
}
