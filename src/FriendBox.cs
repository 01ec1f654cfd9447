/*
 * UI box whose Init, Show and Hide only forward to UIBoxBase.
 */
using UnityEngine;
public class FriendBox : UIBoxBase
{
    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

}
