/*
 * Covers the arena's interface: the HUD, the spell panel, the upgrade shop, the pause and
 * game-over menus, floating texts and the sound manager. Tests load hero 1 (archer) or 0 (knight)
 * through Arena and act through public handlers or keys, then read UI text, fill amounts and
 * Time.timeScale. Floating texts are made from prefabs reached through scene objects, and sounds
 * are checked through the lines they write to Host.Output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void HudShowsTheHeroResourcesHealthAndScoreAndPOpensTheShop()
    {
        Arena(1);
        var ui = Find<UIManager>();
        // The archer's maximum is 80, so 30 damage shows HP 50/80 on both the text and the bar.
        Find<Archer>().oil = 4;
        Health.HurtPlayer(30);
        Find<PlayerStats>().AddScore(40);
        Frames();
        Assert.Equal("Arrows: 10/10\nOil: 4/10", ui.resourceText.text);
        Assert.Equal("HP: 50/80", ui.HPText.text);
        Assert.Equal((50f, 80f), (ui.healthBar.value, ui.healthBar.maxValue));
        Assert.Equal("Score: 40", ui.scoreText.text);
        // P opens the shop, hides its button and stops time.
        Key(KeyCode.P);
        Assert.True(ui.statUpMenu.activeSelf);
        Assert.False(ui.ShopButton.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SpellPanelShowsTheHeroSpellsCooldownSweepsShortagesAndTooltips()
    {
        Arena(1);
        var logos = Find<SpellLogos>();
        Frames();
        Assert.False(logos.KnightSpellHolder.activeSelf);
        Assert.Equal(1f, logos.ArcherSpellArrowsResource.fillAmount);
        Assert.Equal("Multi shot\nShoot 5 arrows that explode on impact or after set time\nCooldown: 5 seconds\nCost: 10 oil", logos.spellText2.text);
        Find<Archer>().oil = 10;
        // R casts multi shot for 10 oil, emptying the resource fill. The cooldown sweep reads
        // about half at 2.5 s and is empty by 5.1 s, with the resource fill back at 1.
        Key(KeyCode.R);
        Assert.Equal(0f, logos.ArcherSpellArrowsResource.fillAmount);
        Seconds(2.5f);
        Assert.InRange(logos.ArcherSpellArrows.fillAmount, 0.48f, 0.53f);
        Seconds(2.6f);
        Assert.Equal(0f, logos.ArcherSpellArrows.fillAmount);
        Assert.Equal(1f, logos.ArcherSpellArrowsResource.fillAmount);

        // Resetting the host and registering scenes again lets the same test load a fresh knight
        // arena.
        Host.Reset();
        Scenes.Register();
        Arena(0);
        logos = Find<SpellLogos>();
        Assert.False(logos.ArcherSpellHolder.activeSelf);
        // At 100 divinity the curse icon is fully filled. At 50, after a second, E enters the
        // curse form, which swaps the concentration icon for the cursed one.
        Find<KnightSpells>().Divinity = 100f;
        Frames();
        Assert.Equal(1f, logos.KnightSpellCurseCanUse.fillAmount);
        Assert.False(logos.KnightSpellCursedConcetration.enabled);
        Find<KnightSpells>().Divinity = 50f;
        Seconds(1f);
        Key(KeyCode.E);
        Assert.True(logos.KnightSpellCurseEffect.enabled && logos.KnightSpellCursedConcetration.enabled);
        Assert.False(logos.KnightSpellConcetration.enabled);
    }

    [Fact]
    public void ShopSellsBaseUpgradesAndEachSpecialOnce()
    {
        Arena(0);
        var shop = Find<StatsUP>();
        var stats = Find<PlayerStats>();
        Assert.Equal("Health +50\nCost:2", shop.HPtext.text);
        Assert.Equal("Stronger Divinity\nCost:7", shop.Special1Text.text);
        // Starting from 5 coins (one coin pickup makes 6), the three buys leave 1. Attack goes
        // 10→15, health 100→150 (maximum and current) and defence 1→1.1.
        shop.DamageUP();
        shop.MaxHPUP();
        shop.DefenseUP();
        Assert.Equal((15f, 150f, 150f, 1.1f, 1), (stats.currentAttack, Health.playerMaxHealth, Health.playerCurrentHealth, stats.currentDefence, shop.coins));
        // With 1 coin, another health upgrade and the third special are refused, and that
        // special's button stays enabled.
        shop.MaxHPUP();
        Assert.Equal(150f, Health.playerMaxHealth);
        shop.SpecialUp3();
        Assert.True(shop.SpecialButton3.interactable);
        // With 30 coins the three knight specials cost 22 in total, leaving 8; each disables its
        // button, so it can be bought once.
        shop.coins = 30;
        shop.SpecialUp1();
        shop.SpecialUp2();
        shop.SpecialUp3();
        var knight = Find<KnightSpells>();
        Assert.Equal((150f, 150f, true, 8), (knight.MaxDivinity, knight.CurseMax, knight.BobbleBuff, shop.coins));
        Assert.False(shop.SpecialButton1.interactable || shop.SpecialButton2.interactable || shop.SpecialButton3.interactable);
        // Opening the shop stops time and hides the player UI; closing restores time and hides the
        // shop.
        shop.OpenMenu();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(shop.playerUI.activeSelf);
        shop.CloseMenu();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(shop.statUPMenu.activeSelf);
    }

    [Fact]
    public void ArcherSpecialsSetPhantomArrowsInfernalArrowsAndNimbleHands()
    {
        Arena(1);
        var shop = Find<StatsUP>();
        // 14 coins exactly cover the three archer specials, leaving 0.
        shop.coins = 14;
        Frames();
        Assert.Equal("Phantom Arrows\nCost:3", shop.Special1Text.text);
        shop.SpecialUp1();
        shop.SpecialUp2();
        shop.SpecialUp3();
        Assert.True(shop.ArrowUpgrade && Find<Archer>().UpgradedSpell);
        Assert.Equal((2f, 0), (Player.attackSpeedArcher, shop.coins));
    }

    [Fact]
    public void EscapePausesAndResumesButNotOverTheShopAndLoadMenuGoesToTheLobby()
    {
        Arena(0);
        var pause = Find<PauseMenu>();
        // Escape toggles the pause menu and time scale, but does nothing while the shop is open.
        Key(KeyCode.Escape);
        Assert.True(pause.pauseMenuUI.activeSelf && PauseMenu.GameIsPaused);
        Assert.Equal(0f, Time.timeScale);
        Key(KeyCode.Escape);
        Assert.False(pause.pauseMenuUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Find<StatsUP>().OpenMenu();
        Key(KeyCode.Escape);
        Assert.False(pause.pauseMenuUI.activeSelf);
        Find<StatsUP>().CloseMenu();
        pause.Pause();
        pause.Resume();
        Assert.True(pause.playerUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        pause.Pause();
        // Loading the lobby from the pause menu also restores time to 1.
        pause.LoadMenu();
        Frames();
        Assert.Equal(("Lobby", 1f), (Host.ActiveScene, Time.timeScale));
        // Starting the arena from the lobby gives a new PauseMenu, which still answers Escape.
        Find<MainMenu>().PlayGame("Arena");
        Frames(2);
        Key(KeyCode.Escape);
        Assert.True(Find<PauseMenu>().pauseMenuUI.activeSelf);
        Host.LoadScene("Lobby");
        Find<MainMenu>().QuitGame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void DeathShowsTheGameOverMenuWithTheScoreAndRestartReloadsTheArena()
    {
        Arena(0);
        Find<PlayerStats>().AddScore(70);
        // At zero health, two frames bring up the game-over menu with the score and stop time;
        // Escape then does not pause.
        Health.playerCurrentHealth = 0f;
        Frames(2);
        var menu = Find<GameOverMenu>();
        Assert.True(menu.gameOverMenuUI.activeSelf);
        Assert.Equal("Score: 70", menu.scoreText.text);
        Assert.Equal(0f, Time.timeScale);
        Key(KeyCode.Escape);
        Assert.False(PauseMenu.GameIsPaused);
        // The score is zeroed before the reload. Two frames later a new menu instance exists,
        // hidden, with health back at 100.
        menu.Restart();
        Assert.Equal(0, (int)menu.PS.currentScore);
        Frames(2);
        Assert.Equal("Arena", Host.ActiveScene);
        Assert.NotSame(menu, Find<GameOverMenu>());
        Assert.False(Find<GameOverMenu>().gameOverMenuUI.activeSelf);
        Assert.Equal(100f, Health.playerCurrentHealth);
        Find<GameOverMenu>().LoadMenu();
        Frames();
        Assert.Equal("Lobby", Host.ActiveScene);
    }

    [Fact]
    public void FloatingTextsRiseWithTheirTextAndAreRemovedInTime()
    {
        Arena(0);
        // The damage number comes from the wave enemy's HurtPlayer prefab and the coin text from
        // the spawner's coin prefab.
        var number = Object.Instantiate(Waves[0].enemy.GetComponent<HurtPlayer>().damageNumber, Vector3.zero, Quaternion.identity);
        number.GetComponent<FloatingNumbers>().damageNumber = 12;
        var text = Object.Instantiate(Find<WaveSpawner>().coin.GetComponent<Coin>().coinText, Vector3.zero, Quaternion.identity);
        text.GetComponent<FloatingText>().desiredText = "+1 Coin";
        Seconds(0.5f);
        Assert.Equal("12", number.GetComponent<FloatingNumbers>().displayNumber.text);
        Assert.Equal("+1 Coin", text.GetComponent<FloatingText>().displayText.text);
        // After 0.5 s the number has risen about 0.5 and the text sits near 1.5.
        Assert.InRange(number.transform.position.y, 0.45f, 0.51f);
        Assert.InRange(text.transform.position.y, 1.45f, 1.51f);
        Seconds(0.6f);
        // Unity's bool conversion treats destroyed objects as false, so both are gone by 1.1 s.
        Assert.False(number || text);
    }

    [Fact]
    public void SoundManagerPlaysAKeysClipAtItsVolumeAndNothingForAnUnknownKey()
    {
        Arena(0);
        // Each play logs the clip name and volume and sets the source volume; the key
        // fireArrowSpell plays clip ArcherFireArrow at 0.9.
        SoundManager.PlaySound("magmaBoiDie");
        Assert.Equal("sound: magmaBoiDie at volume 0.4", Host.Output.Last());
        Assert.Equal(0.4f, Find<SoundManager>().GetComponent<AudioSource>().volume);
        SoundManager.PlaySound("fireArrowSpell");
        Assert.Equal("sound: ArcherFireArrow at volume 0.9", Host.Output.Last());
        int lines = Host.Output.Count;
        // A key with no entry adds no output line.
        SoundManager.PlaySound("PickupCoin");
        Assert.Equal(lines, Host.Output.Count);
    }
}
