/*
 * Drives the game through its three scenes and prints what each step leaves behind: the menu's
 * countdown and loot box, a run with pickups, power-ups and the boss, then the skin shop. Each
 * SceneManager.LoadScene at once clears the last scene's objects, timers and coroutines and builds
 * the next from Scenes. Time moves only inside Host.Frames, at 0.02 seconds a frame, and Start
 * runs on a behaviour's first frame, so frames follow each load before its scripts are used.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part: loads the scenes, runs frames, delivers what the player does (taps, clicks, the
// kart touching pickups and shells, as its own script would) and prints what comes of it.
Scenes.Register();

SceneManager.LoadScene("Main");
Host.Frames(50);
LootController countdown = LootController.instance;
Console.WriteLine("countdown after a second: " + countdown.txtTime.text + ", ready " + countdown.lootReady);
// Pause and resume send OnApplicationPause, true and then false, with no frame between them.
Host.Pause(true);
Host.Pause(false);
countdown.addSegundos();
Host.Frames(1);
Console.WriteLine("after pause, resume and addSegundos: " + countdown.txtTime.text);
countdown.add12Hours();
Host.Quit();
Host.Frames(1);
Console.WriteLine("after add12Hours and quit: " + countdown.txtTime.text + ", saved " + PlayerPrefs.GetString("unbiasedTimer"));

LootBox box = UnityEngine.Object.FindObjectOfType<LootBox>();
// A tap holds the button down for one frame. The box sits at the origin, 10 units in front of the
// camera, with a collider 1 unit each way, so x 5 lies beside it.
Host.Tap(new Vector3(5, 0, 0));
Host.Frames(60);
Console.WriteLine("tap beside the box: rewards " + UnityEngine.Object.FindObjectsOfType<Loot>().Length);
Host.Tap(Vector3.zero);
Host.Frames(30);
Console.WriteLine("tap on the box: lid at " + box._trfTampa.position + ", turned " + box._trfTampa.rotation.eulerAngles);
Host.Frames(30);
// Prefabs are outside the scene, so this finds only a copy that Instantiate made.
Loot loot = UnityEngine.Object.FindObjectOfType<Loot>();
Console.WriteLine("reward " + loot.gameObject.name + " of rarity " + loot.rarity + "; box shown " + box.gameObject.activeInHierarchy
    + "; coins " + GameData.LoadCoins() + ", skin 3 unlocked " + GameData.LoadSkinUnlock(3));

SceneManager.LoadScene("MainGame");
Host.Frames(10);
GameController game = GameController.instance;
// Host.objects keeps creation order, so segments[0] is Segment 0.
MovingObject[] segments = UnityEngine.Object.FindObjectsOfType<MovingObject>().Where(m => m.type == ObjectType.Background).ToArray();
// GetComponentsInChildren skips inactive children, so First throws if the named pickup is hidden.
MovingObject Pickup(int segment, string name) => segments[segment].GetComponentsInChildren<MovingObject>().First(m => m.gameObject.name == name);
Console.WriteLine("scene " + Host.Scene + ": segment 0 at " + segments[0].transform.position + ", coin spun to " + Pickup(0, "Coin").transform.rotation.eulerAngles);
Pickup(0, "Coin").GotThis();
Console.WriteLine("coin: coins " + GameData.LoadCoins() + ", sound " + AudioManager.Instance.source.clip.name);

Host.Frames(100);
Pickup(0, "Magnets").GotThis();
// 220 frames are 4.4 seconds, under RunPowerUp's 5-second base, so GameController.Update can still
// pull in uncollected coins within 10 units.
Host.Frames(220);
Console.WriteLine("magnet: sound " + AudioManager.Instance.source.clip.name + ", segment 1's coin pulled to "
    + Vector3.Distance(Pickup(1, "Coin").transform.position, game.character.transform.position).ToString("F1") + " from the kart");
Pickup(1, "Coin").GotThis();
Console.WriteLine("segment 0 passed its end, now at " + segments[0].transform.position + "; coin back " + !Pickup(0, "Coin").collected);

// In StartPowerUp, DoubleCoins ends the magnet; Coins then makes ten AddCoin calls at 2 each, 20
// coins; Box adds a box and leaves the timer alone.
Pickup(0, "DoubleCoins").GotThis();
Pickup(0, "Coins").GotThis();
Pickup(0, "Box").GotThis();
Console.WriteLine("double coins, coins and box: coins " + GameData.LoadCoins() + ", boxes " + GameData.LoadBox());

Pickup(0, "Immune").GotThis();
Host.Frames(1);
Material body = game.character.GetComponentInChildren<SkinnedMeshRenderer>().material;
// 300 frames are 6 seconds, past the 5-second base, unless the bought level adds more.
Host.Frames(300);
Console.WriteLine("immune: the kart shone " + body.name + ", then " + game.character.GetComponentInChildren<SkinnedMeshRenderer>().material.name);

for (int f = 0; f < 5000 && !game.isBossActive; f++)
{
    Host.Frames(1);
}
Console.WriteLine("after four sequences: boss active " + game.isBossActive + ", set " + game.lastSet);
Shell shell = UnityEngine.Object.FindObjectsOfType<Shell>().OrderByDescending(s => s.transform.position.z).First();
Bullet bullet = shell.transform.parent.GetComponentInChildren<Bullet>();
float shellStart = shell.transform.position.z, bulletStart = bullet.transform.position.z;
for (int f = 0; f < 300 && shell.transform.position.z > 5; f++)
{
    Host.Frames(1);
}
Console.WriteLine("shell flew from z " + shellStart.ToString("F1") + " to " + shell.transform.position.z.ToString("F1") + ", bullet from " + bulletStart.ToString("F1") + " to " + bullet.transform.position.z.ToString("F1"));
shell.HitMe();
// Instantiate names each copy after its prefab plus (Clone).
Console.WriteLine("shell hit: effects " + UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Hit effect(Clone)"));
shell.Revert();
// A boss starts with level + 1 lives; the last hit raises bossLevel and hides it.
for (int f = 0; f < 600 && game.isBossActive; f++)
{
    Host.Frames(1);
}
Console.WriteLine("shell sent back: boss dead, boss level " + game.bossLevel + ", boss active " + game.isBossActive + ", sequence " + game.lastSequence);

SceneManager.LoadScene("Shop");
Host.Frames(1);
ShopCharacter shop = UnityEngine.Object.FindObjectOfType<ShopCharacter>();
void Show(string click) => Console.WriteLine(click + ": price " + shop.txtPrice.text + ", button " + shop.txtButton.text + ", coins " + shop.txtTotalCoin.text + ", selected " + GameData.LoadSkinSelect());
shop.clickLeft();
Show("shop, left at the first skin");
shop.clickRight();
shop.clickBuy();
Show("right, buy");
shop.clickBuy();
Show("select");
shop.clickRight();
shop.clickBuy();
Show("right, buy with too few coins");
// Saved before the reload, so the new AudioManager's Awake loads it and PlayingSound returns
// early.
GameData.audioEnabled = 0;
GameData.SaveAudio();
SceneManager.LoadScene("Shop");
Host.Frames(1);
shop = UnityEngine.Object.FindObjectOfType<ShopCharacter>();
shop.clickRight();
Console.WriteLine("audio off: sound " + AudioManager.Instance.source.isPlaying);
GameData.audioEnabled = 1;
GameData.SaveAudio();
// Kept because a scene load in ClickPlay would make AudioManager.Instance the next scene's
// manager.
AudioSource shopSound = AudioManager.Instance.source;
shop.ClickPlay();
Host.Frames(1);
Console.WriteLine("audio on, play: sound " + shopSound.clip.name + ", scene " + Host.Scene + ", kart skin " + GameController.instance.character.GetComponent<SkinSetter>().mt.mainTexture.name);
