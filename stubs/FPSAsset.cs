// Stand-in for the FPS asset the game is built on (player, weapons, bullets, character damage, input): a small working
// replacement written from the game's calls. There is no physics: the host says what the player aims at.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public delegate void HitEvent(float health);
    public static event HitEvent OnHit;

    public delegate void DieEvent();
    public static event DieEvent OnDie;

    public GameObject weaponCameraObj;
    public PlayerWeapons PlayerWeaponsComponent;
    public bool zoomed;
    public bool invulnerable;
    public float hitPoints = 100f;
    public float maximumHitPoints = 100f;
    public float walkSpeed = 4f;
    public GameObject aimTarget;

    public void AimAt(GameObject target) { aimTarget = target; }

    public void ApplyDamage(float damage)
    {
        if (invulnerable || hitPoints <= 0) return;
        hitPoints = Math.Max(0f, hitPoints - damage);
        if (OnHit != null) OnHit(hitPoints / maximumHitPoints);
        if (hitPoints <= 0 && OnDie != null) OnDie();
    }

    void Update()
    {
        InputControl input = GetComponent<InputControl>();
        transform.position += new Vector3(input.horizontal, 0f, input.vertical) * (walkSpeed * Time.deltaTime);
    }
}

public class InputControl : MonoBehaviour
{
    public delegate float AxisEvent();
    public static event AxisEvent GetHorizontalValue;
    public static event AxisEvent GetVerticalValue;

    public float horizontal;
    public float vertical;
    public bool firePressed;

    public void ButtonDown(GameObject button)
    {
        if (button.name == "Fire")
            firePressed = true; // the weapon takes the shot on its next frame
        else if (button.name == "Zoom")
            GetComponent<FPSPlayer>().zoomed = !GetComponent<FPSPlayer>().zoomed;
    }

    // shots and zoom are taken on the press
    public void ButtonUp(GameObject button) { }

    void Update()
    {
        horizontal = GetHorizontalValue != null ? GetHorizontalValue() : 0f;
        vertical = GetVerticalValue != null ? GetVerticalValue() : 0f;
    }
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
    public GameObject[] weaponOrder;
    public WeaponBehavior CurrentWeaponBehaviorComponent;

    void Start()
    {
        for (int i = 0; i < weaponOrder.Length; i++)
            weaponOrder[i].SetActive(i == firstWeapon);
        CurrentWeaponBehaviorComponent = weaponOrder[firstWeapon].GetComponent<WeaponBehavior>();
    }
}

public class WeaponEffects : MonoBehaviour { }

public class WeaponBehavior : MonoBehaviour
{
    public delegate void BulletsUpdateEvent(int totalBullets, int bulletsLeft);
    public static event BulletsUpdateEvent OnBulletsUpdate;

    public delegate void FireFirstShotEvent();
    public static event FireFirstShotEvent OnFireFirstShot;

    public delegate void FirstShotMissedEvent();
    public static event FirstShotMissedEvent OnFirstShotMissed;

    public delegate bool BulletTimeEffectEvent(WeaponEffects weaponEffectsComponent, WeaponBehavior weaponBehaviour, RaycastHit hit,
        GameObject BulletPrefab, float damageAmt, Vector3 directionArg, Vector3 playerPos, Transform myTransform, bool isPlayer, bool isExplosion);
    public static event BulletTimeEffectEvent BulletTimeEffect;

    public int bulletsPerClip = 5;
    public int bulletsLeft = 5;
    public float damage = 100f;
    public Transform muzzleFlash;
    bool fired;
    InputControl input;
    FPSPlayer player;

    void Start()
    {
        input = FindObjectOfType<InputControl>();
        player = FindObjectOfType<FPSPlayer>();
    }

    void Update()
    {
        if (!input.firePressed) return;
        input.firePressed = false;
        if (bulletsLeft > 0) Fire();
    }

    void Fire()
    {
        bulletsLeft--;
        if (OnBulletsUpdate != null) OnBulletsUpdate(bulletsPerClip, bulletsLeft);
        bool firstShot = !fired;
        fired = true;
        if (firstShot && OnFireFirstShot != null) OnFireFirstShot();

        GameObject target = player.aimTarget;
        CharacterDamage character = target && target.activeInHierarchy ? target.GetComponent<CharacterDamage>() : null;
        if (!character)
        {
            if (firstShot && OnFirstShotMissed != null) OnFirstShotMissed();
            return;
        }

        GameObject bullet = new GameObject("Bullet");
        bullet.SetActive(false);
        bullet.AddComponent<Bullet>();
        bullet.transform.position = muzzleFlash.position;
        RaycastHit hit = new RaycastHit { collider = target.GetComponent<Collider>() };
        Vector3 direction = target.transform.position - transform.position;
        if (BulletTimeEffect == null || !BulletTimeEffect(GetComponent<WeaponEffects>(), this, hit, bullet, damage, direction,
                player.transform.position, transform, false, false))
            character.ApplyDamage(damage);
    }
}

// flies to what was hit and damages it on arrival
public class Bullet : MonoBehaviour
{
    public float flightTime = 1f;
    RaycastHit hit;
    float damage;
    float flown;
    Vector3 start;

    public void SetAttributes(WeaponEffects weaponEffects, RaycastHit hit, float damage, Vector3 direction, Vector3 playerPos,
        Transform shooter, bool isPlayer, bool isExplosion)
    {
        this.hit = hit;
        this.damage = damage;
        start = transform.position;
    }

    void Update()
    {
        flown += Time.deltaTime;
        transform.position = start + (hit.collider.transform.position - start) * Math.Min(1f, flown / flightTime);
        if (flown < flightTime) return;
        gameObject.SetActive(false);
        hit.collider.GetComponent<CharacterDamage>().ApplyDamage(damage);
    }
}

public class CharacterDamage : MonoBehaviour
{
    public delegate bool LastEnemyEvent();
    public static event LastEnemyEvent lastEnemyDelegate;

    public float hitPoints = 100f;

    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0) return;
        hitPoints -= damage;
        if (hitPoints > 0) return;

        gameObject.SetActive(false);
        GamePlayManager gamePlayManager = FindObjectOfType<GamePlayManager>();
        gamePlayManager.S3DCharacterDamage_onDie(gameObject);
        gamePlayManager.CharacterDamage_OnCharacterDied();
        if (lastEnemyDelegate != null) lastEnemyDelegate();
    }
}
