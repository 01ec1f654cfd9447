/// <summary>
/// Base of every dialog box: the lifecycle Init, Show, Hide and Back, the focus callbacks, and the
/// link to the previous box. The base versions do nothing beyond showing and hiding the box's
/// object; subclasses extend them.
/// </summary>
public class UIBoxBase : TabBase
{
    /// <summary>
    /// The box that was current when this one was shown; back navigation returns to it.
    /// </summary>
    public UIBoxType preBoxType;

    public virtual void Init()
    {
    }

    /// <summary>
    /// Activates the box's object.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivates the box's object.
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the box when the user goes back; it stands in for Hide.
    /// </summary>
    public virtual void Back()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called when the box becomes the focused one.
    /// </summary>
    public virtual void CurrentFocusPanel()
    {
    }

    /// <summary>
    /// Called when another box takes the focus.
    /// </summary>
    public virtual void LossFocus()
    {
    }

    /// <summary>
    /// Called when the tutorial points at this box.
    /// </summary>
    public virtual void GuideFocus()
    {
    }
}
