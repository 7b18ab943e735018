/*
 * Persists the player's progress through Unity PlayerPrefs under fixed string keys: coins, loot
 * boxes, best distance, unlocked skins and karts, the selected skin and kart, kart upgrade and
 * power-up levels, level unlocks and stars. Each Add method reads the stored value with a default
 * of 0, adds to it and writes it back, so callers never need to load first. Kart upgrade
 * increments re-check the upgrade achievements, which report completion through Unity's Social
 * API. Only the audio flag is held in a static field; everything else is read from PlayerPrefs on
 * each call.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Audio setting as an int flag, starting at 1; it changes through direct assignment or
    /// LoadAudio, and is stored only when SaveAudio is called.
    /// </summary>
    public static int audioEnabled = 1;    

    public static void LoadAudio()
    {
        // Falls back to 1 when nothing has been saved yet.
        audioEnabled = PlayerPrefs.GetInt("AudioEnabled", 1);
    }

    public static void SaveAudio()
    {
        PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
    }

    public static int LoadCoins()
    {
        return PlayerPrefs.GetInt("CoinsCount", 0);
    }

    public static int LoadBox()
    {
        return PlayerPrefs.GetInt("BoxCount", 0);
    }

    public static void AddBox(int count)
    {
        PlayerPrefs.SetInt("BoxCount", PlayerPrefs.GetInt("BoxCount", 0) + count);
    }

    public static void AddCoins(int count)
    {
        PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt("CoinsCount", 0) + count);
        // A second running total that RemoveCoins leaves untouched, so it counts coins ever added:
        // adding 10 then removing 4 leaves CoinsCount at 6 and CoinsToT at 10.
        PlayerPrefs.SetInt("CoinsToT", PlayerPrefs.GetInt("CoinsToT", 0) + count);
    }

    public static void RemoveCoins(int count)
    {
        // The result is written as is; with 5 stored, removing 8 stores -3.
        PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt("CoinsCount", 0) - count);
    }

    public static void SaveDistance(float count)
    {
        // Keeps only the best distance: a value is written only when it beats the stored one, so
        // 120 then 90 leaves 120.
        if (PlayerPrefs.GetFloat("BestDistance", 0) < count)
        {
            PlayerPrefs.SetFloat("BestDistance", count);
        }
    }

    public static void AddSkin(int ID)
    {
        // The string "True" is what LoadSkinUnlock returns and Loot compares against; SkinsCount
        // rises on every call, including for an ID already unlocked.
        PlayerPrefs.SetString("SkinsUnlock_" + ID, "True");
        PlayerPrefs.SetInt("SkinsCount", PlayerPrefs.GetInt("SkinsCount", 0) + 1);
    }

    /// <summary>
    /// Runs after every kart upgrade. BuyFirstUpgrade gates achievement 7 to one call: once any
    /// upgrade is above 0 the flag is set and later calls skip this block, though within that call
    /// achievement 7 may be reported up to three times.
    /// </summary>
    public static void checkAchievUpgrade()
    {
        if (PlayerPrefs.GetInt("BuyFirstUpgrade", 0) == 0)
        {
            if (PlayerPrefs.GetInt("MotorUpgrade", 0) > 0)
            {
                PlayerPrefs.SetInt("BuyFirstUpgrade", 1);
                UnlockAchiev(7);
            }

            if (PlayerPrefs.GetInt("GearUpgrade", 0) > 0)
            {
                PlayerPrefs.SetInt("BuyFirstUpgrade", 1);
                UnlockAchiev(7);
            }

            if (PlayerPrefs.GetInt("TireUpgrade", 0) > 0)
            {
                PlayerPrefs.SetInt("BuyFirstUpgrade", 1);
                UnlockAchiev(7);
            }
        }

        // Achievement 8 is reported whenever any one upgrade stands at exactly 5, so it is sent
        // again on each later upgrade call while that holds; a level past 5 no longer matches.
        if (PlayerPrefs.GetInt("MotorUpgrade", 0) == 5)
        {
            UnlockAchiev(8);
        }

        if (PlayerPrefs.GetInt("GearUpgrade", 0) == 5)
        {
            UnlockAchiev(8);
        }

        if (PlayerPrefs.GetInt("TireUpgrade", 0) == 5)
        {
            UnlockAchiev(8);
        }

        // Achievement 9 needs all three upgrades at exactly 5 at once.
        if (PlayerPrefs.GetInt("MotorUpgrade", 0) == 5 && PlayerPrefs.GetInt("GearUpgrade", 0) == 5 && PlayerPrefs.GetInt("TireUpgrade", 0) == 5)
        {
            UnlockAchiev(9);
        }
    }

    public static void AddMotorUpgrade()
    {
        PlayerPrefs.SetInt("MotorUpgrade", PlayerPrefs.GetInt("MotorUpgrade", 0) + 1);
        // The check runs after the write so it sees the new level; going from 4 to 5 reports
        // achievement 8 on this call.
        checkAchievUpgrade();
    }

    public static void AddGearUpgrade()
    {
        PlayerPrefs.SetInt("GearUpgrade", PlayerPrefs.GetInt("GearUpgrade", 0) + 1);
        checkAchievUpgrade();
    }

    public static void AddTireUpgrade()
    {
        PlayerPrefs.SetInt("TireUpgrade", PlayerPrefs.GetInt("TireUpgrade", 0) + 1);
        checkAchievUpgrade();
    }

    public static void AddKart(int ID)
    {
        PlayerPrefs.SetString("KartUnlock_" + ID, "True");
    }

    public static string LoadSkinUnlock(int ID)
    {
        // Callers treat only "True" as unlocked.
        return PlayerPrefs.GetString("SkinsUnlock_" + ID);
    }

    public static string LoadKartUnlock(int ID)
    {
        return PlayerPrefs.GetString("KartUnlock_" + ID);
    }

    public static void SelectSkin(int ID)
    {
        PlayerPrefs.SetInt("SelectPlayer", ID);
    }

    public static void SelectKart(int ID)
    {
        PlayerPrefs.SetInt("Kart", ID);
    }

    public static int LoadSkinSelect()
    {
        // Defaults to 0 when no skin was chosen; SkinSetter uses it directly as an index into its
        // texture array.
        return PlayerPrefs.GetInt("SelectPlayer", 0);
    }

    public static int LoadGearUpgrade()
    {
        return PlayerPrefs.GetInt("GearUpgrade", 0);
    }

    public static int LoadMotorUpgrade()
    {
        return PlayerPrefs.GetInt("MotorUpgrade", 0);
    }

    public static int LoadTireUpgrade()
    {
        return PlayerPrefs.GetInt("TireUpgrade", 0);
    }

    public static int LoadKart()
    {
        return PlayerPrefs.GetInt("Kart", 0);
    }

    public static int LoadImmuneLv()
    {
        return PlayerPrefs.GetInt("ImmuneLv", 0);
    }

    public static int LoadMagnetsLv()
    {
        return PlayerPrefs.GetInt("MagnetsLv", 0);
    }

    public static int LoadCloudLv()
    {
        return PlayerPrefs.GetInt("CloudLv", 0);
    }

    public static int LoadDoubleJumpLv()
    {
        return PlayerPrefs.GetInt("DoubleJumpLv", 0);
    }

    public static int LoadDoubleCoinsLv()
    {
        return PlayerPrefs.GetInt("DoubleCoinsLv", 0);
    }

    public static void AddImmuneLv()
    {
        PlayerPrefs.SetInt("ImmuneLv", PlayerPrefs.GetInt("ImmuneLv", 0) + 1);
    }

    public static void AddMagnetsLv()
    {
        PlayerPrefs.SetInt("MagnetsLv", PlayerPrefs.GetInt("MagnetsLv", 0) + 1);
    }

    public static void AddCloudLv()
    {
        PlayerPrefs.SetInt("CloudLv", PlayerPrefs.GetInt("CloudLv", 0) + 1);
    }

    public static void AddDoubleJumpLv()
    {
        PlayerPrefs.SetInt("DoubleJumpLv", PlayerPrefs.GetInt("DoubleJumpLv", 0) + 1);
    }

    public static void AddDoubleCoinsLv()
    {
        PlayerPrefs.SetInt("DoubleCoinsLv", PlayerPrefs.GetInt("DoubleCoinsLv", 0) + 1);
    }

    public static bool levelUnlock(int lvl)
    {
        // Unlocked only when the stored flag is exactly 1; with no key, GetInt returns 0 and the
        // level reads as locked. Level 3 uses the key "levelunlock3".
        if (PlayerPrefs.GetInt("levelunlock" + lvl.ToString()) == 1)
            return true;
        else
            return false;
    }

    public static void UnlockLevel(int lvl)
    {
        PlayerPrefs.SetInt("levelunlock" + lvl.ToString(), 1);    
    }

    public static int LoadStars(int lvl)
    {
        return PlayerPrefs.GetInt("levelstars" + lvl.ToString(), 0);
    }

    public static void SaveStar(int lvl, int stars)
    {
        // Keeps the best result per level: 2 stars after a stored 3 changes nothing.
        if (stars > PlayerPrefs.GetInt("levelstars" + lvl.ToString(), 0))
            PlayerPrefs.SetInt("levelstars" + lvl.ToString(), stars);
    }

    public static void UnlockAchiev(int ID)
    {
        // IDs 1 to 12 each report their achievement at 100%, marking it complete; any other ID
        // sends nothing. Every callback ignores the success flag, so a failed report is neither
        // retried nor recorded.
        if (ID == 1)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 2)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 3)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 4)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 5)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 6)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_6", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 7)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_7", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 8)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_8", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 9)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_9", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 10)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_10", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 11)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_11", 100.0f, (bool sucess) =>
            {
            });
        }

        if (ID == 12)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_12", 100.0f, (bool sucess) =>
            {
            });
        }
    }
}
