/*
 * Lets the player choose which of the two equip slots receives a gun. The caller stores the gun id
 * with SetEquipGunId before showing the box. Show labels the GunItem0 and GunItem1 children with
 * the currently equipped guns. The tab index picked in ChangeTab is the slot that receives the
 * stored id, and then the box closes itself. Opening the box hides the gun camera, and closing it
 * shows the camera again.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class SwitchGunBox : UIBoxBase {
    public static SwitchGunBox Instance;
    public Transform itemContainer;
    private int equipGunId;
    private List<int> haveEquipList;

    public override void Init() {
        base.Init();
        Instance = this;
    }

    public void SetEquipGunId(int gunId) {
        equipGunId = gunId;
    }

    public override void Show() {
        base.Show();
        GunCameraManager.Instance.Hide();
        haveEquipList = PlayerData.Instance.GetWeaponEquip();
        // Reads haveEquipList[0] and [1], so the equip list needs at least two entries.
        for (int i = 0; i < 2; i++) {
            Transform tran = itemContainer.Find("GunItem" + i);
            GunItem item = tran.GetComponent<GunItem>();
            item.SetGunId(haveEquipList[i], this);
            item.SetGunState(false);
        }
    }

    public override void Hide() {
        base.Hide();
        GunCameraManager.Instance.Show();
    }

    public override void Back() {
        base.Back();
        GunCameraManager.Instance.Show();
    }

    public override void ChangeTab(int tabIndex) {
        base.ChangeTab(tabIndex);
        // Writes whatever equipGunId holds into the chosen slot, so SetEquipGunId must run before
        // the tab click.
        PlayerData.Instance.UpdateWeaponEquip(tabIndex, equipGunId);
        UIManager.Instance.Hide(UIBoxType.SwitchGunBox);
    }

    public void CloseOnClick() {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        UIManager.Instance.Hide(UIBoxType.SwitchGunBox);
    }
}
