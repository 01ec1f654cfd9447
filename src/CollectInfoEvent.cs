using UnityEngine;

/// <summary>
/// Analytics: each event is logged as one line with its key and value pairs.
/// </summary>
public static class CollectInfoEvent
{
    public static void Init()
    {
        Debug.Log("CollectInfoEvent: Init");
    }

    public static void SendEvent(CollectInfoEventType eventType, params string[] keyValues)
    {
        Debug.Log("CollectInfoEvent: " + eventType + " " + string.Join(" ", keyValues));
    }

    public static void SendGiftEvent(CollectInfoEventType eventType, GiftEventType giftEventType, params string[] keyValues)
    {
        Debug.Log("CollectInfoEvent: " + eventType + " " + giftEventType + " " + string.Join(" ", keyValues));
    }
}
