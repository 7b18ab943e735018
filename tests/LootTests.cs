/*
 * Drives the loot box in the Main scene and the countdown that gates it. Pay spawns a reward
 * prefab, sets its rarity and runs one frame before the balance is checked. The tap test reaches
 * the box's collider through the camera raycast. The roll test reads the two lines printed for
 * each opening, the roll and then the rarity name, and checks each pair against its band. The
 * countdown tests use the unbiasedTimer string and Host.Pause to check what pausing saves and
 * resuming reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LootTests : SceneTest
{
    /// <summary>
    /// Maps the rarity names printed on opening to the index that Loot.rarity holds.
    /// </summary>
    static readonly Dictionary<string, int> rarities = new Dictionary<string, int> { ["Common"] = 0, ["Rare"] = 1, ["Epic"] = 2, ["Legendary"] = 3 };

    static void Pay(GameObject reward, int rarity)
    {
        UnityEngine.Object.Instantiate(reward).GetComponent<Loot>().rarity = rarity;
        Host.Frames(1);
    }

    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 50)]
    [InlineData(2, 100)]
    [InlineData(3, 200)]
    public void LootPaysCoinsUnlocksASkinAndPaysAnOwnedSkinByRarity(int rarity, int coins)
    {
        Load("Main");
        LootBox box = Find<LootBox>();

        // A common reward pays 20 coins. The Epic reward's first payout unlocks skin 3 without
        // paying. Its second payout, with the skin now owned, pays the coins for the given rarity:
        // for example, rarity 2 gives 20 + 100 = 120.
        Pay(box._Common[0], 0);
        Assert.Equal(20, GameData.LoadCoins());
        Pay(box._Epic[0], rarity);
        Assert.Equal(("True", 20), (GameData.LoadSkinUnlock(3), GameData.LoadCoins()));
        Pay(box._Epic[0], rarity);
        Assert.Equal(20 + coins, GameData.LoadCoins());
    }

    [Fact]
    public void ATapOnTheBoxLiftsTheLidThenSpawnsOneRewardOfItsRarity()
    {
        Load("Main");
        LootBox box = Find<LootBox>();

        // A tap five units to the side misses the box's collider, so nothing opens and the
        // collider stays enabled.
        Host.Tap(new Vector3(5, 0, 0));
        Host.Frames(60);
        Assert.Null(Find<Loot>());
        Assert.True(box.bxCollider.enabled);

        // A tap at the origin hits the box. Ten frames later the collider is off and the lid has
        // risen to between 1.5 and 2, but the reward appears only after further frames.
        Host.Tap(Vector3.zero);
        Host.Frames(10);
        Assert.False(box.bxCollider.enabled);
        Assert.InRange(box._trfTampa.position.y, 1.5f, 2);
        Assert.Null(Find<Loot>());
        string printed = Printed(() => Host.Frames(50));

        Assert.Single(UnityEngine.Object.FindObjectsOfType<Loot>());
        // The second printed line is the rarity name, and it must match the spawned reward's
        // rarity.
        Assert.Equal(rarities[printed.Split('\n', StringSplitOptions.RemoveEmptyEntries)[1].Trim()], Find<Loot>().rarity);
        Assert.False(box.gameObject.activeInHierarchy);
    }

    [Fact]
    public void EveryRollPaysOneRewardOfItsBand()
    {
        Load("Main");
        LootBox box = Find<LootBox>();
        // A fixed seed makes the 2000 rolls come out the same on every run.
        UnityEngine.Random.InitState(7);

        string[] printed = Printed(() =>
        {
            for (int i = 0; i < 2000; i++)
            {
                box.OpenLoot();
            }
        }).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim()).ToArray();

        Assert.Equal(2000, UnityEngine.Object.FindObjectsOfType<Loot>().Length);
        Assert.Equal(4000, printed.Length);
        for (int i = 0; i < printed.Length; i += 2)
        {
            int roll = int.Parse(printed[i]);
            // Rolls below 5 are Legendary, below 25 Epic, below 50 Rare, and the rest Common. The
            // run must show 99 distinct roll values.
            Assert.Equal(roll < 5 ? "Legendary" : roll < 25 ? "Epic" : roll < 50 ? "Rare" : "Common", printed[i + 1]);
        }
        Assert.Equal(99, printed.Where((line, i) => i % 2 == 0).Distinct().Count());
    }
}

public class CountdownTests : SceneTest
{
    [Fact]
    public void CountdownShowsTheTimeLeftAndKeepsAdd12HoursAcrossQuit()
    {
        Load("Main");
        // With no saved timer, the countdown shows 00:00:59 and the loot is not ready.
        Assert.Equal(("00:00:59", false), (LootController.instance.txtTime.text, LootController.instance.lootReady));

        // The added twelve hours must survive Host.Quit and a reload, reading back as 11:59:59.
        LootController.instance.add12Hours();
        Host.Quit();
        Load("Main");
        Assert.Equal("11:59:59", LootController.instance.txtTime.text);
    }

    [Fact]
    public void PauseSavesResumeReadsAndAddSegundosAddsOrRestarts()
    {
        Load("Main");
        LootController countdown = LootController.instance;
        Assert.Equal("", PlayerPrefs.GetString("unbiasedTimer"));
        Host.Pause(true);
        Assert.NotEqual("", PlayerPrefs.GetString("unbiasedTimer"));

        // The saved pause time is moved five minutes into the past, more than the minute left, so
        // after resuming the countdown must read 00:00:00 and be ready.
        PlayerPrefs.SetString("unbiasedTimer", DateTime.Now.AddMinutes(-5).ToBinary().ToString());
        Host.Pause(false);
        Host.Frames(1);
        Assert.Equal(("00:00:00", true), (countdown.txtTime.text, countdown.lootReady));

        // On a finished countdown, addSegundos restarts it at 00:00:59; a second call adds to it,
        // giving 00:01:59.
        countdown.addSegundos();
        Host.Frames(1);
        Assert.Equal(("00:00:59", false), (countdown.txtTime.text, countdown.lootReady));
        countdown.addSegundos();
        Host.Frames(1);
        Assert.Equal("00:01:59", countdown.txtTime.text);
    }
}
