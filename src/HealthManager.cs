/*
 * Tracks the player's health, kept in UserPrefs.health, and the shield charge in
 * UserPrefs.shieldFactor, saving UserPrefs after each change. Both damage methods scale hits by
 * mission number, update the MenuManager health bar, and play a blood animation once each time
 * health falls to 25 or below. On reaching zero they either offer a single revive or end the
 * level. The revive path slows time and shows a death sprite, and WaitForDeadEffect then restores
 * normal speed and spawns the revive screen. Because isReviveShown is only reset in Start, the
 * revive is offered at most once per component start.
 */
using UnityEngine;
using System.Collections;
using System;

public class HealthManager : MonoBehaviour
{
    private const float MAX_HEALTH_VALUE = 100f;
    /// <summary>
    /// A working copy: each damage call reloads it from UserPrefs.health before subtracting, so
    /// UserPrefs holds the real value.
    /// </summary>
    public float health = 0f;
    private float shieldDamage = 0f;
    bool medicalKitTutorialShown = false;

    private bool isReviveShown = false;
    private bool isHealthWarningShown = false;

    // Use this for initialization
    void Start()
    {
        medicalKitTutorialShown = false;
        isReviveShown = false;
        // Each time this component starts, the stored health is reset to full (100) and saved.
        UserPrefs.health = MAX_HEALTH_VALUE;
        UserPrefs.Save();
		isHealthWarningShown=false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SubtractShield()
    {
        Debug.Log("Sheild Damage " + shieldDamage + " Type " + UserPrefs.currentShieldType + " F " + UserPrefs.shieldFactor);
        // Each call uses one shield charge; at zero or below, both the shield type and the factor
        // are reset to 0 so no shield remains.
        UserPrefs.shieldFactor--;
        UserPrefs.Save();
        if (UserPrefs.shieldFactor <= 0)
        {
            SingeltonBase<MenuManager>.Instance.setShieldSprite();
            UserPrefs.currentShieldType = 0;
            UserPrefs.shieldFactor = 0;
            UserPrefs.Save();
        }
        else
        {
            SingeltonBase<MenuManager>.Instance.setShieldSprite();
        }
    }

    public void subtractHealth(AnimationController.EnemyBulletDamage damage)
    {
        float Damage = 0f;
        // Bullet tiers map to 1, 2 or 3 points; any other value leaves 0.
        if (damage == AnimationController.EnemyBulletDamage.LOW)
        {
            Damage = 1f;
        }
        else if (damage == AnimationController.EnemyBulletDamage.MEDIUM)
        {
            Damage = 2f;
        }

        else if (damage == AnimationController.EnemyBulletDamage.HIGH)
        {
            Damage = 3f;
        }

        // Missions numbered 2 or lower take 25% less damage and later missions take double: a HIGH
        // hit costs 2.25 in mission 1 and 6 in mission 3.
        if (UserPrefs.currentMissionNo <= 2)
        {
            Damage -= Damage * 0.25f;
        }
        else
        {
            Damage *= 2f;
        }

        health = UserPrefs.health;
        
        health -= Damage;
        // The stored health never goes below 0.
        UserPrefs.health = health < 0f ? 0f : health;
        SingeltonBase<MenuManager>.Instance.setHealthBar(health);
		// The warning flag makes the blood animation play once per drop to 25 or below; climbing
		// back above 25 re-arms it.
		if(UserPrefs.health <= 25f && !isHealthWarningShown)
		{
			isHealthWarningShown=true;
		    SingeltonBase<MenuManager>.Instance.bloodAnimation();
		}
		else if(UserPrefs.health > 25f)
		{
			isHealthWarningShown=false;
		}
		
        // The revive offer needs a rewarded ad ready and no earlier revive, and setting
        // isStoryModeActive makes later zero-health hits skip this branch. Otherwise the first
        // zero-health hit ends the level and sets isGameOver, which stops the level end from
        // running again.
        if (health <= 0f && !ModeController.isStoryModeActive && !GameManager.isGameOver && UnityAdsHelper.IsReady("rewardedVideoZone") && !isReviveShown)
        {
            ModeController.isStoryModeActive = true;
            isReviveShown = true;
            MissionManager.LastBullet = true;
            Time.timeScale = 0.6f;
            SingeltonBase<MenuManager>.Instance.displayDeathSprite();
            StartCoroutine(WaitForDeadEffect());
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
        }
        else if (health <= 0f && !GameManager.isGameOver)
        {
            SingeltonBase<MenuManager>.Instance.levelEnd();
            GameManager.isGameOver = true;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);

        }
		UserPrefs.Save();
    }

    /// <summary>
    /// Follows the same flow as subtractHealth but takes a raw damage amount: 10 becomes 7.5 in
    /// missions numbered up to 2 and 20 after that.
    /// </summary>
    public void subtractHealth_(float damage)
    {
        float Damage = damage;

        if (UserPrefs.currentMissionNo <= 2)
        {
			Damage -= Damage * 0.25f;
		}
		else
		{
			Damage*=2f;
		}



        // The unscaled amount is compared here, so passing exactly UserPrefs.MAX_HEALTH_VALUE
        // kills outright, whatever the mission scaling.
        if (damage == UserPrefs.MAX_HEALTH_VALUE)
        {
            health = 0f;
        }
        else
        {
            health = UserPrefs.health;
            health -= Damage;
        }


        UserPrefs.health = health < 0f ? 0f : health;


        SingeltonBase<MenuManager>.Instance.setHealthBar(health);
		if(UserPrefs.health <= 25f && !isHealthWarningShown)
		{
			isHealthWarningShown=true;
			SingeltonBase<MenuManager>.Instance.bloodAnimation();
		}
		else if(UserPrefs.health > 25f)
		{
			isHealthWarningShown=false;
		}
		
        if (health <= 0f && !ModeController.isStoryModeActive && !GameManager.isGameOver && UnityAdsHelper.IsReady("rewardedVideoZone") && !isReviveShown)
        {
            ModeController.isStoryModeActive = true;
            isReviveShown = true;
            MissionManager.LastBullet = true;
            Time.timeScale = 0.6f;
            SingeltonBase<MenuManager>.Instance.displayDeathSprite();
            StartCoroutine(WaitForDeadEffect());
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
        }
        else if (health <= 0f && !GameManager.isGameOver)
        {
            SingeltonBase<MenuManager>.Instance.levelEnd();
            GameManager.isGameOver = true;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);

        }
		UserPrefs.Save();
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at a timeScale of 0.6 the 0.8-second wait lasts about
    /// 1.33 real seconds. After that, normal speed returns and the ReviveScreen prefab is loaded
    /// from Resources and instantiated.
    /// </summary>
    IEnumerator WaitForDeadEffect()
    {
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = Time.fixedDeltaTime * Time.timeScale;
        Instantiate(Resources.Load("Menus_/ReviveScreen"));
    }
}
