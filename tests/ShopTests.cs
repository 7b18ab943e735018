/*
 * Drives the Shop scene through ShopCharacter's buttons and checks prices, labels and saved skin
 * choices. It then checks that the selected skin reaches the kart in MainGame, that StarShiner's
 * blinking swaps the body material, and that AudioManager plays named clips only while audio is
 * on.
 */
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void BrowseBuySelectAndPlay()
    {
        GameData.AddCoins(15);
        Load("Shop");
        ShopCharacter shop = Find<ShopCharacter>();

        // clickRight slides the shop to x = -3 over 60 frames and shows the next skin, priced 10,
        // with a Buy label.
        shop.clickRight();
        Host.Frames(60);
        Assert.Equal(-3, shop.transform.position.x, 3);
        Assert.Equal(("10", "Buy"), (shop.txtPrice.text, shop.txtButton.text));

        // The first clickBuy spends 10 of the 15 coins and unlocks skin 1, while skin 0 stays
        // selected. The second click selects skin 1 and disables the button.
        shop.clickBuy();
        Assert.Equal(("Select", "5", 0, "True"), (shop.txtButton.text, shop.txtTotalCoin.text, GameData.LoadSkinSelect(), GameData.LoadSkinUnlock(1)));
        shop.clickBuy();
        Assert.Equal(("Selected", false, 1), (shop.txtButton.text, shop.btn.interactable, GameData.LoadSkinSelect()));

        shop.ClickPlay();
        Assert.Equal("MainGame", Host.Scene);
    }

    [Fact]
    public void BrowsingStopsAtBothEndsATooDearSkinIsNotBoughtAndBackLoadsTheMenu()
    {
        Load("Shop");
        ShopCharacter shop = Find<ShopCharacter>();
        // At the first skin, clickLeft stays put: the price is 0 and the skin is already selected.
        shop.clickLeft();
        Assert.Equal(("0", "Selected"), (shop.txtPrice.text, shop.txtButton.text));

        // Five clicks right stop at skin 3, priced 5000. With 4999 coins, one short, nothing is
        // bought or unlocked.
        for (int i = 0; i < 5; i++)
        {
            shop.clickRight();
        }
        GameData.AddCoins(4999);
        shop.clickBuy();
        Assert.Equal(("5000", "Buy", "4999", ""), (shop.txtPrice.text, shop.txtButton.text, shop.txtTotalCoin.text, GameData.LoadSkinUnlock(3)));

        shop.ClickBack();
        Assert.Equal("Main", Host.Scene);
    }
}

public class KartTests : SceneTest
{
    [Fact]
    public void TheSavedSkinIsOnTheKartsMaterial()
    {
        GameData.SelectSkin(2);
        Load("MainGame");

        Assert.Equal("Skin 2", GameController.instance.character.GetComponent<SkinSetter>().mt.mainTexture.name);
    }

    [Fact]
    public void TheKartBlinksWhileShiningAndGetsItsMaterialBack()
    {
        Load("MainGame");
        SkinnedMeshRenderer body = GameController.instance.character.GetComponentInChildren<SkinnedMeshRenderer>();

        // While shining, the body material switches every three frames between Shiner and Kart;
        // StopShining leaves it on Kart.
        StarShiner.instance.StartShining();
        Assert.Equal("Shiner", body.material.name);
        Host.Frames(3);
        Assert.Equal("Kart", body.material.name);
        Host.Frames(3);
        Assert.Equal("Shiner", body.material.name);

        StarShiner.instance.StopShining();
        Host.Frames(3);
        Assert.Equal("Kart", body.material.name);
    }
}

public class SoundTests : SceneTest
{
    [Fact]
    public void NamedSoundsPlayOnlyWhileAudioIsOn()
    {
        // Audio is saved as off and the field is then set to 1, yet the first sound after the
        // scene loads must stay silent. Setting the field to 1 again lets the next sound play.
        GameData.audioEnabled = 0;
        GameData.SaveAudio();
        GameData.audioEnabled = 1;
        Load("Shop");
        AudioManager.Instance.PlayingSound("click");
        Assert.False(AudioManager.Instance.source.isPlaying);

        GameData.audioEnabled = 1;
        AudioManager.Instance.PlayingSound("click");
        Assert.Equal(("click", true), (AudioManager.Instance.source.clip.name, AudioManager.Instance.source.isPlaying));
    }
}
