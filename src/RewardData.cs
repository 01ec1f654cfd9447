/// <summary>
/// The end-of-level card weights, id = difficulty·grade (10 to 14, 20 to 24, 30 to 34, grade =
/// ScoreType D 0 to S 4): the weights of the level's rewards 1, 2 and 3.
/// </summary>
public class RewardData : DataTableBase<RewardData>
{
    public int GetProp1(int id)
    {
        return GetInt(id, "Prop1");
    }

    public int GetProp2(int id)
    {
        return GetInt(id, "Prop2");
    }

    public int GetProp3(int id)
    {
        return GetInt(id, "Prop3");
    }
}
