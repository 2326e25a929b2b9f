/*
 * Shows and stores the player's total coins and kills: both live only in PlayerPrefs, and each
 * setter writes its value, then refreshes both texts. Awake sets the static Instance, so the last
 * HeaderFooter to awaken is the one others reach.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate
{
    /// <summary>
    /// the header with the player's total coins and kills, kept in PlayerPrefs
    /// </summary>
    public class HeaderFooter : MonoBehaviour
    {
        public static HeaderFooter Instance;

        public Text _coinsText;
        public Text _killsText;

        public int TotalCoins
        {
            get { return PlayerPrefs.GetInt("TotalCoins", 0); }
            set { PlayerPrefs.SetInt("TotalCoins", value); UpdateTexts(); }
        }

        public int TotalKills
        {
            get { return PlayerPrefs.GetInt("TotalKills", 0); }
            set { PlayerPrefs.SetInt("TotalKills", value); UpdateTexts(); }
        }

        void Awake()
        {
            Instance = this;
        }

        void OnEnable()
        {
            UpdateTexts();
        }

        void UpdateTexts()
        {
            _coinsText.text = TotalCoins.ToString();
            _killsText.text = TotalKills.ToString();
        }
    }
}
