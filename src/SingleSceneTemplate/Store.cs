/*
 * Forwards play, shop and back clicks to onSTbuttonclick subscribers and selects a clicked gun
 * only when it is owned. Guns below soldGuns count as owned once their weaponPurchased key is 1,
 * which the unlock-all purchase sets for each of them.
 */
using UnityEngine;

namespace SingleSceneTemplate
{
    public class Store : MonoBehaviour
    {
        public delegate void STButtonClick(int index);
        public static event STButtonClick onSTbuttonclick;

        public const int soldGuns = 3; // guns 0 to 2 are sold, the others are free

        // 0 play, 1 shop, 2 back
        public void OnButtonClick(int index)
        {
            if (onSTbuttonclick != null) onSTbuttonclick(index);
        }

        public void OnGunClick(int gun)
        {
            // Gun 1 needs "weaponPurchased1" to be 1, while gun 4 is always owned.
            bool owned = gun >= soldGuns || PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + gun, 0) == 1;
            if (owned)
                SessionManager.currentSelectedGunIndex = gun;
            Debug.Log("Gun " + gun + (owned ? " selected" : " is not owned"));
        }

        public void OnUnlockAllGunsPurchased()
        {
            for (int i = 0; i < soldGuns; i++)
                PlayerPrefs.SetInt(Constants.KEY_WEAPON_PURCHASED + i, 1);
        }
    }
}
