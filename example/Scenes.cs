/*
 * Builds each scene's objects in code and registers each builder by name in Host.Scenes, so
 * SceneManager.LoadScene runs the matching one after clearing the last scene. Every builder first
 * calls Sounds, so each scene gets its own AudioManager, which takes over AudioManager.Instance.
 * Then it adds that scene's scripts and fills their public fields as a scene file would.
 * AddComponent runs Awake at once on an active object in the scene, so fields set after it are
 * still unset during Awake; Start, on the first frame, sees them all.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects each scene holds, as the scene files would. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The skins in the shop and on the kart; skin 3 also comes from the loot box.
    /// </summary>
    public static readonly int[] prices = { 0, 10, 1000, 5000 };

    /// <summary>
    /// Must run before the first LoadScene; a name missing here loads an empty scene.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Main"] = MainMenu;
        Host.Scenes["Shop"] = Shop;
        Host.Scenes["MainGame"] = MainGame;
    }

    /// <summary>
    /// SetParent keeps the world position, so localPosition is set after it to place the object
    /// relative to its parent; a null parent leaves it a root.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = localPosition;
        return made;
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static void Sounds()
    {
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.source = audio.gameObject.AddComponent<AudioSource>();
        // PlayingSound matches these names; any other name plays nothing.
        audio.clips = new[] { "click", "coin", "item" }.Select(name => new AudioClip { name = name }).ToArray();
    }

    /// <summary>
    /// The menu: the loot box, seen by the camera 10 units in front of it, and its countdown.
    /// </summary>
    static void MainMenu()
    {
        Sounds();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        LootBox box = new GameObject("LootBox") { tag = "LootBox" }.AddComponent<LootBox>();
        // With the box at the origin, the collider spans -1 to 1 on each axis.
        box.bxCollider = box.gameObject.AddComponent<BoxCollider>();
        box.bxCollider.size = new Vector3(2, 2, 2);
        box._trfTampa = Make("Tampa", box.transform, new Vector3(0, 1, 0)).transform;
        box._trfAberta = Make("Aberta", box.transform, new Vector3(0, 2, -1)).transform;
        // Quaternion.Euler wraps -100 into 0..360, so this is stored as 260.
        box._trfAberta.localRotation = Quaternion.Euler(new Vector3(-100, 0, 0));
        box._Common = new[] { Reward("Coins 20", Loot.LootType.COIN, 20) };
        box._Rare = new[] { Reward("Coins 50", Loot.LootType.COIN, 50) };
        box._Epic = new[] { Reward("Skin 3", Loot.LootType.SKIN, 0) };
        // The legendary rarity shares the epic array, so both give the skin.
        box._Legendary = box._Epic;

        new GameObject("LootController").AddComponent<LootController>().txtTime = Label("TxtTime");
    }

    /// <summary>
    /// The Loot lives on a prefab, which never starts or updates until Instantiate copies it into
    /// the scene.
    /// </summary>
    static GameObject Reward(string name, Loot.LootType type, int amount)
    {
        Loot loot = Host.Prefab(name).AddComponent<Loot>();
        loot._lootType = type;
        loot._ID = 3;
        loot._Amount = amount;
        return loot.gameObject;
    }

    static void Shop()
    {
        Sounds();
        ShopCharacter shop = new GameObject("ShopCharacter").AddComponent<ShopCharacter>();
        shop.factorSpace = 3;
        // Select's index i is the skin number, so shop entry i lines up with kart texture i below.
        shop.players = prices.Select((price, i) => new ShopCharacter.CharacterData { player = Make("Skin " + i, shop.transform, Vector3.zero), price = price }).ToArray();
        shop.txtButton = Label("TxtButton");
        shop.btn = new GameObject("Button").AddComponent<Button>();
        shop.imgCoin = new GameObject("ImgCoin");
        shop.txtCoin = new GameObject("TxtCoin");
        shop.txtPrice = Label("TxtPrice");
        shop.txtTotalCoin = Label("TxtTotalCoin");
        shop.corNormal = new Color(1, 1, 1);
        shop.corSelected = new Color(0, 1, 0);
    }

    /// <summary>
    /// The run: the kart at z 0, two segments 90 long, each with a coin, a pickup of each power-up,
    /// two bases and two obstacle sequences of two sets (the second one's shells are bombs), and one
    /// boss that both segments share.
    /// </summary>
    static void MainGame()
    {
        Sounds();
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.character = new GameObject("Kart");
        Material body = new Material { name = "Kart" };
        // The same Material goes to the body and to SkinSetter.mt.
        Make("Body", game.character.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>().material = body;
        game.character.AddComponent<StarShiner>().shiner = new Material { name = "Shiner" };
        SkinSetter skin = game.character.AddComponent<SkinSetter>();
        skin.mt = body;
        skin.Skins = prices.Select((price, i) => new Texture { name = "Skin " + i }).ToArray();

        GameObject boss = new GameObject("Boss");
        // Made inactive before AddComponent, so Wake finds no active scripts and Host.Frames skips
        // the boss until SetActive(true) wakes it.
        boss.SetActive(false);
        BossController bossController = boss.AddComponent<BossController>();
        // One hit-effect prefab shared by every coin and shell.
        GameObject hitEffect = Host.Prefab("Hit effect");
        for (int s = 0; s < 2; s++)
        {
            // Segment 0 starts at z 0 and segment 1 at z 90, end to end.
            MovingObject segment = Make("Segment " + s, null, new Vector3(0, 0, 90 * s)).AddComponent<MovingObject>();
            segment.relativeSpeed = 20;
            segment.bases = new[] { Make("Base 0", segment.transform, Vector3.zero), Make("Base 1", segment.transform, Vector3.zero) };
            segment.emptySet = Make("EmptySet", segment.transform, Vector3.zero);
            segment.obstacles = new[] { Sequence(segment, "A", hitEffect, false), Sequence(segment, "B", hitEffect, true) };
            segment.bosses = new[] { Sequence(segment, "Boss", hitEffect, false) };
            segment.bosses[0].boss = true;
            // Both segments hold this one controller, so its dead flag is shared.
            segment.bosses[0].bossController = bossController;

            // Segment 0's coin is at world z 20, segment 1's at 110.
            MovingObject coin = Pickup(segment, "Coin", ObjectType.Coin, new Vector3(0, 0, 20));
            coin.relativeSpeed = 180;
            coin.hitEffect = hitEffect;
            foreach (PowerUp power in Enum.GetValues<PowerUp>())
            {
                // Seven pickups, named after their enum values, at z 30 + 5 × index: Immune at 30,
                // Coins at 60.
                MovingObject pickup = Pickup(segment, power.ToString(), ObjectType.PowerUp, new Vector3(3, 0, 30 + 5 * (int)power));
                pickup.randomPower = false;
                pickup.powerUp = power;
                // One model per PowerUp, in enum order.
                pickup.powers = Enum.GetValues<PowerUp>().Select(model => Make(model + " model", pickup.transform, Vector3.zero)).ToArray();
            }
        }
    }

    static MovingObject Pickup(MovingObject segment, string name, ObjectType type, Vector3 localPosition)
    {
        MovingObject pickup = Make(name, segment.transform, localPosition).AddComponent<MovingObject>();
        pickup.type = type;
        pickup.gameObject.AddComponent<BoxCollider>();
        pickup.gameObject.AddComponent<Renderer>();
        return pickup;
    }

    /// <summary>
    /// Each set holds a shell 60 ahead of its segment and a bullet beside it.
    /// </summary>
    static ObstacleSequence Sequence(MovingObject segment, string name, GameObject hitEffect, bool bomb)
    {
        // Sets sit at the segment's origin, so segment 1's shells start at world z 150.
        ObstacleSequence sequence = new ObstacleSequence { sets = new GameObject[2] };
        for (int s = 0; s < 2; s++)
        {
            sequence.sets[s] = Make(name + " set " + s, segment.transform, Vector3.zero);
            Shell shell = Make("Shell", sequence.sets[s].transform, new Vector3(0, 0, 60)).AddComponent<Shell>();
            shell.gameObject.AddComponent<BoxCollider>();
            shell.gameObject.AddComponent<Renderer>();
            shell.hitEffect = hitEffect;
            shell.bomb = bomb;
            Make("Bullet", sequence.sets[s].transform, new Vector3(2, 0, 60)).AddComponent<Bullet>();
        }
        return sequence;
    }
}
