// Stand-in for 2D Toolkit: tk2dUIDropDownMenu and its entries, tk2dUIDropDownItem.
using UnityEngine;

public class tk2dUIDropDownMenu : MonoBehaviour
{
    /// <summary>
    /// The object that is told, by SelectedItemChangeReceiverMethodName, when an entry is chosen.
    /// </summary>
    public GameObject SendMessageTarget;

    public string SelectedItemChangeReceiverMethodName = "";

    public int Index { get; set; }

    public void ExpandButtonPressed()
    {
    }

    /// <summary>
    /// A chosen entry closes the list, becomes the selection and is reported to the receiver.
    /// </summary>
    public void ItemSelected(tk2dUIDropDownItem item)
    {
        Index = item.Index;
        if (SendMessageTarget != null && SelectedItemChangeReceiverMethodName.Length > 0)
        {
            SendMessageTarget.SendMessage(SelectedItemChangeReceiverMethodName);
        }
    }
}

/// <summary>
/// An entry of a drop-down list, placed under its menu; a tap on it chooses it.
/// </summary>
public class tk2dUIDropDownItem : MonoBehaviour
{
    public int Index { get; set; }

    private void ItemSelected()
    {
        Transform tran = transform.parent;
        while (tran.GetComponent<tk2dUIDropDownMenu>() == null)
        {
            tran = tran.parent;
        }
        tran.GetComponent<tk2dUIDropDownMenu>().ItemSelected(this);
    }
}
