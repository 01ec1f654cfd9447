/*
 * A hitscan gun that fires one ray from the camera per shot. SetData builds the stats from the
 * player's gun part levels and the level's recommendations, and loads the clip from the bullet
 * inventory. Update counts down the cooldown, repeats Fire while the trigger is held on automatic
 * guns and advances any reload. Bullets leave the inventory only when a reload's timer ends, so
 * cancelling the reload through Exchange costs nothing.
 */
using UnityEngine;

public class OnceWeapon : WeaponBase
{
    protected Transform cameraTran;

    protected string fireSoundName;
    protected string reloadSoundName;

    protected string particleFireName;
    protected Vector3 particleFirePos;

    /// <summary>
    /// Spread state: r and angle hold the last random offset, and maxR bounds r.
    /// </summary>
    protected float angle;
    protected float r;
    protected float maxR;

    protected RaycastHit hit;
    protected ZombieCollider zombieCollider;

    float fireAnimTime;
    float reloadAnimTime;
    protected float fireAnimSpeed;
    protected float reloadAnimSpeed;

    float reloadTime;

    public OnceWeapon()
    {

    }

    public override void Init()
    {
        base.Init();

        // Rays start at the parent transform, so the weapon must be a child of the camera.
        cameraTran = transform.parent;
    }

    public override void SetData(int id)
    {
        base.SetData(id);
        this.id = id;

        int[] partsLevel = PlayerData.Instance.GetGunPartsLevel(id);
        coolTime = GunPartsAddtionData.Instance.GetGunCurShoootingSpeed(id, partsLevel);
        originDamage = GunPartsAddtionData.Instance.GetGunCurDamage(id, partsLevel);

        int currentLevelId = PlayerData.Instance.GetCurrentLevelId();
        int[] gunArr = UILevelData.Instance.GetRecommendGunArr(currentLevelId);
        System.Collections.Generic.List<int> gunList = new System.Collections.Generic.List<int>();
        for (int i = 0; i < gunArr.Length; i++)
        {
            // Recommended entries divided by ten give a gun type, which is compared with id / 10
            // below.
            gunList.Add(gunArr[i] / 10);
        }
        int recommendFire = UILevelData.Instance.GetRecommendFire(currentLevelId);

        int curLv = PlayerData.Instance.GetGunLevel(id);
        // Example multiplier: 1 + 0.05 amulet + 0.1 for a recommended type - 0.2 for a gun level
        // below the recommended fire gives 0.95, so originDamage 100 becomes 95.
        float damagePercent = 1;
        damagePercent += PlayerController.Instance.UseAmuletWeaponPropertyAddDamage(id);

        int gunType = id / 10;
        if (gunList.Contains(gunType))
        {
            damagePercent += 0.1f;
        }

        if (curLv < recommendFire)
        {
            damagePercent -= 0.2f;
        }
        else if (curLv > recommendFire)
        {
            damagePercent += 0.1f;
        }
        damage = originDamage * damagePercent;

        isCanHoldToFire = GunData.Instance.GetIsCanHoldToFire(id);
        fireSoundName = GunData.Instance.GetFireSoundName(id);
        reloadSoundName = GunData.Instance.GetReloadSoundName(id);
        reloadSpeed = GunPartsAddtionData.Instance.GetGunCurReloadSpeed(id, partsLevel);
        MaxBulletCount = Mathf.RoundToInt(GunPartsAddtionData.Instance.GetGunCurClipSze(id, partsLevel));
        int ownBulletCount = PlayerData.Instance.GetPropCount(PropType.Bullet);
        // The clip is filled from the inventory. With 50 owned and a clip of 30, the clip gets 30
        // and 20 remain; with 20 owned, the clip gets all 20 and the inventory drops to 0.
        if (ownBulletCount > MaxBulletCount)
        {
            BulletCount = MaxBulletCount;
            PlayerData.Instance.ReducePropCount(PropType.Bullet, BulletCount);
        }
        else
        {
            BulletCount = ownBulletCount;
            PlayerData.Instance.SetPropCount(PropType.Bullet, 0);
        }

        fireAnimTime = GunData.Instance.GetFireAnimTime(id);
        reloadAnimTime = GunData.Instance.GetReloadAnimTime(id);
        headshotDamageRate = GunData.Instance.GetHeadShotDamageRate(id);
        stability = GunPartsAddtionData.Instance.GetGunCurStability(id, partsLevel);
        fireDistance = GunPartsAddtionData.Instance.GetGunCurShootingDistance(id, partsLevel);

        // Higher stability narrows the spread: stability 4 caps the sideways offset at 0.25 per
        // unit of forward.
        maxR = 1 / stability;
        // Fire and reload animations are sped up or slowed to fit the gameplay timings; a 0.5 s
        // fire clip with a 0.25 s cooldown plays at speed 2.
        fireAnimSpeed = fireAnimTime / coolTime;
        reloadAnimSpeed = reloadAnimTime / reloadSpeed;

        // The cooldown starts at zero, so the first shot can fire at once.
        coolTimeCount = 0;

        string gunName = GunData.Instance.GetGunPrefabName(id);
        particleFireName = WeaponData.Instance.GetFireName(gunName);
        particleFirePos = WeaponData.Instance.GetFirePos(gunName);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.Instance.IsPause)
        {
            return;
        }

        if (coolTimeCount > 0)
        {
            coolTimeCount -= Time.deltaTime;
        }

        // Automatic weapons call Fire every frame while the trigger is held, and Fire's cooldown
        // check limits the actual rate.
        if (isCanHoldToFire && isFireDown)
        {
            Fire();
        }

        ReloadUpdate(Time.deltaTime);
    }

    public override void FireOnDown()
    {
        if (isReloading)
        {
            return;
        }

        isFireDown = true;

        // Weapons that can't be held fire once per press.
        if (!isCanHoldToFire)
        {
            Fire();
        }
    }

    Vector3 GetBulletDirection()
    {
        // The angle is a whole number of degrees from 0 to 359 and r runs from 0 to maxR. The
        // offset lies in the camera's right-up plane and is added to the unit forward vector.
        r = Random.Range(0, maxR);
        angle = Random.Range(0, 360);
        float radians = Mathf.PI * (angle / 180);
        float right = r * Mathf.Sin(radians);
        float up = r * Mathf.Cos(radians);

        return cameraTran.forward + right * cameraTran.right + up * cameraTran.up;
    }

    public override float GetDamage(Vector3 hitPoint, float damage, bool isHeadShot)
    {
        float percent = 0;
        if (isHeadShot)
        {
            percent += headshotDamageRate;
            percent += PlayerController.Instance.UseAmuletShotHeadPropertyAddDamage();
        }

        if (GameData.Instance.isMagicBullet)
        {
            percent += GameData.Instance.magicBulletDamagePercent;
        }
        percent += PlayerController.Instance.UseAmuletHpPropertyAddDamage();
        // Bonuses are fractions of originDamage added to the passed damage. With damage 95,
        // originDamage 100 and a headshot rate of 1.5 the result is 245, halved to 122.5 at or
        // beyond fireDistance.
        damage += originDamage * percent;

        float dis = Vector3.Distance(hitPoint, cameraTran.position);

        if (dis < fireDistance)
        {
            return damage;
        }
        else
        {
            return damage / 2f;
        }
    }

    public override void Fire()
    {
        if (isReloading)
        {
            return;
        }

        // The checks run in order: an active reload blocks firing, an empty clip starts a reload
        // instead of a shot, and only then is the cooldown checked.
        if (BulletCount <= 0)
        {
            Reload();
            return;
        }

        if (coolTimeCount > 0)
        {
            return;
        }

        if (Physics.Raycast(cameraTran.position, GetBulletDirection(), out hit, 100, layerMask))
        {
            switch (hit.transform.tag)
            {
                case "Zombie":
                    zombieCollider = hit.transform.GetComponent<ZombieCollider>();
                    if (zombieCollider.colliderType == ZombieCollider.ColliderType.Head)
                    {
                        GameData.Instance.PerfectCount += 1;
                        zombieCollider.ShotHead(GetDamage(hit.point, damage, true));
                    }
                    else if (zombieCollider.colliderType == ZombieCollider.ColliderType.Body)
                    {
                        GameData.Instance.AttackCount += 1;
                        zombieCollider.ShotBody(GetDamage(hit.point, damage, false));
                    }
                    ParticleManager.Instance.ShowWorldParticle("FX_shouji01", hit.point, Vector3.zero, 2);
                    break;
                case "Boss":
                    GameData.Instance.AttackCount += 1;
                    BossItem bossItem = hit.transform.GetComponent<BossItem>();
                    // Boss and Ball hits skip the headshot and distance rules and get only the hp
                    // amulet bonus.
                    bossItem.BeAttack(damage * (1 + PlayerController.Instance.UseAmuletHpPropertyAddDamage()));
                    break;
                case "Ball":
                    GameData.Instance.AttackCount += 1;
                    PoisonBall poisonBall = hit.transform.GetComponent<PoisonBall>();
                    poisonBall.BeAttack(damage * (1 + PlayerController.Instance.UseAmuletHpPropertyAddDamage()));
                    break;
                case "Wall":
                    ParticleManager.Instance.ShowWorldParticle("FX_shouqiang_zidan01", hit.point, cameraTran.eulerAngles, 2);
                    ParticleManager.Instance.ShowDanKong("dankong", hit.point, 2, 0, hit.normal, null, false);
                    break;
            }
        }

        // The shot is spent whether or not the ray hit anything.
        ParticleManager.Instance.ShowLocalParticle(particleFireName, particleFirePos, Vector3.zero, 2, transform);
        coolTimeCount = coolTime;

        AudioManager.Instance.PlaySoundByName(fireSoundName, 1);
        animManager.SetSpeed(fireAnimSpeed);
        animManager.Fire();
        BulletCount--;
        GameData.Instance.UseBulletCount += 1;
    }

    public override void FireOnUp()
    {
        isFireDown = false;
    }

    public override void Exchange()
    {
        if (isReloading)
        {
            // Cancelling clears only the sound and the flag; no bullets have moved yet, so the
            // clip and the inventory stay as they were.
            AudioManager.Instance.StopSoundByName(reloadSoundName);
            isReloading = false;
        }
    }

    public override void Reload()
    {
        if (isReloading)
        {
            return;
        }

        // Reloading needs inventory bullets. With none, the bullet purchase box opens and the game
        // pauses, unless PayVersionType is ShenHe.
        int propCount = PlayerData.Instance.GetPropCount(PropType.Bullet);
        if (propCount > 0)
        {
            AudioManager.Instance.PlaySoundByName(reloadSoundName, reloadAnimSpeed);
            isReloading = true;
            animManager.SetSpeed(reloadAnimSpeed);
            animManager.Reload();
            // reloadSpeed is used as the reload duration in seconds.
            reloadTime = reloadSpeed;
        }
        else
        {
            if (MonoSingletonBase<PlatformSetting>.Instance.PayVersionType != PayVersionItemType.ShenHe)
            {
                PropNotEnoughBox.Instance.Show(PayType.BulletGift, null);
                GameData.Instance.IsPause = true;
            }
        }
    }

    void ReloadUpdate(float deltaTime)
    {
        if (!isReloading)
        {
            return;
        }

        // The clip is topped up when the timer ends. With a maximum of 30, a clip of 5 and 40
        // owned, 25 are taken and 15 remain; with 10 owned the clip becomes 15 and the inventory
        // 0.
        if (reloadTime <= 0)
        {
            isReloading = false;
            int needCount = MaxBulletCount - BulletCount;
            int ownCount = PlayerData.Instance.GetPropCount(PropType.Bullet);
            if (ownCount > needCount)
            {
                PlayerData.Instance.ReducePropCount(PropType.Bullet, needCount);
                BulletCount = MaxBulletCount;
            }
            else
            {
                needCount = BulletCount + ownCount;
                PlayerData.Instance.SetPropCount(PropType.Bullet, 0);
                BulletCount = needCount;
            }
        }

        reloadTime -= deltaTime;
    }

    public override void OnPause()
    {
        // Speed 0 freezes the animator. OnResume sets it to 1, and the next Fire or Reload sets
        // its own speed again.
        animManager.SetSpeed(0);
        AudioManager.Instance.PauseSound();
    }

    public override void OnResume()
    {
        animManager.SetSpeed(1);
        AudioManager.Instance.UnPauseSound();
    }
}
