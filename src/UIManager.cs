using PathologicalGames;

/// <summary>
/// Manages the boxes of the UI scene: shows and hides them, keeps the stack for going back, and
/// holds the shared item pool. Counterpart of GameUIManager in the levels.
/// </summary>
public class UIManager : MonoSingletonBase<UIManager>
{
    /// <summary>
    /// The shared pool of UI list items.
    /// </summary>
    public SpawnPool itemPool;

    /// <summary>
    /// The box on top of the UI scene.
    /// </summary>
    public UIBoxType CurrentUIBoxType { get; set; }

    public void Show(UIBoxType boxType)
    {
        throw new System.NotImplementedException();
    }

    public void Hide(UIBoxType boxType)
    {
        throw new System.NotImplementedException();
    }

    public void Back()
    {
        throw new System.NotImplementedException();
    }

    public void ClearStack()
    {
        throw new System.NotImplementedException();
    }
}
