/// <summary>
/// A plain zombie: each frame its state drives the run to the target, the hurt pause and the
/// attack, as BambooZombieItem does without the lunge.
/// </summary>
public class CommonZombieItem : ZombieItem
{
    private void FixedUpdate()
    {
        if (GameData.Instance.IsGameEnd)
        {
            return;
        }

        if (GameData.Instance.IsPause)
        {
            return;
        }

        switch (state)
        {
            case ZombieState.Run:
                Run();
                break;
            case ZombieState.Hurt:
                Hurt();
                break;
            case ZombieState.Attack:
                Attack();
                break;
        }
    }
}
