/// <summary>
/// Claim state of an achievement or daily reward. MissionBox sorts ascending and counts the
/// leading NowGet items, so the claimable state must be the smallest value.
/// </summary>
public enum GetState
{
    NowGet,
    BeforeGet,
    AfterGet,
}
