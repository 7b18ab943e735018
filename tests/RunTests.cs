/*
 * Runs the MainGame scene and checks the moving track. Segments and coins move with
 * GameController.velocidade, and a segment past its end jumps forward and resets. Schematization
 * alternates obstacle sets and starts a boss after a run of sequences. Pickups pay out and play
 * their sounds, and shells and bullets fly and re-arm. Segment and Pickup pick background
 * segments, and their named children, by their place in the find order, so the tests depend on the
 * order in which the scene builds them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : SceneTest
{
    [Fact]
    public void SegmentsScrollAtTheGameSpeedAndCoinsSpin()
    {
        Load("MainGame");
        // A speed of 2 doubles the step that the asserts below expect for each frame.
        GameController.instance.velocidade = 2;
        MovingObject segment = Segment(1);
        float z = segment.transform.position.z, spin = Pickup(1, "Coin").transform.rotation.eulerAngles.y;

        Host.Frames(10);

        // Each frame, the segment moves back 20 × velocidade × deltaTime along z and the coin
        // turns 180 × velocidade × deltaTime about y. With ten frames at speed 2, the totals are
        // 400 and 3600 times deltaTime.
        Assert.Equal(z - 10 * 20 * 2 * Time.deltaTime, segment.transform.position.z, 3);
        Assert.Equal(spin + 10 * 180 * 2 * Time.deltaTime, Pickup(1, "Coin").transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void ASegmentPastItsEndJumpsForwardRestoresItsPickupsAndRebuildsItsObstacles()
    {
        Load("MainGame");
        MovingObject segment = Segment(0), coin = Pickup(0, "Coin");
        // Collecting the coin first hides its renderer, so the reset has something to restore.
        coin.GotThis();
        Assert.False(coin.GetComponent<Renderer>().enabled);

        // One frame moves the segment 0.4 further back, past its end, and it jumps 180 forward,
        // landing at 74.7.
        segment.transform.position = new Vector3(0, 0, -104.9f);
        Host.Frames(1);

        Assert.Equal(-104.9f - 0.4f + 180, segment.transform.position.z, 3);
        Assert.False(coin.collected);
        Assert.True(coin.GetComponent<Collider>().enabled && coin.GetComponent<Renderer>().enabled);
        // After the jump, the empty set is off and exactly one obstacle set across all obstacles
        // is active.
        Assert.False(segment.emptySet.activeInHierarchy);
        Assert.Single(segment.obstacles.SelectMany(o => o.sets), s => s.activeInHierarchy);
    }
}

public class SequenceTests : SceneTest
{
    [Fact]
    public void FourFinishedSequencesStartABossThatAShellSentBackBeats()
    {
        Load("MainGame");
        GameController game = GameController.instance;
        MovingObject segment = Segment(0);
        // lastSet toggles with each call: 1 after the first, 0 after the second, and so on.
        for (int i = 0; i < 7; i++)
        {
            segment.Schematization();
            Assert.Equal((i + 1) % 2, game.lastSet);
        }
        Assert.False(game.isBossActive);

        // The eighth call, after four finished sequences, starts the boss.
        segment.Schematization();
        Assert.True(game.isBossActive);
        Assert.True(game.lastBoss.gameObject.activeInHierarchy);
        // The shell inside the boss's active set is sent back with Revert. 120 frames later the
        // boss must be dead and hidden, with bossLevel at 1.
        Shell shell = segment.bosses[0].sets[game.lastSet].GetComponentInChildren<Shell>();
        shell.Revert();
        Host.Frames(120);

        Assert.True(game.lastBoss.dead);
        Assert.False(game.lastBoss.gameObject.activeInHierarchy);
        Assert.Equal(1, game.bossLevel);
    }

    [Fact]
    public void ABossWithLivesLeftKeepsItsSetsAndADeadOneGivesWayToSequences()
    {
        Load("MainGame");
        GameController game = GameController.instance;
        MovingObject segment = Segment(0);
        // These values make the next call start a boss. One hit leaves it alive, so the following
        // call keeps it active, with exactly one boss set showing.
        game.bossLevel = 1;
        game.bossSetCount = 3;
        game.lastSet = 1;
        segment.Schematization();
        game.lastBoss.HitMe();

        segment.Schematization();
        Assert.True(game.isBossActive);
        Assert.Single(segment.bosses[0].sets, s => s.activeInHierarchy);

        // A second hit ends the boss, so the next call returns to sequences. bossLevel becomes 2,
        // lastSet restarts at 0, one set of the current sequence is active, and the boss is not
        // flagged dead.
        game.lastBoss.HitMe();
        segment.Schematization();
        Assert.False(game.isBossActive);
        Assert.False(game.lastBoss.dead);
        Assert.Equal((2, 0), (game.bossLevel, game.lastSet));
        Assert.Single(segment.obstacles[game.lastSequence].sets, s => s.activeInHierarchy);
    }
}

public class PickupTests : SceneTest
{
    [Fact]
    public void ACoinIsCountedAndSavedWithItsSound()
    {
        Load("MainGame");
        // A coin adds one to the saved balance and plays the clip named coin.
        Pickup(0, "Coin").GotThis();

        Assert.Equal(1, GameData.LoadCoins());
        Assert.Equal("coin", AudioManager.Instance.source.clip.name);
        Assert.True(Pickup(0, "Coin").collected);
    }

    [Fact]
    public void AMagnetStartsWithItsSoundAndPullsInOnlyNearCoins()
    {
        Load("MainGame");
        // A magnet plays the item clip. After 100 frames, segment 0's coin must be within 0.5 of
        // the kart, while segment 1's coin stays between 10 and 200 away.
        Pickup(0, "Magnets").GotThis();
        Assert.Equal("item", AudioManager.Instance.source.clip.name);

        Host.Frames(100);

        Transform kart = GameController.instance.character.transform;
        Assert.InRange(Vector3.Distance(Pickup(0, "Coin").transform.position, kart.position), 0, 0.5f);
        Assert.InRange(Vector3.Distance(Pickup(1, "Coin").transform.position, kart.position), 10, 200);
    }

    [Fact]
    public void DoubleCoinsLastsItsLevelBoxAndCoinsPayAtOnce()
    {
        Load("MainGame");
        // With one DoubleCoins level, a coin still counts 2 after 275 frames. After 30 more
        // frames, the Coins and Box pickups bring the balance to 12 and the box count to 1.
        GameData.AddDoubleCoinsLv();
        Pickup(0, "DoubleCoins").GotThis();
        Host.Frames(275);
        GameController.instance.AddCoin();
        Assert.Equal(2, GameData.LoadCoins());

        Host.Frames(30);
        Pickup(0, "Coins").GotThis();
        Pickup(0, "Box").GotThis();
        Assert.Equal((12, 1), (GameData.LoadCoins(), GameData.LoadBox()));
    }

    [Fact]
    public void ImmuneShinesUntilItEndsOrAnotherStarts()
    {
        Load("MainGame");
        SkinnedMeshRenderer body = GameController.instance.character.GetComponentInChildren<SkinnedMeshRenderer>();
        // Immune swaps the body material to Shiner and, 251 frames later, back to Kart.
        Pickup(0, "Immune").GotThis();
        Assert.Equal("Shiner", body.material.name);
        Host.Frames(251);
        Assert.Equal("Kart", body.material.name);

        Pickup(0, "Immune").GotThis();
        // A Cloud picked up right after a second Immune leaves the material on Kart, both at once
        // and ten frames on.
        Pickup(0, "Cloud").GotThis();
        Assert.Equal("Kart", body.material.name);
        Host.Frames(10);
        Assert.Equal("Kart", body.material.name);
    }
}

public class ShellTests : SceneTest
{
    [Fact]
    public void ShellsAndBulletsFlyAtTheGameSpeedAndReArmPastTheEnd()
    {
        Load("MainGame");
        // Shells and bullets start at local z 60, and each physics step moves them 40 × velocidade
        // × fixedDeltaTime. After 70 more frames both are back at 60 and the shell's renderer is
        // off.
        GameController.instance.velocidade = 2;
        MovingObject segment = Segment(0);
        segment.Schematization();
        Shell shell = segment.GetComponentInChildren<Shell>();
        Bullet bullet = segment.GetComponentInChildren<Bullet>();

        Host.Frames(1);
        Assert.Equal(60 - 40 * 2 * Time.fixedDeltaTime, shell.transform.localPosition.z, 3);
        Assert.Equal(60 - 40 * 2 * Time.fixedDeltaTime, bullet.transform.localPosition.z, 3);

        Host.Frames(70);
        Assert.Equal((60f, 60f), (shell.transform.localPosition.z, bullet.transform.localPosition.z));
        Assert.False(shell.GetComponent<Renderer>().enabled);

        // Ativar followed by HitMe shows the shell again and starts it moving. It leaves one Hit
        // effect clone, which is gone within 100 frames.
        shell.Ativar();
        shell.HitMe();
        Host.Frames(1);
        Assert.True(shell.GetComponent<Renderer>().enabled);
        Assert.Equal(60 - 40 * 2 * Time.fixedDeltaTime, shell.transform.localPosition.z, 3);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Hit effect(Clone)");
        Host.Frames(100);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Hit effect(Clone)");
    }

    [Fact]
    public void ABombIsUsedOnce()
    {
        Load("MainGame");
        MovingObject segment = Segment(0);
        // Takes the first Shell, active or not, from each set of obstacle 1. Activating one bomb
        // and hitting the other must destroy both, leaving no shells in any set.
        Shell[] bombs = segment.obstacles[1].sets.Select(s => s.GetComponentsInChildren<Shell>(true)[0]).ToArray();
        segment.obstacles[1].sets[0].SetActive(true);
        bombs[0].Ativar();
        bombs[1].HitMe();
        Host.Frames(200);

        Assert.False(bombs[0]);
        Assert.False(bombs[1]);
        Assert.Empty(segment.obstacles[1].sets.SelectMany(s => s.GetComponentsInChildren<Shell>(true)));
    }
}
