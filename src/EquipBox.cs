/*
 * Equipment page of the package screen. It shows the equipped guns, the equipped prop and the
 * equipped amulet, and lets the player spin a 3D model of the first gun. Init reads the current
 * state from PlayerData once and then subscribes to its change events, so each handler both builds
 * the first view and applies later updates. Gun models come from the UIGunPool spawn pool. The add
 * buttons switch the owning PackageBox to the matching tab, which requires SetData to have stored
 * that box first.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;
/// <summary>
/// 装备装扮
/// </summary>
public class EquipBox : UIPackageBase
{
    public GunItem[] gunItemArr;    //已装备枪支
    public GameObject btnAdd;       //装炮按钮
    public GameObject btnSwitch;    //切换按钮
    public EasyFontTextMesh nameText;
    public EasyFontTextMesh levelText;
    public Transform modelContainer;    //模型容器
    //道具栏
    public GameObject propBtnAdd1;
    public GameObject propBtnAdd2;
    public GameObject propItem1;
    public GameObject propItem2;
    public tk2dSprite propIconSprite1;
    public tk2dSprite propIconSprite2;
    public tk2dSprite propBgSprite1;
    public tk2dSprite propBgSprite2;
    public EasyFontTextMesh propCountText;

    private PackageBox packageBox;
    private PropType equipPropType;
    private List<int> haveEquipWeaponList = new List<int>();
    private SpawnPool gunPool;
    private Transform curGunModel;
    /// <summary>
    /// Assigning a different transform despawns the old one back to the pool, so only one model is
    /// on show. Assigning the same transform, or the first one, despawns nothing.
    /// </summary>
    public Transform CurGunModel
    {
        get { return curGunModel; }
        set
        {
            if (curGunModel != null && curGunModel != value)
                gunPool.Despawn(curGunModel);
            curGunModel = value;
        }
    }


    /// <summary>
    /// Multiplier that turns the horizontal speed into degrees per frame around the world up axis.
    /// </summary>
    private float rotationSpeed = 10;
    /// <summary>
    /// Rate at which the fling speed eases toward the idle drift after release.
    /// </summary>
    private float lerpSpeed = 1;
    /// <summary>
    /// Current rotation speed; only its x part turns the model.
    /// </summary>
    private Vector3 theSpeed;

    /// <summary>
    /// Smoothed mouse speed during a drag, used as the fling speed on release.
    /// </summary>
    private Vector3 avgSpeed;
    private bool isDragging = false;
    private Vector3 targetSpeedX;

    private bool stopRotate;

    /// <summary>
    /// 装备状态改变
    /// </summary>
    private void WeaponStateChange(List<int> weaponEquiList)
    {
        if (weaponEquiList == null) return;
        // The list is kept so that slot 0 always tracks the first equipped gun, whose model is
        // shown.
        haveEquipWeaponList = weaponEquiList;
        for (int i = 0; i < haveEquipWeaponList.Count; i++)
            gunItemArr[i].SetGunId(haveEquipWeaponList[i], this);
        // With one gun, the second slot and the switch button hide and the add button appears;
        // with two guns it is the reverse.
        if (haveEquipWeaponList.Count < 2)
        {
            gunItemArr[1].gameObject.SetActive(false);
            btnSwitch.SetActive(false);
            btnAdd.SetActive(true);
        }
        else
        {
            gunItemArr[1].gameObject.SetActive(true);
            btnSwitch.SetActive(true);
            btnAdd.SetActive(false);
        }
        SetGunData(haveEquipWeaponList[0]);
    }
    /// <summary>
    /// 道具栏道具状态改变(数量改变)
    /// </summary>
    private void PropCountChange(PropType propType, int count)
    {
        // Only a change to the equipped prop's type updates the count label.
        if (propType == equipPropType)
            propCountText.text = "x" + count;
    }
    /// <summary>
    /// 道具栏道具装备状态改变
    /// </summary>
    private void PropEquipStateChange(string propIdStr)
    {
        // An empty id means no prop is equipped, so the add button replaces the prop item.
        if (string.IsNullOrEmpty(propIdStr))
        {
            propBtnAdd1.SetActive(true);
            propItem1.SetActive(false);
        }
        else
        {
            propBtnAdd1.SetActive(false);
            propItem1.SetActive(true);

            int propId = int.Parse(propIdStr);
            // Prop ids are one higher than PropType values, so prop id 1 maps to PropType value 0.
            equipPropType = (PropType)(propId - 1);
            propIconSprite1.SetSprite(PropData.Instance.GetIconName(propId));
            propCountText.text = "x" + PlayerData.Instance.GetPropCount(equipPropType);
            PropQualityType propQualityType = PropData.Instance.GetPropQualityType(propId);
            // Background sprite names follow the pattern prop_<lowercase quality>_bg.
            propBgSprite1.SetSprite("prop_" + propQualityType.ToString().ToLower() + "_bg");
        }
    }
    /// <summary>
    /// 护身符状态改变
    /// </summary>
    private void AmuletEquipStateChange(Amulet amuletStruct)
    {
        if (amuletStruct == null)
        {
            propBtnAdd2.SetActive(true);
            propItem2.SetActive(false);
        }
        else
        {
            propBtnAdd2.SetActive(false);
            propItem2.SetActive(true);
            propIconSprite2.SetSprite("amulet");
            // The amulet's quality id is read as a PropQualityType so the prop backgrounds can be
            // reused.
            PropQualityType type = (PropQualityType)amuletStruct.qualityId;
            propBgSprite2.SetSprite("prop_" + type.ToString().ToLower() + "_bg");
        }
    }

    public override void Init()
    {
        // The pool must be fetched before WeaponStateChange, which spawns the first model.
        gunPool = PoolManager.Pools["UIGunPool"];
        //枪械状态改变事件侦听
        WeaponStateChange(PlayerData.Instance.GetWeaponEquip());
        PropEquipStateChange(PlayerData.Instance.GetPropEquip());
        AmuletEquipStateChange(PlayerData.Instance.GetCurrentEquipAmulet());
        PlayerData.Instance.WeaponStateChangeEvent += WeaponStateChange;
        PlayerData.Instance.PropChangeEvent += PropCountChange;
        PlayerData.Instance.PropEquipStateChangeEvent += PropEquipStateChange;
        PlayerData.Instance.AmuletEquipStateChangeEvent += AmuletEquipStateChange;
    }
    private void SetGunData(int gunId)
    {
        nameText.text = GunData.Instance.GetGunName(gunId);
        levelText.text = "等级: " + PlayerData.Instance.GetGunLevel(gunId).ToString();
        // Spawning goes through the CurGunModel setter, which despawns the previous model.
        // Position and angles are reset so that each gun starts facing the same way.
        CurGunModel = gunPool.Spawn(GunData.Instance.GetUIGunPrefabName(gunId));
        CurGunModel.parent = modelContainer;
        CurGunModel.localScale = Vector3.one * GunData.Instance.GetGunPrefabScale(gunId);
        CurGunModel.localPosition = new Vector3(-168.5f, -64, 20);
        CurGunModel.localEulerAngles = Vector3.zero;
    }
    public override void SetData(PackageBox box)
    {
        base.SetData(box);
        packageBox = box;
    }
    public override void ChangeTab(int tabIndex)
    {
        base.ChangeTab(tabIndex);
    }
    public void WeaponOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        UIManager.Instance.Show(UIBoxType.WeaponBox);
    }
    public void SwitchOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        PlayerData.Instance.SwitchWeaponEquip();
    }
    public void AddGunOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        packageBox.ChangeTab((int)PackageContentType.Gun);
    }
    public void AddPropOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        packageBox.ChangeTab((int)PackageContentType.Prop);
    }
    public void AddPartOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        packageBox.ChangeTab((int)PackageContentType.Part);
    }
    private void SlideOnDown()
    {
        isDragging = true;
        stopRotate = false;
    }
    private void Update()
    {
        if (stopRotate) return;
        // While the left button is held during a drag, mouse motion is smoothed into avgSpeed,
        // with the horizontal axis negated.
        if (Input.GetMouseButton(0) && isDragging)
        {
            theSpeed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
            avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 5);
        }
        else
        {
            // On release, the smoothed speed becomes the fling speed, once.
            if (isDragging)
            {
                theSpeed = avgSpeed;
                isDragging = false;
            }

            // After release, the speed eases toward 0.03 in the direction of its sign, so the
            // model keeps a slow drift instead of stopping. Because Mathf.Sign(0) is 1, a model
            // that was never dragged drifts at positive speed.
            float t = Time.deltaTime * lerpSpeed;
            float sx = Mathf.Sign(theSpeed.x);
            float sy = Mathf.Sign(theSpeed.y);
            theSpeed = Vector3.Lerp(theSpeed, new Vector3(sx, sy) * 0.03f, t);
        }

        // Only the x part rotates the model, about the world up axis, by speed times rotationSpeed
        // degrees each frame.
        CurGunModel.Rotate(Vector3.up * theSpeed.x * rotationSpeed, Space.World);
    }
}
