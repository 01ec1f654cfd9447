/// <summary>
/// Item sort keys: quality is 0, count is 1, type is 2.
/// </summary>
public enum SortType
{
    PropQuality,
    PropCount,
    PropType,
}
