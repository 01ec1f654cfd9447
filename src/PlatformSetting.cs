/// <summary>
/// The channel and platform configuration: the pay version, which optional buttons to show, and the
/// about and more-games actions. Initialised once while loading.
/// </summary>
public class PlatformSetting : MonoSingletonBase<PlatformSetting>
{
    public PayVersionItemType PayVersionType { get; set; }

    public bool PlayFingerGuide { get; set; }

    public bool ShowAboutInfo { get; set; }

    public bool ShowMoreGame { get; set; }

    public override void Init()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Opens the about page of the channel.
    /// </summary>
    public void AboutInfo()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Opens the channel's more-games page.
    /// </summary>
    public void MoreGame()
    {
        throw new System.NotImplementedException();
    }
}
