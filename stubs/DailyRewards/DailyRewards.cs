// Stand-in for the Daily Rewards plug-in (NiobiumStudios): counts the rewards available from the
// last claim time kept in PlayerPrefs (no claim yet: one; a day or more since the last: one; else none).
using System;
using System.Globalization;
using UnityEngine;

namespace NiobiumStudios
{
    public class DailyRewards : MonoBehaviour
    {
        /// <summary>PlayerPrefs key of the last claim time (UTC, round-trip "o" format).</summary>
        public const string LastClaimKey = "DailyRewardsLastClaim";

        static DailyRewards _instance;

        /// <summary>The scene's DailyRewards, or a new one on its own GameObject.</summary>
        public static DailyRewards instance
        {
            get
            {
                if (_instance == null) _instance = FindObjectOfType<DailyRewards>();
                if (_instance == null) _instance = new GameObject("DailyRewards").AddComponent<DailyRewards>();
                return _instance;
            }
        }

        void Awake() { if (_instance == null) _instance = this; }

        public int availableReward
        {
            get
            {
                DateTime last;
                if (!DateTime.TryParse(PlayerPrefs.GetString(LastClaimKey), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out last))
                    return 1;
                return DateTime.UtcNow - last.ToUniversalTime() >= TimeSpan.FromDays(1) ? 1 : 0;
            }
        }

        /// <summary>Records a claim now.</summary>
        public void ClaimPrize()
        {
            PlayerPrefs.SetString(LastClaimKey, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            Debug.Log("DailyRewards: prize claimed");
        }
    }
}
