/// <summary>
/// Analytics: logs each event with its key and value pairs.
/// </summary>
public static class CollectInfoEvent
{
    public static void Init()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Sends an analytics event with "key", "value" pairs.
    /// </summary>
    public static void SendEvent(CollectInfoEventType eventType, params string[] keyValues)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Sends a gift-pack analytics event with "key", "value" pairs.
    /// </summary>
    public static void SendGiftEvent(CollectInfoEventType eventType, GiftEventType giftEventType, params string[] keyValues)
    {
        throw new System.NotImplementedException();
    }
}
