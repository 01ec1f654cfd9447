/*
 * Runs the weapon shop screen. Guns are grouped into tabs, one gun is shown as a rotatable 3D
 * model with its stats and price, and buttons let the player buy, equip or upgrade it. Init gets
 * the object pools and the owned and equipped lists, subscribes to player data changes, then
 * builds a tab and a weapon list for each gun group and selects tab 1. Choosing a gun goes through
 * SetGunData, which swaps the spawned model and updates the buttons. Update spins the model from
 * mouse drags, with inertia after release.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class WeaponBox : UIBoxBase
{
    public static WeaponBox Instance;

    //左边滑动区域
    public Transform tabContainer;
    public Transform itemContainer;
    //中间武器模型容器
    public Transform modelContainer;
    //三个按钮
    public GameObject BtnBuy;
    public GameObject BtnEquip;
    public GameObject BtnHaveEquip;
    //面板显示参数信息
    public GunDetailBox gunDetailBox;
    //枪的名字和价格
    public EasyFontTextMesh nameText;
    public tk2dSprite iconSprite;
    public EasyFontTextMesh countText;

    private SpawnPool itemPool;
    private SpawnPool gunPool;

    private PropType costType;
    private int costCount;

    //拿到的枪的列表和已经装备的枪的列表
    private List<int> haveGunList = new List<int>();
    /// <summary>
    /// Equipping adds at most two ids here; with two already equipped, the switch dialog opens
    /// instead.
    /// </summary>
    private List<int> haveEquipWeaponList = new List<int>();

    /// <summary>
    /// Usable gun ids grouped by id divided by ten; each key becomes one tab and one weapon list.
    /// </summary>
    private Dictionary<int, List<int>> gunListDict = new Dictionary<int, List<int>>();
    private Dictionary<int, WeaponItem> weaponDict = new Dictionary<int, WeaponItem>();

    private Dictionary<int, TabItem> tabDict = new Dictionary<int, TabItem>();

    private int curTabKey;
    public int CurTabKey
    {
        get { return curTabKey; }
        set
        {
            if (curTabKey != value)
            {
                // The old tab and list are switched off only if registered, but the new key must
                // exist in both dictionaries or the lookup throws.
                if (tabDict.ContainsKey(curTabKey))
                {
                    tabDict[curTabKey].SetTabState(false);
                    weaponDict[curTabKey].SetWeaponState(false);
                }
                curTabKey = value;

                tabDict[curTabKey].SetTabState(true);
                weaponDict[curTabKey].SetWeaponState(true);
            }
        }
    }

    private Transform curGunModel;
    public Transform CurGunModel
    {
        get { return curGunModel; }
        set
        {
            // Replacing the shown model returns the old one to the gun pool; assigning the same
            // model again keeps it.
            if (curGunModel != null && curGunModel != value)
            {
                gunPool.Despawn(curGunModel);
            }
            curGunModel = value;
        }
    }

    private int curGunId;
    public void SetGunData(int gunId)
    {
        curGunId = gunId;
        nameText.text = GunData.Instance.GetGunName(gunId);
        gunDetailBox.SetData(gunId);
        int costTypeId = GunData.Instance.GetCostType(gunId);
        // The cost's prop id is used both as a PropType for spending and for the icon lookup.
        costType = PropData.Instance.GetPropType(costTypeId);
        costCount = GunData.Instance.GetCostCount(gunId);
        iconSprite.SetSprite(PropData.Instance.GetIconName(costTypeId));
        countText.text = costCount.ToString();

        SetEquipState();
        //中间枪支模型
        CurGunModel = gunPool.Spawn(GunData.Instance.GetUIGunPrefabName(gunId));
        // The model goes into the container at a fixed local offset and is scaled per gun from the
        // data table.
        CurGunModel.parent = modelContainer;
        CurGunModel.localScale = Vector3.one * GunData.Instance.GetGunPrefabScale(gunId);
        CurGunModel.localPosition = new Vector3(-23, 48.5f, 20);
        CurGunModel.localEulerAngles = Vector3.zero;
    }

    private void SetEquipState()
    {
        // Not owned shows Buy; owned but not equipped shows Equip; owned and equipped shows the
        // equipped marker.
        if (haveGunList.Contains(curGunId))
        {
            if (haveEquipWeaponList.Contains(curGunId))
            {
                BtnBuy.SetActive(false);
                BtnEquip.SetActive(false);
                BtnHaveEquip.SetActive(true);

            }
            else
            {
                BtnBuy.SetActive(false);
                BtnEquip.SetActive(true);
                BtnHaveEquip.SetActive(false);
            }
        }
        else
        {

            BtnBuy.SetActive(true);
            BtnEquip.SetActive(false);
            BtnHaveEquip.SetActive(false);
        }
    }

    public override void Init()
    {
        base.Init();

        Instance = this;

        itemPool = PoolManager.Pools["UIItemPool"];
        gunPool = PoolManager.Pools["UIGunPool"];

        // The event handlers below replace both lists whenever player data reports a change.
        haveGunList = PlayerData.Instance.GetPlayerHaveGun();
        haveEquipWeaponList = PlayerData.Instance.GetWeaponEquip();

        PlayerData.Instance.WeaponStateChangeEvent += WeaponStateChange;
        PlayerData.Instance.HaveGunChangeEvent += HaveGunChange;

        InitData();
    }

    private void InitData()
    {
        int rowCount = GunData.Instance.GetDataRow();

        int i = 1, tabKey = 1;
        int staIndex = 1;
        for (i = 1; i <= rowCount; i++)
        {
            int id = GunData.Instance.GetGunId(i);
            // Rows flagged as not in use are left out of every tab.
            if (!GunData.Instance.GetIsUse(id))
            {
                continue;
            }
            // Example: gun id 23 goes under tab key 2.
            tabKey = id / 10;
            if (!gunListDict.ContainsKey(tabKey))
            {
                gunListDict.Add(tabKey, new List<int>());
            }
            gunListDict[tabKey].Add(id);
        }
        foreach (var key in gunListDict.Keys)
        {
            //tabList
            Transform trans = itemPool.Spawn("TabItem");
            trans.parent = tabContainer;
            // Tabs sit 115 apart starting at x -285, placed by key and not by dictionary order:
            // key 1 at -285, key 3 at -55.
            trans.localPosition = new Vector3(-285 + (key - staIndex) * 115, 0, 0);
            TabItem tabItem = trans.GetComponent<TabItem>();
            tabItem.SetTabIndex(key, this);
            tabItem.SetTabState(false);
            // Each tab takes its title from the type name of the first usable gun in its group.
            tabItem.SetTabTitle(GunData.Instance.GetGunTypeName(gunListDict[key][0]));
            tabItem.SetLayer(UIBoxType.WeaponBox);
            tabDict.Add(key, tabItem);

            //itemList
            trans = itemPool.Spawn("WeaponItem");
            trans.parent = itemContainer;
            trans.localPosition = Vector3.zero;
            WeaponItem weaponItem = trans.GetComponent<WeaponItem>();
            weaponItem.InitData(gunListDict[key], this);
            weaponItem.SetWeaponState(false);
            weaponDict.Add(key, weaponItem);
        }
        // A group with key 1 must exist. Since curTabKey starts at 0, this first call switches tab
        // 1 on through the setter.
        CurTabKey = 1;
    }

    public override void ChangeTab(int tabIndex)
    {
        base.ChangeTab(tabIndex);
        CurTabKey = tabIndex;
    }

    private void WeaponStateChange(List<int> weaponEquiList)
    {
        // Refreshes the buttons at once, since the equipped gun may have changed.
        haveEquipWeaponList = weaponEquiList;
        SetEquipState();
    }

    private void HaveGunChange(List<int> hadGunList)
    {
        // Only stores the list; the buttons pick it up on the next SetEquipState call.
        haveGunList = hadGunList;
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Back()
    {
        base.Back();

    }

    /// <summary>
    /// 显示这个界面的时候，桌面显示金币，钻石面板
    /// </summary>
    public override void CurrentFocusPanel()
    {
        base.CurrentFocusPanel();
        PropertyBox.Instance.Show();
    }

    public override void LossFocus()
    {
        base.LossFocus();
    }

    //当枪没有被购买的时候才能点这个
    public void BuyOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click,1f);
        // Buying needs enough of the gun's cost prop; the cost is deducted before the gun is
        // added.
        if (PlayerData.Instance.GetPropCount(costType) >= costCount)
        {
            PlayerData.Instance.ReducePropCount(costType, costCount);
            PlayerData.Instance.AddGun(curGunId);
            SetEquipState();
        }
        else
        {
            // When the player lacks the cost, the ShenHe pay version opens the shop on the
            // matching currency tab. Other versions offer a gift pack, and any cost that is not
            // coins is treated as jewels.
            if (PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe)
            {
                if (costType == PropType.Coin)
                {
                    //跳转到铸币处
                    ShopBox.Instance.ChangeTab((int)ShopType.Coin);
                }
                else
                {
                    //跳转到钻石处
                    ShopBox.Instance.ChangeTab((int)ShopType.Jewel);
                }
                UIManager.Instance.Show(UIBoxType.ShopBox);
            }
            else
            {
                PayType payType;
                if (costType == PropType.Coin)
                {
                    payType = PayType.CoinGift;
                }
                else
                {
                    payType = PayType.JewelGift;
                }
                PropNotEnoughBox.Instance.Show(payType, null);
            }
        }
    }

    //装备枪，组装枪的副属性和主属性
    //如果你只有一支枪
    //你已经装备了两支枪

    public void EquiOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        // Records the player's current level id on every equip tap, including taps that open the
        // switch dialog.
        CollectInfoEvent.SendEvent(CollectInfoEventType.Weapon_Equip, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
        if (haveEquipWeaponList.Count < 2)
        {
            haveEquipWeaponList.Add(curGunId);
            // The updated list is written back so player data holds the new equip set.
            PlayerData.Instance.SetWeaponEquip(haveEquipWeaponList);
            SetEquipState();
        }
        else
        {
            SwitchGunBox.Instance.SetEquipGunId(curGunId);
            UIManager.Instance.Show(UIBoxType.SwitchGunBox);
        }
    }

    public void UpgradeOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        UIManager.Instance.Show(UIBoxType.UpgradeBox);
    }

    //旋转枪
    private void SlideOnDown()
    {
        // Enables dragging; Update turns the following mouse motion into spin.
        isDragging = true;
        stopRotate = false;
    }

    private Vector3 theSpeed;
    private Vector3 avgSpeed;

    private bool isDragging = false;
    private Vector3 targetSpeedX = new Vector3();

    bool stopRotate = false;

    /// <summary>
    /// Degrees per frame applied per unit of theSpeed.x.
    /// </summary>
    float rotationSpeed = 10f;
    //停下的速度
    float lerpSpeed = 1f;

    /// <summary>
    /// Runs every frame and rotates CurGunModel, so SetGunData must have spawned a model before
    /// this screen is active.
    /// </summary>
    void Update()
    {
        if (stopRotate)
        {
            return;
        }

        if (Input.GetMouseButton(0) && isDragging == true)
        {
            // Both axes are recorded, but only the x component later drives the rotation.
            theSpeed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);

            // avgSpeed smooths the drag speed, so on release the spin takes the recent average
            // rather than the last frame's value.
            avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 5);
        }
        else
        {
            if (isDragging == true)
            {
                theSpeed = avgSpeed;
                isDragging = false;
            }

            var t = Time.deltaTime * lerpSpeed;
            // Spin eases toward 0.03 in its current direction rather than to zero, so the gun
            // keeps turning slowly. Mathf.Sign returns 1 for zero, so a still gun drifts in the
            // positive direction.
            var x = Mathf.Sign(theSpeed.x);
            var y = Mathf.Sign(theSpeed.y);
            theSpeed = Vector3.Lerp(theSpeed, new Vector3(x, y) * 0.03f, t);
        }

        // Example: a theSpeed.x of 0.03 turns the gun 0.3 degrees each frame around the world up
        // axis.
        CurGunModel.transform.Rotate(Vector3.up * theSpeed.x * rotationSpeed, Space.World);
    }
}
