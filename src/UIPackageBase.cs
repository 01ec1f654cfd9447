/// <summary>
/// Base of the content pages inside PackageBox (equipment, guns, props, parts, materials). The base
/// versions do nothing.
/// </summary>
public class UIPackageBase : TabBase
{
    public virtual void Init()
    {
    }

    /// <summary>
    /// Gives the page the PackageBox that holds it.
    /// </summary>
    public virtual void SetData(PackageBox box)
    {
    }
}
