/// <summary>
/// Prop quality tiers starting at 1: Normal 1 up to Legend 4.
/// </summary>
public enum PropQualityType//道具品质
{
    Normal = 1,
    Rare,
    Epic,
    Legend,
}
