/// <summary>
/// One amulet the player owns: its id, its quality and the property table rows of each category.
/// A category without rows holds null.
/// </summary>
public class Amulet
{
    public int id;
    public int qualityId;
    public int[] recoveryId;
    public int[] defenseId;
    public int[] plusId;
    public int[] extraHarvest;
}
