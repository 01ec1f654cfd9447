/// <summary>
/// Input layers of EventLayerManager besides the per-box ones; Nothing blocks all UI input.
/// </summary>
public enum EventLayer
{
    Nothing,
}
