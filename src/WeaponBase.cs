/*
 * Shared state and empty hooks for weapons. OnceWeapon and its subclasses fill in firing,
 * reloading and damage, and other code drives them through these virtual methods.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour
{
    public AnimatorManager animManager;

    public bool isCanHoldToFire;
    public bool isFireDown;
    public bool isReloading;

    public int id;
    public float coolTime;
    public float coolTimeCount;
    public float reloadSpeed;
    public float damage;
    public float originDamage;
    public float headshotDamageRate;
    public float stability;
    public float fireDistance;
    int bulletCount;
    int maxBulletCount;

    /// <summary>
    /// Default layer mask for the weapon raycasts.
    /// </summary>
    public int layerMask = 98304;

    public int BulletCount
    {
        get
        {
            return bulletCount;
        }
        // Every clip change is copied into GameData.Instance.BulletCount, so the clip must be set
        // through this property and not the backing field.
        set
        {
            bulletCount = value;
            GameData.Instance.BulletCount = value;
        }
    }

    public int MaxBulletCount
    {
        get
        {
            return maxBulletCount;
        }
        set
        {
            maxBulletCount = value;
        }
    }

    public virtual void Init()
    {
        // Needs an AnimatorManager on the same object, which is set up here before any other hook
        // uses animManager.
        animManager = transform.GetComponent<AnimatorManager>();
        animManager.Init();
    }

    public virtual void SetData(int id)
    {
    }

    public virtual void FireOnDown()
    {
    }

    public virtual void Fire()
    {
    }

    public virtual void FireOnUp()
    {
    }

    public virtual void Exchange()
    {
    }

    public virtual void Reload()
    {
    }

    public virtual void Run()
    {
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    /// <summary>
    /// The default ignores its arguments and returns the stored damage.
    /// </summary>
    public virtual float GetDamage(Vector3 hitPoint, float damage, bool isHeadShot)
    {
        return this.damage;
    }
}
