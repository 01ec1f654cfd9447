/// <summary>
/// Decides which UI layer receives input: the layer of one box, or none at all.
/// </summary>
public class EventLayerManager : SingletonBase<EventLayerManager>
{
    public void Init()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Lets only the layer of the given box receive input.
    /// </summary>
    public void SetEventLayer(UIBoxType boxType)
    {
        throw new System.NotImplementedException();
    }

    public void SetEventLayer(EventLayer layer)
    {
        throw new System.NotImplementedException();
    }
}
