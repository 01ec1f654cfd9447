/*
 * Keeps a player's saved state (settings, currencies and props, amulets, weapons, gun part levels,
 * chapter and level unlocks, stars, achievements, daily tasks, shop and gift flags) in the
 * property store inherited from IJsonData, which the constructor sets up with the key
 * "PlayerData". Lists are kept as delimited strings, with '|' between items and '*' between groups
 * or between the numbers inside one entry. Each compound edit reads the string, parses it, changes
 * one slot, and writes the whole value back. Many setters raise one of the public Action fields
 * after the write, so listeners read the value already stored. Some setters also report progress
 * to AchievementCheckManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerData : IJsonData<PlayerData>
{
    /// <summary>
    /// Bullet, Coin and Jewel each have their own count event; every other PropType is reported
    /// through PropChangeEvent with its type.
    /// </summary>
    public Action<int> BulletChangeEvent;
    public Action<int> CoinChangeEvent;
    public Action<int> JewelChangeEvent;
    /// <summary>
    /// Receives exactly the list given to SetWeaponEquip, which can be null when the equip slots
    /// are cleared.
    /// </summary>
    public Action<List<int>> WeaponStateChangeEvent;
    public Action<List<int>> HaveGunChangeEvent;
    /// <summary>
    /// Arguments are the gun id, the part index, and the new level of that part, as passed to
    /// SetGunPartsLevel(int, int, int).
    /// </summary>
    public Action<int,int,int> GunPartsLevelChangeEvent;
    public Action<string> PropEquipStateChangeEvent;
    public Action<PropType,int> PropChangeEvent;
    /// <summary>
    /// Raised by SetAmulet only when it writes a non-null list, so clearing the store with null
    /// notifies nobody.
    /// </summary>
    public Action<List<Amulet>> AmuletListStateChangeEvent;
    public Action<Amulet> AmuletEquipStateChangeEvent;
    public Action<int> AmuletEditStateChangeEvent;

    /// <summary>
    /// Each shop flag event carries the new bool, and it fires after the flag has been written.
    /// </summary>
    public Action<bool> TimeLimitChangeEvent;
    public Action<bool> DoubleCoinChangeEvent;
    public Action<bool> NewPlayerChangeEvent;
    public Action<bool> KuangFengChangeEvent;
    public Action<bool> JiaoChaChangeEvent;
    public Action<bool> ChangXiangChangeEvent;
    public Action<bool> MonthCardChangeEvent;

    public PlayerData()
    {
        InitData("PlayerData", true, true);
    }

    /// <summary>
    /// Detaches listeners from the events listed below. BulletChangeEvent, CoinChangeEvent and
    /// JewelChangeEvent are not reset here, so their subscribers stay attached after a Clear.
    /// </summary>
    public void Clear()
    {
        WeaponStateChangeEvent = null;
        HaveGunChangeEvent = null;
        GunPartsLevelChangeEvent = null;
        PropChangeEvent = null;
        PropEquipStateChangeEvent = null;
        AmuletListStateChangeEvent = null;
        AmuletEquipStateChangeEvent = null;
        AmuletEditStateChangeEvent = null;
        TimeLimitChangeEvent = null;
        DoubleCoinChangeEvent = null;
        NewPlayerChangeEvent = null;
        KuangFengChangeEvent = null;
        JiaoChaChangeEvent = null;
        ChangXiangChangeEvent = null;
        MonthCardChangeEvent = null;
    }

    /// <summary>
    /// The string getters call ToString on whatever object is stored, so a stored number is
    /// returned in its text form.
    /// </summary>
    public string GetPayVersionType()
    {
        return GetProperty("PayVersionType").ToString();
    }

    public void SetPayVersionType(string ver)
    {
        SetProperty("PayVersionType", ver);
    }

    public string GetPlatformType()
    {
        return GetProperty("PlatformType").ToString();
    }

    public void SetPlatformType(string platform)
    {
        SetProperty("PlatformType", platform);
    }

    public string GetChannelType()
    {
        return GetProperty("ChannelType").ToString();
    }

    public void SetChannelType(string channel)
    {
        SetProperty("ChannelType", channel);
    }

	/// <summary>
	/// The (int) cast unboxes the stored object, so it must be a boxed int. A boxed long or double
	/// throws InvalidCastException here, even though its value would fit.
	/// </summary>
	public int GetHightScore()
	{
		return (int)(GetProperty("HightScore"));
	}
	
	public void SetHightScore(int score)
	{
		SetProperty("HightScore" , score);
	}

    public string GetSecurityCode()
    {
        return GetProperty("SecurityCode").ToString();
    }

    public void SetSecurityCode(string code)
    {
        SetProperty("SecurityCode", code);
    }

    public string GetDeviceId()
    {
        return GetProperty("DeviceId").ToString();
    }

    public void SetDeviceId(string deviceId)
    {
        SetProperty("DeviceId", deviceId);
    }

    #region 首冲界面改动
    /// <summary>
    /// The shop flags under "Shop" are unboxed straight to bool, so the store must hold real bools
    /// there and not the strings "True" or "False".
    /// </summary>
    public bool GetTimeLimit()
    {
        return (bool)GetProperty("Shop", "TimeLimit");
    }

    public void SetTimeLimit(bool state)
    {
        SetProperty("Shop", "TimeLimit", state);
        // The event is raised after SetProperty, so a handler that calls GetTimeLimit sees the new
        // state.
        if (TimeLimitChangeEvent != null)
        {
            TimeLimitChangeEvent(state);
        }
    }

    public bool GetNewPlayer()
    {
        return (bool)GetProperty("Shop", "NewPlayer");
    }

    public void SetNewPlayer(bool state)
    {
        SetProperty("Shop", "NewPlayer", state);
        if (NewPlayerChangeEvent != null)
        {
            NewPlayerChangeEvent(state);
        }
    }

    public bool GetDoubleCoin()
    {
        return (bool)GetProperty("Shop", "DoubleCoin");
    }

    public void SetDoubleCoin(bool state)
    {
        SetProperty("Shop", "DoubleCoin", state);
        if (DoubleCoinChangeEvent != null)
        {
            DoubleCoinChangeEvent(state);
        }
    }

    public bool GetKuangFeng()
    {
        return (bool)GetProperty("Shop", "KuangFeng");
    }

    public void SetKuangFeng(bool state)
    {
        SetProperty("Shop", "KuangFeng", state);
        if (KuangFengChangeEvent != null)
        {
            KuangFengChangeEvent(state);
        }
    }

    public bool GetJiaoCha()
    {
        return (bool)GetProperty("Shop", "JiaoCha");
    }

    public void SetJiaoCha(bool state)
    {
        SetProperty("Shop", "JiaoCha", state);
        if (JiaoChaChangeEvent != null)
        {
            JiaoChaChangeEvent(state);
        }
    }

    /// <summary>
    /// Unlike the other shop flags, OneKeyFullLevel has no change event.
    /// </summary>
    public bool GetOneKeyFullLevel()
    {
        return (bool)GetProperty("Shop", "OneKeyFullLevel");
    }

    public void SetOneKeyFullLevel(bool state)
    {
        SetProperty("Shop", "OneKeyFullLevel", state);
    }
    #endregion

    #region 道具数据
    /// <summary>
    /// Each prop count is kept under "Prop" with the enum member's name as its key, so renaming a
    /// PropType member orphans its saved count.
    /// </summary>
    public int GetPropCount(PropType propType)
    {
        return (int)GetProperty("Prop", propType.ToString());
    }

    /// <summary>
    /// Stores the absolute count and then notifies. For example, SetPropCount(PropType.Coin, 150)
    /// writes 150 and raises CoinChangeEvent(150), but does not raise PropChangeEvent.
    /// </summary>
    public void SetPropCount(PropType propType, int propCount)
    {
        SetProperty("Prop", propType.ToString(), propCount);
        switch (propType)
        {
            case PropType.Bullet:
                if (BulletChangeEvent != null)
                {
                    BulletChangeEvent(propCount);
                }
                break;
            case PropType.Coin:
                if (CoinChangeEvent != null)
                {
                    CoinChangeEvent(propCount);
                }
                break;
            case PropType.Jewel:
                if (JewelChangeEvent != null)
                {
                    JewelChangeEvent(propCount);
                }
                break;
            default:
                break;
        }
        // The three currency types are excluded here because the switch above has already notified
        // them, so each call raises exactly one event.
        if (propType != PropType.Bullet && propType != PropType.Coin && propType != PropType.Jewel)
        {
            if (PropChangeEvent != null)
            {
                PropChangeEvent(propType, propCount);
            }
        }
    }

    /// <summary>
    /// The achievement check gets the added amount, not the new total, and runs before the store is
    /// updated. With a stored count of 4, adding 2 reports 2 to Prop_Count and then writes 6.
    /// Currencies are never counted toward that achievement.
    /// </summary>
    public void AddPropCount(PropType propType,int addCount)
    {
        switch (propType)
        {
            case PropType.Bullet:
            case PropType.Coin:
            case PropType.Jewel:
                break;
            default:
                AchievementCheckManager.Instance.Check(AchievementType.Prop_Count,addCount);
                break;
        }
        int count = GetPropCount(propType);
        SetPropCount(propType, count + addCount);
    }

    /// <summary>
    /// No lower bound is applied. With 3 stored, reducing by 5 writes -2 and raises the matching
    /// event with -2.
    /// </summary>
    public void ReducePropCount(PropType propType, int reduceCount)
    {
        int count = GetPropCount(propType);
        SetPropCount(propType, count - reduceCount);
    }
    #endregion

    #region 护身符数据
    /// <summary>
    /// Rebuilds amulets from six parallel '|' lists under "Amulet" (Id, Quality, Recovery, Defense,
    /// Plus, ExtraHarvest), where index i across all six makes one amulet. Each attribute entry is
    /// either a '*'-joined int list or "0" for none. A new list is built on every call, so changing
    /// a returned Amulet does not change the store until it is passed back through a setter.
    /// </summary>
    public List<Amulet> GetAmulet()
    {
        int[] idList = ConvertTool.StringToAnyTypeArray<int>(GetProperty("Amulet", "Id").ToString(), '|');
        int[] qualityList = ConvertTool.StringToAnyTypeArray<int>(GetProperty("Amulet", "Quality").ToString(), '|');
        // Only the Quality list is checked for null. Its length sets the amulet count, so the
        // other five lists must have at least as many entries or the loop goes out of range.
        if (qualityList == null)
        {
            return null;
        }

        List<Amulet> list = new List<Amulet>();

        string[] recoveryList = ConvertTool.StringToAnyTypeArray<string>(GetProperty("Amulet", "Recovery").ToString(), '|');
        string[] defenseList = ConvertTool.StringToAnyTypeArray<string>(GetProperty("Amulet", "Defense").ToString(), '|');
        string[] plusList = ConvertTool.StringToAnyTypeArray<string>(GetProperty("Amulet", "Plus").ToString(),'|');
        string[] harvestList = ConvertTool.StringToAnyTypeArray<string>(GetProperty("Amulet", "ExtraHarvest").ToString(), '|');

        for (int i = 0; i < qualityList.Length; i++)
        {
            Amulet amulet = new Amulet();
            amulet.id = idList[i];
            amulet.qualityId = qualityList[i];

            // "0" marks an absent attribute and becomes null. A stored "2*5" becomes the array {2,
            // 5}.
            if (recoveryList[i].CompareTo("0") != 0)
            {
                amulet.recoveryId = ConvertTool.StringToAnyTypeArray<int>(recoveryList[i], '*');
            }
            else
            {
                amulet.recoveryId = null;
            }

            if (defenseList[i].CompareTo("0") != 0)
            {
                amulet.defenseId = ConvertTool.StringToAnyTypeArray<int>(defenseList[i], '*');
            }
            else
            {
                amulet.defenseId = null;
            }
            if (plusList[i].CompareTo("0") != 0)
            {
                amulet.plusId = ConvertTool.StringToAnyTypeArray<int>(plusList[i], '*');
            }
            else
            {
                amulet.plusId = null;
            }

            if(harvestList[i].CompareTo("0")!=0)
            {
                amulet.extraHarvest = ConvertTool.StringToAnyTypeArray<int>(harvestList[i], '*');
            }
            else
            {
                amulet.extraHarvest = null;
            }

            list.Add(amulet);
        }
        
        return list;
    }

    /// <summary>
    /// Reverses GetAmulet. For example, one amulet with id 5, quality 2, recovery {1,3}, and no
    /// defense, plus or harvest writes Id "5", Quality "2", Recovery "1*3", and "0" for the other
    /// three. A null or empty attribute array both become "0", so they read back as null.
    /// </summary>
    private void SetAmulet(List<Amulet> list)
    {
        // A null list blanks all six keys. GetAmulet then depends on how ConvertTool parses an
        // empty string.
        if (list == null)
        {
            SetProperty("Amulet", "Id", string.Empty);
            SetProperty("Amulet", "Quality", string.Empty);
            SetProperty("Amulet", "Recovery",string.Empty);
            SetProperty("Amulet", "Defense", string.Empty);
            SetProperty("Amulet", "Plus", string.Empty);
            SetProperty("Amulet", "ExtraHarvest", string.Empty);
        }
        else
        {
            int count = list.Count;
            int[] idArr = new int[count];
            int[] qualityArr = new int[count];
            string[] recoveryArr = new string[count];
            string[] defenseArr = new string[count];
            string[] plusArr = new string[count];
            string[] harvestArr = new string[count];

            for (int i = 0; i < count; i++)
            {
                idArr[i] = list[i].id;
                qualityArr[i] = list[i].qualityId;

                if (list[i].recoveryId == null || list[i].recoveryId.Length == 0)
                {
                    recoveryArr[i] = "0";
                }
                else
                {
                    recoveryArr[i] = ConvertTool.AnyTypeArrayToString(list[i].recoveryId, "*");
                }

                if (list[i].defenseId == null || list[i].defenseId.Length == 0)
                {
                    defenseArr[i] = "0";
                }
                else
                {
                    defenseArr[i] = ConvertTool.AnyTypeArrayToString(list[i].defenseId, "*");
                }

                if(list[i].plusId == null || list[i].plusId.Length == 0)
                {
                    plusArr[i] = "0";
                }
                else
                {
                    plusArr[i] = ConvertTool.AnyTypeArrayToString(list[i].plusId, "*");
                }

                if (list[i].extraHarvest == null || list[i].extraHarvest.Length == 0)
                {
                    harvestArr[i] = "0";
                }
                else
                {
                    harvestArr[i] = ConvertTool.AnyTypeArrayToString(list[i].extraHarvest, "*");
                }
            }

            SetProperty("Amulet", "Id", ConvertTool.AnyTypeArrayToString(idArr, "|"));
            SetProperty("Amulet", "Quality", ConvertTool.AnyTypeArrayToString(qualityArr, "|"));
            SetProperty("Amulet", "Recovery", ConvertTool.AnyTypeArrayToString(recoveryArr, "|"));
            SetProperty("Amulet", "Defense", ConvertTool.AnyTypeArrayToString(defenseArr, "|"));
            SetProperty("Amulet", "Plus", ConvertTool.AnyTypeArrayToString(plusArr, "|"));
            SetProperty("Amulet", "ExtraHarvest", ConvertTool.AnyTypeArrayToString(harvestArr, "|"));
            // The event receives the caller's list object, not a fresh read from the store.
            if(AmuletListStateChangeEvent!=null)
            {
                AmuletListStateChangeEvent(list);
            }
        }
    }

    /// <summary>
    /// A null amulet is ignored, and a missing store is treated as an empty list. Ids are not
    /// checked, so adding an amulet whose id already exists stores a second entry with that id.
    /// </summary>
    public void AddAmulet(Amulet amulet)
    {
        if (amulet == null)
        {
            return;
        }
        List<Amulet> list = GetAmulet();
        if (list == null)
        {
            list = new List<Amulet>();
        }
        list.Add(amulet);
        SetAmulet(list);
    }

    /// <summary>
    /// Removes only the first entry whose id matches. Nothing is written and no event fires when no
    /// entry matches.
    /// </summary>
    public void ReduceAmulet(Amulet amulet)
    {
        List<Amulet> list = GetAmulet();
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == amulet.id)
                {
                    list.RemoveAt(i);
                    SetAmulet(list);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each requested id removes at most one matching amulet, and ids that match nothing are
    /// skipped. The list is always written back afterward, so AmuletListStateChangeEvent fires even
    /// when nothing was removed.
    /// </summary>
    public void ReduceAmuletList(List<int> idList)
    {
        List<Amulet> list = GetAmulet();
        if (list == null)
        {
            Debug.LogError("还未获得护身符");
            return;
        }
        for (int i = 0; i < idList.Count; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].id == idList[i])
                {
                    list.RemoveAt(j);
                    break;
                }
            }
        }
        SetAmulet(list);
    }

    /// <summary>
    /// Removes the first amulet with this id and returns right after writing. When no id matches,
    /// it only logs and leaves the store untouched.
    /// </summary>
    public void ReduceAmulet(int id)
    {
        List<Amulet> list = GetAmulet();
        if (list == null)
        {
            Debug.LogError("还未获得护身符");
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                list.RemoveAt(i);
                SetAmulet(list);
                return;
            }
        }
        Debug.Log("没有该Id的护身符");
    }

    /// <summary>
    /// An empty id unequips; the change event then gets null.
    /// </summary>
    public void SetAmuletEquip(string id)
    {
        // The event value is looked up again after the write, so it is the amulet whose id matches
        // the new string, or null when no stored amulet has that id.
        SetProperty("Player", "AmuletEquip", id);
        if (AmuletEquipStateChangeEvent != null)
        {
            AmuletEquipStateChangeEvent(GetCurrentEquipAmulet());
        }
    }

    public string GetAmuletEquip()
    {
        return GetProperty("Player", "AmuletEquip").ToString();
    }

    /// <summary>
    /// The equipped amulet is stored as an id string. int.Parse throws FormatException for any
    /// non-empty value that is not an integer, for example "5" gives 5 but "a5" throws.
    /// </summary>
    public Amulet GetCurrentEquipAmulet()
    {
        string ids = GetAmuletEquip();
        if (string.IsNullOrEmpty(ids))
        {
            return null;
        }
        int amuletId = int.Parse(ids);
        return GetAmuletById(amuletId);
    }

    /// <summary>
    /// A linear scan over a freshly parsed list that returns the first amulet with a matching id,
    /// or null.
    /// </summary>
    public Amulet GetAmuletById(int id)
    {
        List<Amulet> list = GetAmulet();
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].id==id)
            {
                return list[i];
            }
        }
        return null;
    }
    #endregion

    #region 武器和道具数据
    /// <summary>
    /// Raw string access to the same "Player" keys that GetWeaponEquip and GetPlayerHaveGun parse.
    /// These string setters raise no events.
    /// </summary>
    public string GetWeaponEquipStr()
    {
        return GetProperty("Player", "WeaponEquip").ToString();
    }

    public void SetWeaponEquipStr(string weaponEquipStr)
    {
        SetProperty("Player", "WeaponEquip", weaponEquipStr);
    }

    public string GetPropEquip()
    {
        return GetProperty("Player", "PropEquip").ToString();
    }

    public void SetPropEquip(string propId)
    {
        SetProperty("Player", "PropEquip", propId);
        if (PropEquipStateChangeEvent != null)
        {
            PropEquipStateChangeEvent(propId);
        }
    }

    public string GetHaveGunStr()
    {
        return GetProperty("Player", "HaveGun").ToString();
    }

    public void SetHaveGunStr(string haveGunStr)
    {
        SetProperty("Player", "HaveGun", haveGunStr);
    }

    /// <summary>
    /// Parses the '|' list of equipped weapon ids, so "4|8" gives [4, 8].
    /// </summary>
    public List<int> GetWeaponEquip()
    {
        return ConvertTool.StringToAnyTypeList<int>(GetProperty("Player", "WeaponEquip").ToString(), '|');
    }

    /// <summary>
    /// A null list is stored as an empty string. WeaponStateChangeEvent fires in both branches with
    /// the argument exactly as passed, null included.
    /// </summary>
    public void SetWeaponEquip(List<int> weaponEquip)
    {
        if (weaponEquip == null)
        {
            SetProperty("Player", "WeaponEquip", string.Empty);
        }
        else
        {
            SetProperty("Player", "WeaponEquip", ConvertTool.AnyTypeListToString(weaponEquip, "|"));
        }
        if (WeaponStateChangeEvent != null)
        {
            WeaponStateChangeEvent(weaponEquip);
        }
    }

    /// <summary>
    /// Replaces only the first slot that holds the old id, so [3,7] with old 7 and new 9 becomes
    /// [3,9]. When the old id is absent, it logs an error and writes nothing.
    /// </summary>
    public void UpdateWeaponEquip(int oldWeaponEquip, int newWeaponEquip)
    {
        List<int> weaponEquipList = GetWeaponEquip();
        if (!weaponEquipList.Contains(oldWeaponEquip))
        {
            Debug.LogError("WeaponEquip is not oldWeaponEquip");
            return;
        }
        for (int i = 0; i < weaponEquipList.Count; i++)
        {
            if (weaponEquipList[i] == oldWeaponEquip)
            {
                weaponEquipList[i] = newWeaponEquip;
                break;
            }
        }
        SetWeaponEquip(weaponEquipList);
    }

    /// <summary>
    /// Swaps the first two equip slots, so "4|8" becomes "8|4". The list needs at least two
    /// entries, or indexing [1] throws ArgumentOutOfRangeException.
    /// </summary>
    public void SwitchWeaponEquip()
    {
        List<int> weaponEquipList = GetWeaponEquip();

        int temp = weaponEquipList[0];
        weaponEquipList[0] = weaponEquipList[1];
        weaponEquipList[1] = temp;

        SetWeaponEquip(weaponEquipList);
    }

    #endregion

    #region 设置数据
    /// <summary>
    /// Settings are read back through ToString and float.Parse, so they round-trip through text.
    /// float.Parse uses the current culture's decimal separator.
    /// </summary>
    public float GetMusic()
    {
        return float.Parse(GetProperty("Setting", "Music").ToString());
    }

    public void SetMusic(float value)
    {
        SetProperty("Setting", "Music", value);
    }

    public float GetSound()
    {
        return float.Parse(GetProperty("Setting", "Sound").ToString());
    }

    public void SetSound(float value)
    {
        SetProperty("Setting", "Sound", value);
    }

    public float GetSensitive()
    {
        return float.Parse(GetProperty("Setting", "Sensitive").ToString());
    }

    public void SetSensitive(float value)
    {
        SetProperty("Setting", "Sensitive", value);
    }

    /// <summary>
    /// bool.Parse accepts "True" or "False" in any letter case and throws FormatException for other
    /// text.
    /// </summary>
    public bool GetScreenMode()
    {
        return bool.Parse(GetProperty("Setting", "ScreenMode").ToString());
    }

    public void SetScreenMode(bool value)
    {
        SetProperty("Setting", "ScreenMode", value);
    }

    #endregion

    #region 玩家拥有枪械数据

    /// <summary>
    /// Parses the '|' list of owned gun ids from the same key that GetHaveGunStr returns raw.
    /// </summary>
    public List<int> GetPlayerHaveGun()
    {
        string hasGunStr = GetProperty("Player", "HaveGun").ToString();
        return ConvertTool.StringToAnyTypeList<int>(hasGunStr, '|');
    }

    /// <summary>
    /// Duplicates are not checked, so adding an owned id stores it twice. The Gun_Count check is
    /// reported before the new list is written and HaveGunChangeEvent fires.
    /// </summary>
    public void AddGun(int gunId)
    {
        List<int> gunIdList = GetPlayerHaveGun();
        gunIdList.Add(gunId);
        AchievementCheckManager.Instance.Check(AchievementType.Gun_Count, 1);
        SetPlayerHaveGun(gunIdList);
    }

    private void SetPlayerHaveGun(List<int> haveGun)
    {
        SetProperty("Player", "HaveGun", ConvertTool.AnyTypeListToString(haveGun, "|"));
        if (HaveGunChangeEvent != null)
        {
            HaveGunChangeEvent(haveGun);
        }
    }
    #endregion

    #region 枪械零件等级数据

    /// <summary>
    /// Part levels are kept per gun under "GunPartsLevel", keyed by the gun id's text and stored as
    /// a '|' list with one level per part.
    /// </summary>
    public int[] GetGunPartsLevel(int gunId)
    {
        string levelStr = GetProperty("GunPartsLevel", gunId.ToString()).ToString();
        return ConvertTool.StringToAnyTypeArray<int>(levelStr, '|');
    }

    /// <summary>
    /// The whole-array overload writes silently, with no achievement check and no event.
    /// </summary>
    public void SetGunPartsLevel(int gunId, int[] gunPartsLevel)
    {
        string gunPartsLevelStr = ConvertTool.AnyTypeArrayToString(gunPartsLevel, "|");
        SetProperty("GunPartsLevel", gunId.ToString(), gunPartsLevelStr);
    }

    /// <summary>
    /// Changes one part's level. An index outside the parsed array logs and returns before anything
    /// is written.
    /// </summary>
    public void SetGunPartsLevel(int gunId, int index, int level)
    {
        int[] gunPartsLevel = GetGunPartsLevel(gunId);
        if (index < 0 || index > gunPartsLevel.Length - 1)
        {
            Debug.LogError("index is out range");
            return;
        }
        gunPartsLevel[index] = level;
        SetGunPartsLevel(gunId, gunPartsLevel);
        // Checked after the write, so FullLevel_Count is reported on every call that leaves the
        // gun at its maximum, including a repeat write to a gun that is already full.
        if (GetGunLevel(gunId) == GetMaxGunLevel(gunId))
        {
            AchievementCheckManager.Instance.Check(AchievementType.FullLevel_Count, 1);
        }
        if (GunPartsLevelChangeEvent != null)
        {
            GunPartsLevelChangeEvent(gunId, index, level);
        }
    }

    /// <summary>
    /// The level is the sum of part levels times the gun's upgrade step, plus its base level. Parts
    /// [10,10,10] with an upgrade step of 2 and a base of 5 give 30 × 2 + 5 = 65.
    /// </summary>
    public int GetGunLevel(int id)
    {
        int[] gunPartsLevel = GetGunPartsLevel(id);
        int currentLevel = 0;
        for (int i = 0; i < gunPartsLevel.Length; i++)
        {
            currentLevel += gunPartsLevel[i];
        }
        return currentLevel * GunData.Instance.GetUpgradeLevel(id) + GunData.Instance.GetBaseLevel(id);
    }

    public int GetMaxGunLevel(int id)
    {
        // The maximum uses a part sum of 30. With the values above, the maximum is also 65, so a
        // gun counts as full when its parts sum to 30.
        return 30 * GunData.Instance.GetUpgradeLevel(id) + GunData.Instance.GetBaseLevel(id);
    }
    #endregion

    #region 解锁章节关卡枪械数据

    /// <summary>
    /// Advances progress after the selected chapter, difficulty and level are cleared. Levels 1 to
    /// 6 unlock the next level in the same chapter and difficulty. Level 7 of chapter 3 at
    /// difficulty 3 changes nothing.
    /// </summary>
    public void UnlockNewLevel()
    {
        int chapter = GetCurrentSelectChapter();
        int level = GetCurrentSelectLevel();
        int difficulty = GetCurrentSelectDifficulty();
        if (level == 7)
        {
            if (chapter == 3 && difficulty == 3)
            {
                return;
            }
            // Below difficulty 3, level 7 is marked and the next difficulty of the same chapter
            // opens at level 1, only when this is the chapter's highest unlocked difficulty.
            if (difficulty < 3)
            {
                SetUnlockLevelState(chapter, difficulty, 7);
                if (GetChapterUnLockDifficulty(chapter) == difficulty)
                {
                    SetChapterUnLockDifficulty(chapter, difficulty + 1);
                    SetUnlockLevelState(chapter, difficulty + 1, 1);
                }
            }
            // This runs after the difficulty branch and applies at any difficulty. When the
            // cleared chapter is also the highest unlocked chapter, the next chapter opens at
            // difficulty 1, level 1. For example, clearing 1-1-7 on fresh progress opens chapter 1
            // difficulty 2 and chapter 2 difficulty 1.
            if (chapter < 3)
            {
                if (GetCurrentUnLockChapter() == chapter)
                {
                    SetHadUnlockChapter(chapter + 1);
                    SetChapterUnLockDifficulty(chapter + 1, 1);
                    SetUnlockLevelState(chapter + 1, 1, 1);
                }
            }
        }
        else
        {
            SetUnlockLevelState(chapter, difficulty, level + 1);
        }
    }

    public int GetCurrentUnLockChapter()
    {
        return GetHadUnlockChapter();
    }

    /// <summary>
    /// Reports the unlocked level of the highest unlocked chapter at that chapter's highest
    /// unlocked difficulty.
    /// </summary>
    public int GetCurrentUnLockLevel()
    {
        int chapter = GetCurrentUnLockChapter();
        return GetUnlockLevelState(chapter, GetChapterUnLockDifficulty(chapter));
    }
    
    public int GetCurrentUnLockLevel(int chapterId, int difficultyId)
    {
        return GetUnlockLevelState(chapterId, difficultyId);
    }

    public int GetCurrentSelectLevel()
    {
        return (int)GetProperty("CurrentSelectLevel");
    }

    public void SetCurrentSelectLevel(int levelId)
    {
        SetProperty("CurrentSelectLevel", levelId);
    }

    public int GetCurrentSelectChapter()
    {
        return (int)GetProperty("CurrentSelectChapter");
    }

    public void SetCurrentSelectChapter(int chapter)
    {
        SetProperty("CurrentSelectChapter", chapter);
    }

    public int GetCurrentSelectDifficulty()
    {
        return (int)GetProperty("CurrentSelectDifficulty");
    }

    public void SetCurrentSelectDifficulty(int difficulty)
    {
        SetProperty("CurrentSelectDifficulty", difficulty);
    }

    /// <summary>
    /// Joins the digits as difficulty, chapter, level, so difficulty 2, chapter 1, level 5 gives
    /// "215" and the result 215. A part with two or more digits would run into the next part.
    /// </summary>
    public int GetCurrentLevelId()
    {
        System.Text.StringBuilder levelIdStr = new System.Text.StringBuilder();
        levelIdStr.Append(GetCurrentSelectDifficulty())
                    .Append(GetCurrentSelectChapter())
                    .Append(GetCurrentSelectLevel());
        return int.Parse(levelIdStr.ToString());
    }
    
    public int GetCurrentId()
    {
        return LevelData.Instance.GetId(GetCurrentLevelId());
    }

    public string GetChapterDifficultyState()
    {
        return GetProperty("ChapterDifficultyState").ToString();
    }

    public void SetChapterDifficultyState(string state)
    {
        SetProperty("ChapterDifficultyState", state);
    }

    /// <summary>
    /// ChapterDifficultyState is a '*' list with one highest unlocked difficulty per chapter. For
    /// "3*1*1", chapter 1 returns 3. Chapter ids are clamped to 1..3, so 0 reads chapter 1.
    /// </summary>
    public int GetChapterUnLockDifficulty(int chapterId)
    {
        int[] arr = ConvertTool.StringToAnyTypeArray<int>(GetProperty("ChapterDifficultyState").ToString(), '*');
        chapterId = Mathf.Clamp(chapterId, 1, 3);
        return arr[chapterId - 1];
    }

    /// <summary>
    /// Rewrites the whole '*' string with one chapter's entry replaced. The same clamp applies, so
    /// an out-of-range chapter id overwrites chapter 1 or chapter 3.
    /// </summary>
    public void SetChapterUnLockDifficulty(int chapterId, int difficultyLevel)
    {
        int[] levelArray = ConvertTool.StringToAnyTypeArray<int>(GetProperty("ChapterDifficultyState").ToString(), '*');
        chapterId = Mathf.Clamp(chapterId, 1, 3);
        levelArray[chapterId - 1] = difficultyLevel;
        SetProperty("ChapterDifficultyState", ConvertTool.AnyTypeArrayToString(levelArray, "*"));
    }

    /// <summary>
    /// HadUnlockChapter goes through ToString and int.Parse, so it reads correctly whether it is
    /// stored as a number or as text.
    /// </summary>
    public int GetHadUnlockChapter()
    {
        return int.Parse(GetProperty("HadUnlockChapter").ToString());
    }

    public void SetHadUnlockChapter(int chapterId)
    {
        SetProperty("HadUnlockChapter", chapterId);
    }

    public string GetUnlockLevelState()
    {
        return GetProperty("UnlockLevelState").ToString();
    }

    public void SetUnlockLevelState(string state)
    {
        SetProperty("UnlockLevelState", state);
    }

    /// <summary>
    /// UnlockLevelState holds one group per chapter split by '*', and each group is a '|' list with
    /// one unlocked level per difficulty. For "7|2|0*1|0|0*0|0|0", chapter 2 difficulty 1 returns
    /// 1. Both ids are clamped to 1..3.
    /// </summary>
    public int GetUnlockLevelState(int chapterId, int difficultyId)
    {
        chapterId = Mathf.Clamp(chapterId, 1, 3);
        difficultyId = Mathf.Clamp(difficultyId, 1, 3);
        string state = GetProperty("UnlockLevelState").ToString();
        string[] arr = ConvertTool.StringToAnyTypeArray<string>(state, '*');
        int[] levels = ConvertTool.StringToAnyTypeArray<int>(arr[chapterId - 1], '|');
        return levels[difficultyId - 1];
    }

    /// <summary>
    /// Changes one cell of the nested string and re-joins both levels. Every other chapter and
    /// difficulty is written back unchanged.
    /// </summary>
    public void SetUnlockLevelState(int chapterId, int difficultyId, int state)
    {
        chapterId = Mathf.Clamp(chapterId, 1, 3);
        difficultyId = Mathf.Clamp(difficultyId, 1, 3);
        string stateStr = GetProperty("UnlockLevelState").ToString();
        string[] arr = ConvertTool.StringToAnyTypeArray<string>(stateStr, '*');
        int[] levels = ConvertTool.StringToAnyTypeArray<int>(arr[chapterId - 1], '|');
        levels[difficultyId - 1] = state;
        string levelsStr = ConvertTool.AnyTypeArrayToString(levels, "|");
        arr[chapterId - 1] = levelsStr;
        string val = ConvertTool.AnyTypeArrayToString(arr, "*");
        SetProperty("UnlockLevelState", val);
    }

    /// <summary>
    /// Sets progress directly to the given point. Every earlier chapter still at difficulty 1 or
    /// below gets difficulty 1 marked as level 7 and difficulty 2 opened at level 1. In the target
    /// chapter, lower difficulties are set to 7. HadUnlockChapter is overwritten even when the new
    /// value is lower.
    /// </summary>
    public void SetUnlockLevel(int chapterId, int difficultyId, int levelId)
    {
        chapterId = Mathf.Clamp(chapterId, 1, 3);
        difficultyId = Mathf.Clamp(difficultyId, 1, 3);
        levelId = Mathf.Clamp(levelId, 1, 7);

        SetHadUnlockChapter(chapterId);
        for (int i = 1; i < chapterId; i++)
        {
            if (GetChapterUnLockDifficulty(i) <= 1)
            {
                SetChapterUnLockDifficulty(i, 2);
                SetUnlockLevelState(i, 1, 7);
                SetUnlockLevelState(i, 2, 1);
            }
        }

        SetChapterUnLockDifficulty(chapterId, difficultyId);
        for (int i = 1; i < difficultyId; i++)
        {
            SetUnlockLevelState(chapterId, i, 7);
        }
        SetUnlockLevelState(chapterId, difficultyId, levelId);

    }

    /// <summary>
    /// Stars are stored per chapter key, with '*' between difficulties and '|' between levels.
    /// Unlike the unlock state, nothing is clamped here.
    /// </summary>
    public string GetLevelStarCount(int chapterId)
    {
        return GetProperty("LevelStarCount", chapterId.ToString()).ToString();
    }

    public void SetLevelStarCount(int chapterId, string state)
    {
        SetProperty("LevelStarCount", chapterId.ToString(), state);
    }

    /// <summary>
    /// The ids are 1-based, and no range check is applied. Difficulty or level 0, or a value past
    /// the stored groups, throws IndexOutOfRangeException.
    /// </summary>
    public int GetLevelStarCount(int chapterId, int difficultyId, int levelId)
    {
        string  stateStr = GetProperty("LevelStarCount", chapterId.ToString()).ToString();
        string[] strSplit = stateStr.Split('*');
        int[] arr = ConvertTool.StringToAnyTypeArray<int>(strSplit[difficultyId - 1], '|');
        return arr[levelId - 1];
    }

    /// <summary>
    /// Read, replace one level's star count, and write back the chapter's whole '*'/'|' string. No
    /// event fires.
    /// </summary>
    public void SetLevelStarCount(int chapterId, int difficultyId, int levelId, int starCount)
    {
        string stateStr = GetProperty("LevelStarCount", chapterId.ToString()).ToString();
        string[] arr = stateStr.Split('*');
        int[] array = ConvertTool.StringToAnyTypeArray<int>(arr[difficultyId - 1], '|');
        array[levelId - 1] = starCount;
        string starCountStr = ConvertTool.AnyTypeArrayToString(array, "|");
        arr[difficultyId - 1] = starCountStr;
        string val = ConvertTool.AnyTypeArrayToString(arr, "*");
        SetProperty("LevelStarCount", chapterId.ToString(), val);
    }
    #endregion

    #region 成就数据
    /// <summary>
    /// The whole-array setter writes first and then passes the same array to
    /// AchievementCheckManager.RefreshCurrentId, so the manager and the store stay in step.
    /// </summary>
    public void SetAchievementCurrentId(int[] idArr)
    {
        SetProperty("Achievement", "CurrentId", ConvertTool.AnyTypeArrayToString(idArr, "|"));
        AchievementCheckManager.Instance.RefreshCurrentId(idArr);
    }

    /// <summary>
    /// Out-of-range indexes return silently with no write. In range, the change goes through the
    /// array setter, so the manager refresh also happens.
    /// </summary>
    public void SetAchievementCurrentId(int index, int id)
    {
        int[] idArr = GetAchievementCurrentId();
        if (index < 0 || index >= idArr.Length)
        {
            return;
        }
        idArr[index] = id;
        SetAchievementCurrentId(idArr);
    }

    public int[] GetAchievementCurrentId()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "CurrentId").ToString(), '|');
    }

    /// <summary>
    /// Count and CurrentState writes are not forwarded to AchievementCheckManager. Only CurrentId
    /// and FinishState trigger a refresh.
    /// </summary>
    public void SetAchievementCurrentCount(int[] countArr)
    {
        SetProperty("Achievement", "CurrentCount", ConvertTool.AnyTypeArrayToString(countArr, "|"));
    }

    public void SetAchievementCurrentCount(int index, int count)
    {
        int[] countArr = GetAchievementCurrentCount();
        if (index < 0 || index >= countArr.Length)
        {
            return;
        }
        countArr[index] = count;
        SetAchievementCurrentCount(countArr);
    }

    public int[] GetAchievementCurrentCount()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "CurrentCount").ToString(), '|');
    }

    /// <summary>
    /// No bounds check here, so an index outside the stored list throws IndexOutOfRangeException,
    /// unlike the silent return in the matching setter.
    /// </summary>
    public int GetAchievementCurrentCount(int index)
    {
        int[] countArr = GetAchievementCurrentCount();
        return countArr[index];
    }

    public void SetAchievementCurrentState(int[] stateArr)
    {
        SetProperty("Achievement", "CurrentState", ConvertTool.AnyTypeArrayToString(stateArr, "|"));
    }

    public void SetAchievementCurrentState(int index, int state)
    {
        int[] stateArr = GetAchievementCurrentState();
        if (index < 0 || index >= stateArr.Length)
        {
            return;
        }
        stateArr[index] = state;
        SetAchievementCurrentState(stateArr);
    }

    public int[] GetAchievementCurrentState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "CurrentState").ToString(), '|');
    }

    /// <summary>
    /// Writes the finish flags and then hands the same array to RefreshFinishState.
    /// </summary>
    public void SetAchievementFinishState(int[] stateArr)
    {
        SetProperty("Achievement", "FinishState", ConvertTool.AnyTypeArrayToString(stateArr, "|"));
        AchievementCheckManager.Instance.RefreshFinishState(stateArr);
    }

    public void SetAchievementFinishState(int index, int state)
    {
        int[] stateArr = GetAchievementFinishState();
        if (index < 0 || index >= stateArr.Length)
        {
            return;
        }
        stateArr[index] = state;
        SetAchievementFinishState(stateArr);
    }

    public int[] GetAchievementFinishState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "FinishState").ToString(), '|');
    }

    public int GetAchievementFinishState(int index)
    {
        int[] stateArr = GetAchievementFinishState();
        return stateArr[index];
    }

    #endregion

    #region 每日任务数据

    /// <summary>
    /// The daily date string is stored and returned exactly as given. No parsing or comparison
    /// happens in this class.
    /// </summary>
    public string GetDailyDateTime()
    {
        return GetProperty("Daily", "DateTime").ToString();
    }

    public void SetDailyDateTime(string dateTime)
    {
        SetProperty("Daily", "DateTime", dateTime);
    }

    /// <summary>
    /// The daily task arrays use the same '|' layout and the same silent range checks as the
    /// achievement arrays, but nothing else is notified.
    /// </summary>
    public void SetDailyCurrentCount(int[] countArr)
    {
        SetProperty("Daily", "CurrentCount", ConvertTool.AnyTypeArrayToString(countArr, "|"));
    }

    public void SetDailyCurrentCount(int index, int count)
    {
        int[] countArr = GetDailyCurrentCount();
        if (index < 0 || index >= countArr.Length)
        {
            return;
        }
        countArr[index] = count;
        SetDailyCurrentCount(countArr);
    }

    public int[] GetDailyCurrentCount()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Daily", "CurrentCount").ToString(), '|');
    }

    /// <summary>
    /// Like its achievement counterpart, this throws for an index outside the stored list.
    /// </summary>
    public int GetDailyCurrentCount(int index)
    {
        int[] countArr = GetDailyCurrentCount();
        return countArr[index];
    }

    public void SetDailyCurrentState(int[] stateArr)
    {
        SetProperty("Daily", "CurrentState", ConvertTool.AnyTypeArrayToString(stateArr, "|"));
    }

    public void SetDailyCurrentState(int index, int state)
    {
        int[] stateArr = GetDailyCurrentState();
        if (index < 0 || index >= stateArr.Length)
        {
            return;
        }
        stateArr[index] = state;
        SetDailyCurrentState(stateArr);
    }

    public int[] GetDailyCurrentState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Daily", "CurrentState").ToString(), '|');
    }

    public int GetDailyCurrentState(int index)
    {
        int[] stateArr = GetDailyCurrentState();
        return stateArr[index];
    }
    #endregion

    #region 新手引导数据
    public bool GetGuideState()
    {
        return bool.Parse(GetProperty("Guide").ToString());
    }

    public void SetGuideState(bool guideState)
    {
        SetProperty("Guide", guideState);
    }
    #endregion

    #region 自动弹药数据
    /// <summary>
    /// The timestamp is written as text and parsed with long.Parse, so it keeps full 64-bit range
    /// through any store that holds it as a string.
    /// </summary>
    public long GetBulletRecoverLT()
    {
        return long.Parse(GetProperty("BulletRecoverLT").ToString());
    }

    public void SetBulletRecoverLT(long lt)
    {
        SetProperty("BulletRecoverLT", lt.ToString());
    }

    #endregion

    #region 礼包数据
    /// <summary>
    /// Gift flags are read through bool.Parse, so stored "True"/"False" strings and boxed bools
    /// both work, unlike the direct casts used for the shop flags.
    /// </summary>
    public bool GetPlayBreathingEffectState()
    {
        return bool.Parse(GetProperty("Gift", "PlayBreathingEffect").ToString());
    }

    public void SetPlayBreathingEffectState(bool state)
    {
        SetProperty("Gift", "PlayBreathingEffect", state);
    }

    public bool GetPlayFingerGuideState()
    {
        return bool.Parse(GetProperty("Gift", "PlayFingerGuide").ToString());
    }

    public void SetPlayFingerGuideState(bool state)
    {
        SetProperty("Gift", "PlayFingerGuide", state);
    }

    public bool GetATypeBagState()
    {
        return bool.Parse(GetProperty("Gift", "ATypeBag").ToString());
    }

    public void SetATypeBagState(bool state)
    {
        SetProperty("Gift", "ATypeBag", state);
    }

    public bool GetBTypeBagState()
    {
        return bool.Parse(GetProperty("Gift", "BTypeBag").ToString());
    }

    public void SetBTypeBagState(bool state)
    {
        SetProperty("Gift", "BTypeBag", state);
    }

    public bool GetCTypeBagState()
    {
        return bool.Parse(GetProperty("Gift", "CTypeBag").ToString());
    }

    public void SetCTypeBagState(bool state)
    {
        SetProperty("Gift", "CTypeBag", state);
    }
    #endregion

    #region 月卡     
    /// <summary>
    /// The MonthCard group mixes both read styles. IsShowedMonthCardGift and MonthCardGiftCostState
    /// are parsed from text, while the others unbox directly and need a boxed bool or int in the
    /// store.
    /// </summary>
    public void SetIsShowedMonthCardGift(bool var)
    {
        SetProperty("MonthCard","IsShowedMonthCardGift", var);
    }

    public bool GetIsShowedMonthCardGift()
    {
        return bool.Parse(GetProperty("MonthCard","IsShowedMonthCardGift").ToString());
    }

    /// <summary>
    /// Only this month card setter raises an event, and it fires after the write. Calling ToString
    /// on the key literal returns the same string.
    /// </summary>
    public void SetMonthCardGiftState(bool state)
    {
        SetProperty("MonthCard", "MonthCardGiftState".ToString(), state);
        if(MonthCardChangeEvent!=null)
        {
            MonthCardChangeEvent(state);
        }
    }

    public bool GetMonthCardGiftState()
    {
        return (bool)GetProperty("MonthCard","MonthCardGiftState");
    }
 
    public void SetBuyMonthCardDate(int month)
    {
        SetProperty("MonthCard","BuyMonthCardDate".ToString(), month);
    }

    /// <summary>
    /// The direct (int) unbox requires the stored value to be a boxed int, as SetBuyMonthCardDate
    /// writes it.
    /// </summary>
    public int GetBuyMonthCardDate()
    {
        return (int)GetProperty("MonthCard", "BuyMonthCardDate");
    }

    public void SetMonthCardGiftAutoRenewState(bool state)
    {
        SetProperty("MonthCard", "MonthCardGiftAutoRenewState".ToString(), state);
    }

    public bool GetMonthCardGiftAutoRenewState()
    {
        return (bool)GetProperty("MonthCard", "MonthCardGiftAutoRenewState");
    } 
    
    public void SetMonthCardGiftRewardsState(bool state)
    {
        SetProperty("MonthCard", "MonthCardGiftRewardsState".ToString(), state);
    }

    public bool GetMonthCardGiftRewardsState()
    {
        return (bool)GetProperty("MonthCard", "MonthCardGiftRewardsState");
    }

    public bool GetMonthCardGiftCostState()
    {
        return bool.Parse(GetProperty("MonthCard", "MonthCardGiftCostState").ToString());
    }

    public void SetMonthCardGiftCostState(bool state)
    {
        SetProperty("MonthCard", "MonthCardGiftCostState", state);
    }

    public int GetMonthCardGiftCost()
    {
        return (int)GetProperty("MonthCard", "MonthCardGiftCost");
    }

    public void SetMonthCardGiftCost(int cost)
    {
        SetProperty("MonthCard", "MonthCardGiftCost", cost);
    }
    #endregion

    #region 畅享礼包     
    /// <summary>
    /// The getter names contain "ChangXiangd", but they read the same keys that their setters
    /// write, IsShowedChangXiangGift and IsPopUpChangXiangGift.
    /// </summary>
    public bool GetIsShowedChangXiangdGift()
    {
        return bool.Parse(GetProperty("ChangXiang", "IsShowedChangXiangGift").ToString());
    }

    public void SetIsShowedChangXiangGift(bool var)
    {
        SetProperty("ChangXiang", "IsShowedChangXiangGift", var);
    }
    
    public bool GetIsPopUpChangXiangdGift()
    {
        return bool.Parse(GetProperty("ChangXiang", "IsPopUpChangXiangGift").ToString());
    }

    public void SetIsPopUpChangXiangGift(bool var)
    {
        SetProperty("ChangXiang", "IsPopUpChangXiangGift", var);
    }

    /// <summary>
    /// The gift state is unboxed directly and is the only ChangXiang value with an event. The
    /// cost-state flag is parsed from text, and the cost is unboxed as an int.
    /// </summary>
    public bool GetChangXiangGiftState()
    {
        return (bool)GetProperty("ChangXiang", "ChangXiangGiftState");
    }

    /// <summary>
    /// Writes first and then raises ChangXiangChangeEvent, so a listener reading
    /// GetChangXiangGiftState sees the new state.
    /// </summary>
    public void SetChangXiangGiftState(bool state)
    {
        SetProperty("ChangXiang", "ChangXiangGiftState".ToString(), state);
        if (ChangXiangChangeEvent != null)
        {
            ChangXiangChangeEvent(state);
        }
    }

    public bool GetChangXiangGiftCostState()
    {
        return bool.Parse(GetProperty("ChangXiang", "ChangXiangGiftCostState").ToString());
    }

    public void SetChangXiangGiftCostState(bool state)
    {
        SetProperty("ChangXiang", "ChangXiangGiftCostState", state);
    }

    public int GetChangXiangGiftCost()
    {
        return (int)GetProperty("ChangXiang", "ChangXiangGiftCost");
    }

    public void SetChangXiangGiftCost(int cost)
    {
        SetProperty("ChangXiang", "ChangXiangGiftCost", cost);
    }
    #endregion
}
