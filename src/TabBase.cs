/*
 * Base class for tab components, where ChangeTab does nothing unless a subclass overrides it.
 */
using UnityEngine;

public abstract class TabBase : MonoBehaviour
{
    public virtual void ChangeTab(int tabIndex) {}
}
