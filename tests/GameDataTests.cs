/*
 * Checks GameData's save layer against the in-memory PlayerPrefs, which SceneTest clears before
 * each test. Saved values must read back. Upgrades must report their achievements, seen in the
 * lines that Social prints. The best distance and star counts must keep their highest value, and
 * spending must lower only the balance.
 */
using Xunit;

public class GameDataTests : SceneTest
{
    [Fact]
    public void SaveLayerKeepsWhatIsSaved()
    {
        // Saving 0 and then setting the field to 1 shows that LoadAudio reads back the saved value
        // rather than leaving the field as it was.
        GameData.audioEnabled = 0;
        GameData.SaveAudio();
        GameData.audioEnabled = 1;
        GameData.LoadAudio();
        GameData.AddCoins(30);
        GameData.AddBox(2);
        GameData.AddSkin(4);
        GameData.AddKart(1);
        GameData.SelectSkin(4);
        GameData.SelectKart(1);
        GameData.AddGearUpgrade();
        GameData.AddMagnetsLv();
        GameData.UnlockLevel(3);
        GameData.SaveStar(3, 2);

        Assert.Equal(0, GameData.audioEnabled);
        // An unlocked skin or kart reads back as the string "True". Skin 5 was never added, so an
        // empty string is expected for it.
        Assert.Equal((30, 2, "True", "True", ""), (GameData.LoadCoins(), GameData.LoadBox(), GameData.LoadSkinUnlock(4), GameData.LoadKartUnlock(1), GameData.LoadSkinUnlock(5)));
        Assert.Equal((4, 1, 1, 1), (GameData.LoadSkinSelect(), GameData.LoadKart(), GameData.LoadGearUpgrade(), GameData.LoadMagnetsLv()));
        Assert.True(GameData.levelUnlock(3));
        Assert.False(GameData.levelUnlock(4));
        Assert.Equal(2, GameData.LoadStars(3));
        for (int id = 1; id <= 12; id++)
        {
            // Social.ReportProgress prints the id followed by the progress, so each of the twelve
            // ids must show up reported at 100.
            Assert.Contains("ACHIEVEMENT_ID_" + id + " 100", Printed(() => GameData.UnlockAchiev(id)));
        }
    }

    [Fact]
    public void UpgradeAchievements()
    {
        // The first motor upgrade alone reports achievement 7, and a tire upgrade after it must
        // not report 7 again.
        Assert.Contains("ACHIEVEMENT_ID_7", Printed(GameData.AddMotorUpgrade));
        Assert.DoesNotContain("ACHIEVEMENT_ID_7", Printed(GameData.AddTireUpgrade));
        Printed(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                GameData.AddMotorUpgrade();
            }
        });
        // This is the fifth motor upgrade (one, then three, then this one), and it reports
        // achievement 8.
        Assert.Contains("ACHIEVEMENT_ID_8", Printed(GameData.AddMotorUpgrade));
        Printed(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                GameData.AddGearUpgrade();
                GameData.AddTireUpgrade();
            }
        });
        // Gear reaches its fifth upgrade here, with motor and tire already at five, and reports
        // achievement 9 but not 7 again.
        string last = Printed(GameData.AddGearUpgrade);
        Assert.Contains("ACHIEVEMENT_ID_9", last);
        Assert.DoesNotContain("ACHIEVEMENT_ID_7", last);
    }

    [Fact]
    public void BestDistanceAndStarsAreKept()
    {
        GameData.SaveDistance(120.5f);
        GameData.SaveDistance(80);
        GameData.SaveStar(1, 3);
        GameData.SaveStar(1, 1);

        // The run of 80 is lower, so the stored best stays at 120.5; in the same way, the later 1
        // star does not replace 3.
        Assert.Equal(120.5f, UnityEngine.PlayerPrefs.GetFloat("BestDistance"));
        Assert.Equal(3, GameData.LoadStars(1));
    }

    [Fact]
    public void SpendingLowersTheBalanceNotTheCoinsEarned()
    {
        GameData.AddCoins(50);
        GameData.RemoveCoins(20);

        Assert.Equal(30, GameData.LoadCoins());
        // CoinsToT keeps the 50 earned, while the balance drops to 30.
        Assert.Equal(50, UnityEngine.PlayerPrefs.GetInt("CoinsToT"));
    }
}
