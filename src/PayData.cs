/// <summary>
/// The price of each PayType, id = PayType value, in yuan.
/// </summary>
public class PayData : DataTableBase<PayData>
{
    public float GetCost(PayType payType)
    {
        return GetFloat((int)payType, "Cost");
    }
}
