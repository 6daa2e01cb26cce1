// Replacement of the free-kick kit's Area: how a kick ends, and the parts of the goal it can hit.
public enum Area
{
    Goal,
    Saved,
    Out,
    LeftPole,
    RightPole,
    CrossBar
}
