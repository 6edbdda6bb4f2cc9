/*
 * Drives two UI fill bars from the player's reload messages, with only one bar enabled at a time:
 * weapon-reload progress fills ReloadWeaponBar, and ammo-reload progress fills ReloadAmmoBar. The
 * handlers subscribe in Awake and unsubscribe in OnDestroy.
 */
using PririLix.Messages;
using UnityEngine;
using UnityEngine.UI;

public class AimFightMode2 : MonoBehaviour
{
    public Image ReloadAmmoBar;
    public Image ReloadWeaponBar;

    private void Awake()
    {
        Player.Reload.Subscribe(OnReload);
        Player.ReloadWeapon.Subscribe(OnReloadWeapon);
    }

    private void OnReloadWeapon(float value)
    {
        ReloadAmmoBar.enabled = false;
        ReloadWeaponBar.enabled = true;

        if (value >= 0.99f)
        {
            ReloadWeaponBar.enabled = false;
            ReloadAmmoBar.enabled = true;
            ReloadAmmoBar.fillAmount = 1f;
        }
        else
        {
            ReloadWeaponBar.fillAmount = value;
        }
    }

    private void OnDestroy()
    {
        Player.Reload.Unscribe(OnReload);
        Player.ReloadWeapon.Unscribe(OnReloadWeapon);
    }

    private void OnReload(float value)
    {
        ReloadWeaponBar.enabled = false;
        ReloadAmmoBar.enabled = true;

      
        // Values from 0.9 upward snap to a full bar, so 0.93 shows as 1.
        if (value >= 0.9f)
        {
            value = 1;
        }

        ReloadAmmoBar.fillAmount = value;
    }
}
