// The scenes of the build list, laid out with plain values as the engine's scene data would lay
// them out: Lobby, Arena and Village.
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Every GameObject in these scenes is created through Make; the other helpers build on it and set
/// components' fields directly, as the scene data would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the names that scenes are loaded by: Program loads Lobby first, and the Village
    /// exit's leveltoload is Arena.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Lobby", Lobby);
        Host.AddScene("Arena", Arena);
        Host.AddScene("Village", Village);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates that the position
    /// setter turns into the parent's local space. For example, Talk is made at x 3 under the
    /// Villager, which is itself at x 3, so Talk ends with localPosition 0 and sits right on the
    /// villager. With no parent, localPosition is x and y as given.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// Each call makes a new object of its own, named as given, that holds only its Transform and
    /// the T.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static TextMeshProUGUI Label(string name, Transform parent) => Add<TextMeshProUGUI>(name, parent);

    /// <summary>
    /// Boxes made with enabled false start switched off. The Weapon box, for one, is turned on only
    /// by Program.Animate, while the knight's Attacking bool is set. A trigger of false gives a
    /// solid box, as on the walls, heroes and enemies.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, bool enabled = true)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.enabled = enabled;
        return box;
    }

    /// <summary>
    /// Templates are root objects at the origin that pass through Host.Prefab. What it returns is
    /// stored in script fields and cloned later with Instantiate, as Arrow does with its fire and
    /// dropped-arrow templates.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") => Host.Prefab(Make(name, null, 0f, 0f, tag));

    static void Lobby()
    {
        // The main menu's panel is the menu's own object.
        var menu = Make("Main Menu").AddComponent<MainMenu>();
        menu.mainMenuUI = menu.gameObject;

        var heroes = Make("Heroes");
        Make("Knight", heroes.transform);
        Make("Archer", heroes.transform);
        // characterSelection goes on the common parent, after both children exist.
        var selection = heroes.AddComponent<characterSelection>();
        selection.KnightPicture = Make("Knight Picture");
        selection.ArcherPicture = Make("Archer Picture");

        var options = Make("Options");
        var sound = options.AddComponent<SoundOptions>();
        sound.AudioMixer = new AudioMixer { name = "Mixer" };
        sound.sliderMain = Volume("Main Volume", options.transform);
        // sliderMainMenu is the same Slider as sliderMain, so both fields refer to one control.
        sound.sliderMainMenu = sound.sliderMain;
        sound.slidersfx = Volume("SFX Volume", options.transform);
        sound.sliderMusic = Volume("Music Volume", options.transform);
        sound.dropdownTexture = Add<Dropdown>("Texture Quality", options.transform);
        var video = options.AddComponent<VideoSettings>();
        video.TextureQuality = Add<Slider>("Texture Slider", options.transform);
        // Only the top of the texture slider's range is set, to 3.
        video.TextureQuality.maxValue = 3f;

        var board = Make("Leaderboard");
        board.AddComponent<LeaderBoard>();
        var display = board.AddComponent<DisplayLeaderboard>();
        // The array length sets the row count, five, and the rows are named Row 1 to Row 5 because
        // the name uses i + 1.
        display.highscoreText = new TextMeshProUGUI[5];
        for (int i = 0; i < display.highscoreText.Length; i++)
        {
            display.highscoreText[i] = Label("Row " + (i + 1), board.transform);
        }
    }

    static Slider Volume(string name, Transform parent)
    {
        var slider = Add<Slider>(name, parent);
        slider.minValue = -80f;
        slider.maxValue = 0f;
        return slider;
    }

    // The two heroes, children of the character selection; the arena gives them their spells.
    static (GameObject knight, GameObject archer) Heroes()
    {
        var heroes = Make("Characters");
        // Both heroes are named Player and tagged Player, so tag checks such as DroppedOil's match
        // whichever hero touches. The knight is the first child of Characters and the archer the
        // second.
        var knight = Hero(heroes.transform, 5f, 0.5f);
        var archer = Hero(heroes.transform, 6f, 0f);
        var rotator = Make("Arrow Rotator", archer.transform);
        archer.GetComponent<PlayerController>().arrowRotator = rotator;
        var archerSpells = archer.AddComponent<Archer>();
        // Arrows start full, at 10 of 10. Oil stays at 0 of 10, and the multi shot costs oilMax,
        // or half of it (5) with the upgraded spell. So it needs ten oil pickups before its first
        // use, or five when upgraded.
        archerSpells.arrow = archerSpells.arrowMax = 10;
        archerSpells.oilMax = 10;
        // This characterSelection is added to the Characters parent after both heroes exist.
        heroes.AddComponent<characterSelection>();
        return (knight, archer);
    }

    static GameObject Hero(Transform parent, float speed, float attackSpeed)
    {
        // Each hero is a solid 1 by 1 box with a Rigidbody2D, and attackTime is 0.3 for both. Only
        // speed and attackSpeed differ: the knight gets 5 and 0.5, the archer 6 and 0.
        var hero = Make("Player", parent, 0f, 0f, "Player");
        hero.AddComponent<Rigidbody2D>();
        Box(hero, 1f, 1f, false);
        hero.AddComponent<Animator>();
        hero.AddComponent<SpriteRenderer>();
        var controller = hero.AddComponent<PlayerController>();
        controller.moveSpeed = speed;
        controller.attackTime = 0.3f;
        controller.attackSpeed = attackSpeed;
        return hero;
    }

    /// <summary>
    /// The SoundManager and its AudioSource share one object, and Arena and Village each make their
    /// own.
    /// </summary>
    static void Sounds() => Make("Sound Manager").AddComponent<SoundManager>().gameObject.AddComponent<AudioSource>();

    static void Arena()
    {
        Sounds();
        // The four walls enclose x from -16 to 16 and y from -12 to 12. They are tagged Colision,
        // the spelling Arrow compares against to stop an arrow.
        Wall(0f, 12f, 32f, 1f);
        Wall(0f, -12f, 32f, 1f);
        Wall(16f, 0f, 1f, 24f);
        Wall(-16f, 0f, 1f, 24f);
        // The crate is a solid box tagged DestroyableObject.
        Box(Make("Crate", null, -4f, -3f, "DestroyableObject"), 1f, 1f, false);

        var damageNumber = Prefab("Damage Number");
        damageNumber.AddComponent<FloatingNumbers>().moveSpeed = 1f;
        damageNumber.GetComponent<FloatingNumbers>().displayNumber = damageNumber.AddComponent<Text>();
        damageNumber.AddComponent<DestroyOverTime>().timeToDestroy = 1f;
        var burst = Prefab("Damage Burst");
        burst.AddComponent<DestroyOverTime>().timeToDestroy = 0.5f;
        var coinText = Prefab("Coin Text");
        coinText.AddComponent<FloatingText>().displayText = coinText.AddComponent<Text>();
        coinText.AddComponent<DestroyOverTime>().timeToDestroy = 1f;
        var coin = Prefab("Coin");
        Box(coin, 1f, 1f, true);
        // The coin template is a trigger. Its Coin script holds the coin-text template and the
        // coin template itself.
        var coinScript = coin.AddComponent<Coin>();
        coinScript.coinText = coinText;
        coinScript.coin = coin;

        var (knight, archer) = Heroes();
        var spells = knight.AddComponent<KnightSpells>();
        spells.damageBurstGreen = burst;
        spells.damageNumber = damageNumber;
        // Position refers to the knight's own object.
        spells.Position = knight;
        // The 6 by 6 concentration area and the Divine Bobble's box both start disabled.
        spells.concetrationRadius = Box(Make("Concentration", knight.transform), 6f, 6f, true, false);
        spells.DivineBobble = Prefab("Divine Bobble");
        Box(spells.DivineBobble, 1f, 1f, true, false);
        spells.DivineBobble.AddComponent<DivineBobble>();
        // The weapon starts at local x 1 with its trigger off. Each frame, Program.Animate sets
        // its localPosition to the knight's last move and enables the box only while Attacking, so
        // these values hold only until the first frame runs.
        var weapon = Make("Weapon", knight.transform, 1f, 0f);
        Box(weapon, 1.5f, 1.5f, true, false);
        var sword = weapon.AddComponent<DamageEnemy>();
        sword.damageBurstGreen = burst;
        sword.damageNumber = damageNumber;
        // hitPoint is the weapon's own transform.
        sword.hitPoint = weapon.transform;

        var fire = Prefab("Fire");
        var burn = fire.AddComponent<FireFromArrow>();
        // The fire's 3 by 3 radius starts disabled.
        burn.Radius = Box(fire, 3f, 3f, true, false);
        burn.damageNumber = damageNumber;
        var archerSpells = archer.GetComponent<Archer>();
        // The plain arrow flies at 15 with no fire, so when it meets a wall or enemy, Arrow calls
        // Drop and leaves the dropped arrow assigned below. That assignment has to come after
        // Arrow(), which takes no dropped arrow.
        archer.GetComponent<PlayerController>().ArcherArrow = Arrow("Arrow", 15f, damageNumber, null);
        var droppedArrow = Prefab("Dropped Arrow");
        Box(droppedArrow, 1f, 1f, true);
        droppedArrow.AddComponent<DroppedArrow>();
        archer.GetComponent<PlayerController>().ArcherArrow.droppedArrow = droppedArrow;
        archer.GetComponent<PlayerController>().dashEffect = Prefab("Dash Effect");
        archer.GetComponent<PlayerController>().dashEffect.AddComponent<DestroyOverTime>().timeToDestroy = 0.3f;
        // The fire arrow is slower, at 12, and carries the fire template. It bursts into fire on
        // impact or when its fireTime of 1 second runs out. It gets no dropped arrow, and Burst
        // never uses one.
        archerSpells.fireArrow = Arrow("Fire Arrow", 12f, damageNumber, fire);
        archerSpells.Oil = Prefab("Oil");
        Box(archerSpells.Oil, 1f, 1f, true);
        archerSpells.Oil.AddComponent<DroppedOil>();
        foreach (var hero in new[] { knight, archer })
        {
            // Both heroes get the same 0.5 flash length.
            hero.AddComponent<PlayerHpManager>().flashLength = 0.5f;
        }

        // The pistol bullet is an Arrow template at speed 20 with no fire and no dropped arrow, so
        // when it stops, Drop only removes it. Both pistols share this one template.
        var pistolBullet = Arrow("Silver Pistol Bullet", 20f, damageNumber, null).gameObject;
        foreach (var hero in new[] { knight, archer })
        {
            // Each hero gets its own Silver Pistol child, whose barrel is its own transform.
            var pistol = Make("Silver Pistol", hero.transform).AddComponent<SilverPistol>();
            pistol.barrel = pistol.transform;
            pistol.bullet = pistolBullet;
        }

        Interface();

        var potion = Prefab("Health Potion");
        Box(potion, 1f, 1f, true);
        potion.AddComponent<HealthPotion>();
        var randomPotion = Prefab("Random Potion");
        Box(randomPotion, 1f, 1f, true);
        randomPotion.AddComponent<SpriteRenderer>();
        randomPotion.AddComponent<RandomPotion>();
        var pistolPickup = Prefab("Pistol");
        Box(pistolPickup, 1f, 1f, true);
        pistolPickup.AddComponent<Pistol>();

        // Slimes have 30 health, give 10 score, have Slime set, deal 10 damage on touch and drop a
        // health potion at rate 0.1.
        var slime = Enemy("Slime", 30f, 10, damageNumber);
        slime.GetComponent<EnemyHP>().Slime = true;
        slime.AddComponent<HurtPlayer>().damageToGive = 10f;
        slime.GetComponent<HurtPlayer>().damageNumber = damageNumber;
        Loot(slime, (potion, 0.1f));
        // Gunslingers have 40 health, give 20 score, have Magma set, move at 2, and drop the
        // pistol at rate 0.3 and the random potion at 0.2.
        var gunslinger = Enemy("Gunslinger", 40f, 20, damageNumber);
        gunslinger.GetComponent<EnemyHP>().Magma = true;
        gunslinger.AddComponent<Animator>();
        var bullet = Prefab("Silver Bullet");
        bullet.AddComponent<Rigidbody2D>();
        Box(bullet, 0.3f, 0.3f, true);
        bullet.AddComponent<SilverBullet>().damageNumber = damageNumber;
        var move = gunslinger.AddComponent<WildWestMove>();
        move.moveSpeed = 2f;
        // WildWestMove's bullet field is private, so it is set by reflection. If no such
        // non-public instance field exists, GetField gives null and SetValue throws a
        // NullReferenceException.
        typeof(WildWestMove).GetField("bullet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(move, bullet);
        Loot(gunslinger, (pistolPickup, 0.3f), (randomPotion, 0.2f));

        var spawner = Make("Wave Spawner").AddComponent<WaveSpawner>();
        // There are four spawn points: Middle at (0, 6) comes first, then Edge 1 at (-12, 8), Edge
        // 2 at (12, 8) and Edge 3 at (12, -8).
        spawner.spawnPoints = new[] { Make("Middle", null, 0f, 6f).transform, Make("Edge 1", null, -12f, 8f).transform, Make("Edge 2", null, 12f, 8f).transform, Make("Edge 3", null, 12f, -8f).transform };
        // Every wave has rate 1. Slimes has 2 enemies with spawnMiddle, More slimes has 3 with
        // multiplyByLoop, and Gunslingers has 1. Each wave's enemy is passed as its template's
        // transform.
        spawner.waves = new[]
        {
            Wave("Slimes", slime, 2, true, false),
            Wave("More slimes", slime, 3, false, true),
            Wave("Gunslingers", gunslinger, 1, false, false),
        };
        spawner.coin = coin;
        spawner.coinSpawnPlace = Make("Coin Spawn", null, 0f, -3f);
        spawner.waveInfo = Label("Wave Info", null);
        spawner.loopInfo = Label("Loop Info", null);
    }

    /// <summary>
    /// Walls are solid boxes tagged Colision, placed at world x and y.
    /// </summary>
    static void Wall(float x, float y, float width, float height) => Box(Make("Wall", null, x, y, "Colision"), width, height, false);

    static Arrow Arrow(string name, float speed, GameObject damageNumber, GameObject fire)
    {
        var prefab = Prefab(name);
        prefab.AddComponent<Rigidbody2D>();
        Box(prefab, 0.5f, 0.2f, true);
        var arrow = prefab.AddComponent<Arrow>();
        arrow.speed = speed;
        arrow.damageNumber = damageNumber;
        arrow.fire = fire;
        arrow.fireTime = 1f;
        return arrow;
    }

    static GameObject Enemy(string name, float health, int score, GameObject damageNumber)
    {
        var enemy = Prefab(name, "Enemy");
        enemy.AddComponent<Rigidbody2D>();
        Box(enemy, 1f, 1f, false);
        enemy.AddComponent<SpriteRenderer>();
        var hp = enemy.AddComponent<EnemyHP>();
        hp.MaxHealth = health;
        hp.scoreToGive = score;
        return enemy;
    }

    static void Loot(GameObject enemy, params (GameObject item, float rate)[] table)
    {
        var loot = enemy.AddComponent<EnemyDropLoot>();
        // There is one Drop per pair, in call order, each named after its item and keeping its
        // rate as given.
        loot.dropItem = System.Array.ConvertAll(table, d => new EnemyDropLoot.Drop { name = d.item.name, itemDrop = d.item, dropRate = d.rate });
    }

    static WaveSpawner.Wave Wave(string name, GameObject enemy, int count, bool middle, bool byLoop) =>
        new WaveSpawner.Wave { name = name, enemy = enemy.transform, count = count, rate = 1f, spawnMiddle = middle, multiplyByLoop = byLoop };

    // The arena's interface: HUD, shop, pause and game-over menus, and the spell panel.
    static void Interface()
    {
        var ui = Make("UI");
        var hud = Make("Player UI", ui.transform);
        var shop = Make("Shop", ui.transform);
        var pause = Make("Pause Menu", ui.transform);
        var gameOver = Make("Game Over Menu", ui.transform);

        var stats = ui.AddComponent<PlayerStats>();
        // There are two stat entries: the first has 100 HP, 10 attack and 1 defence, the second
        // 80, 8 and 1.
        stats.Characters = new[]
        {
            new PlayerStats.CharacterMenu { currentHP = 100f, currentAttack = 10f, currentDefence = 1f },
            new PlayerStats.CharacterMenu { currentHP = 80f, currentAttack = 8f, currentDefence = 1f },
        };

        var manager = ui.AddComponent<UIManager>();
        manager.healthBar = Add<Slider>("Health Bar", hud.transform);
        manager.HPText = Label("HP", hud.transform);
        manager.buffText = Label("Buffs", hud.transform);
        manager.debuffText = Label("Debuffs", hud.transform);
        manager.resourceText = Label("Resources", hud.transform);
        manager.levelText = Label("Level", hud.transform);
        manager.scoreText = Label("Score", hud.transform);
        manager.ShopButton = Add<Button>("Shop Button", hud.transform);
        // UIManager's statUpMenu and StatsUP's statUPMenu both refer to the same Shop object.
        manager.statUpMenu = shop;

        var upgrades = ui.AddComponent<StatsUP>();
        upgrades.playerUI = hud;
        upgrades.statUPMenu = shop;
        upgrades.HPtext = Label("Health Up", shop.transform);
        upgrades.DMGtext = Label("Damage Up", shop.transform);
        upgrades.DEFtext = Label("Defence Up", shop.transform);
        upgrades.CoinsText = Label("Coins", shop.transform);
        upgrades.Special1Text = Label("Special 1", shop.transform);
        upgrades.Special2Text = Label("Special 2", shop.transform);
        upgrades.Special3Text = Label("Special 3", shop.transform);
        upgrades.Special1HoverText = Label("Special 1 Tooltip", shop.transform);
        upgrades.Special2HoverText = Label("Special 2 Tooltip", shop.transform);
        upgrades.Special3HoverText = Label("Special 3 Tooltip", shop.transform);
        upgrades.coinsTextWhilePlaying = Label("Coins While Playing", hud.transform);
        upgrades.SpecialButton1 = Add<Button>("Special Button 1", shop.transform);
        upgrades.SpecialButton2 = Add<Button>("Special Button 2", shop.transform);
        upgrades.SpecialButton3 = Add<Button>("Special Button 3", shop.transform);

        var menu = ui.AddComponent<GameOverMenu>();
        menu.gameOverMenuUI = gameOver;
        menu.playerUI = hud;
        menu.scoreText = Label("Final Score", gameOver.transform);
        menu.PlayerNameText = Add<TMP_InputField>("Player Name", gameOver.transform);
        menu.ButtonScore = Add<Button>("Submit Score", gameOver.transform);
        // The game-over menu gets its own LeaderBoard on the UI object, apart from the Lobby's.
        menu.leaderboard = ui.AddComponent<LeaderBoard>();

        var pauseMenu = ui.AddComponent<PauseMenu>();
        pauseMenu.pauseMenuUI = pause;
        pauseMenu.playerUI = hud;
        // The pause menu also holds the game-over and shop panels.
        pauseMenu.gameOverMenu = gameOver;
        pauseMenu.shopMenu = shop;

        var logos = ui.AddComponent<SpellLogos>();
        logos.KnightSpellHolder = Make("Knight Spells", hud.transform);
        logos.ArcherSpellHolder = Make("Archer Spells", hud.transform);
        var knightIcons = logos.KnightSpellHolder.transform;
        logos.KnightSpellCurseEffect = Add<Image>("Curse Effect", knightIcons);
        logos.KnightSpellCurseCanUse = Add<Image>("Curse Shortage", knightIcons);
        logos.KnightSpellConcetration = Add<Image>("Concentration", knightIcons);
        logos.KnightSpellConcetrationEffect = Add<Image>("Concentration Effect", knightIcons);
        logos.KnightSpellCursedConcetration = Add<Image>("Cursed Concentration", knightIcons);
        logos.KnightSpellCursedConcetrationEffect = Add<Image>("Cursed Concentration Effect", knightIcons);
        var archerIcons = logos.ArcherSpellHolder.transform;
        logos.ArcherSpellDash = Add<Image>("Dash", archerIcons);
        logos.ArcherSpellArrows = Add<Image>("Multi Shot", archerIcons);
        logos.ArcherSpellArrowsResource = Add<Image>("Multi Shot Shortage", archerIcons);
        logos.spellText1 = Label("Spell 1 Tooltip", hud.transform);
        logos.spellText2 = Label("Spell 2 Tooltip", hud.transform);

        // The three panels are switched off only after their children are made and wired. The
        // children keep activeSelf true and are hidden through their parent in activeInHierarchy.
        shop.SetActive(false);
        pause.SetActive(false);
        gameOver.SetActive(false);
    }

    static void Village()
    {
        Sounds();
        // The returned heroes go unused, so in the village they carry no spells, pistols or HP
        // managers.
        Heroes();

        var box = Make("Dialogue Box");
        var dialogue = Make("Dialogue Manager").AddComponent<dialogueManager>();
        dialogue.dBox = box;
        dialogue.dText = Add<Text>("Dialogue Text", box.transform);
        // The box is hidden once its text child exists; dialogueManager's ShowDialogue switches it
        // back on.
        box.SetActive(false);

        var villager = Make("Villager", null, 3f, 0f);
        villager.AddComponent<Rigidbody2D>();
        Box(villager, 1f, 1f, false);
        var walk = villager.AddComponent<VillagerMovement>();
        walk.moveSpeed = 1f;
        walk.walkTime = 2f;
        walk.waitTime = 1f;
        // The walk zone is a separate 4 by 4 trigger at the villager's starting point, not a child
        // of the villager.
        walk.walkZone = Box(Make("Walk Zone", null, 3f, 0f), 4f, 4f, true);
        var talk = Make("Talk", villager.transform, 3f, 0f);
        Box(talk, 3f, 3f, true);
        // The 3 by 3 Talk trigger carries the villager's three lines.
        talk.AddComponent<dialogueT>().dialogueLines = new[] { "Welcome to the village, hero.", "The arena lies to the east.", "Come back with a story!" };

        var quests = Make("Quest Manager").AddComponent<QuestManager>();
        quests.theDM = dialogue;
        var quest = Make("Quest").AddComponent<QuestObject>();
        quest.theQM = quests;
        quest.startText = "Clear the arena of slimes.";
        quest.endText = "The slimes are gone. Thank you!";
        // The manager holds the single quest, the quest refers back to the manager, and the
        // manager refers to the dialogue manager.
        quests.quests = new[] { quest };

        var exit = Make("Exit", null, 12f, 0f);
        Box(exit, 1f, 4f, true);
        var area = exit.AddComponent<LoadNewArea>();
        // leveltoload has to match a name given in Register.
        area.leveltoload = "Arena";
        area.exitPoint = "Village Gate";
    }
}
