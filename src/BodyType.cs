/// <summary>
/// Zombie size class, read from ZombieData; feeds the small, mid and big enemy damage bonuses.
/// </summary>
public enum BodyType
{
    Small = 1,
    Mid,
    Big,
}
