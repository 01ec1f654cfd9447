using UnityEngine;

/// <summary>
/// The tutorial table, a row per GuideType value: whether the hand and the tip show, the tip text,
/// and the local positions of hand, tip and arrow and the arrow's rotation as "x*y*z".
/// </summary>
public class GuideData : DataTableBase<GuideData>
{
    public bool GetHandState(int guideType)
    {
        return GetBool(guideType, "HandState");
    }

    public bool GetTipState(int guideType)
    {
        return GetBool(guideType, "TipState");
    }

    public string GetTipContent(int guideType)
    {
        return GetString(guideType, "TipContent");
    }

    public Vector3 GetHandPos(int guideType)
    {
        return GetVector3(guideType, "HandPos");
    }

    public Vector3 GetTipPos(int guideType)
    {
        return GetVector3(guideType, "TipPos");
    }

    public Vector3 GetArrowPos(int guideType)
    {
        return GetVector3(guideType, "ArrowPos");
    }

    public Vector3 GetArrowRot(int guideType)
    {
        return GetVector3(guideType, "ArrowRot");
    }
}
