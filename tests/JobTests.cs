using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's engine keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// The one clip given to chests, hazards and the sound player, so Assert.Same can tell it was
    /// the clip that played.
    /// </summary>
    readonly AudioClip coin = new AudioClip { name = "coin" };

    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test and no
    /// objects, coroutines or held input leak between them.
    /// </summary>
    public JobTests() => Engine.Clear();

    /// <summary>
    /// Builds a player tagged "Player" with a controller, animation and stats. Its
    /// CharacterController doubles as the Collider that triggers receive, and the tests show it
    /// starts with 15 health.
    /// </summary>
    static PlayerStats Player()
    {
        var player = new GameObject("Health") { tag = "Player" };
        player.AddComponent<CharacterController>();
        player.AddComponent<Animation>();
        var stats = player.AddComponent<PlayerStats>();
        stats.speed = 2;
        stats.speedRun = 6;
        stats.speedRotate = 90;
        stats.DeathPanel = new GameObject("DeathPanel");
        stats.DeathPanel.SetActive(false);
        return stats;
    }

    /// <summary>
    /// Every object made here gets an AudioSource first, since chests, hazards and AudioPlay record
    /// their sounds on it.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        var thing = new GameObject(name);
        thing.AddComponent<AudioSource>();
        return thing.AddComponent<T>();
    }

    /// <summary>
    /// Turns seconds into default frames: 0.26 s is 13 steps, 0.06 s is 3, 0.32 s is 16, and 1 s is
    /// 50.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.fixedDeltaTime); i++) Engine.Step();
    }

    static void Trigger(Component target, PlayerStats player)
    {
        // GetComponent<Collider> finds the CharacterController, because it derives from Collider.
        target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        target.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
    }

    [Fact]
    public void Movement_walks_runs_turns_falls_and_jumps()
    {
        var player = Player();
        var anim = player.GetComponent<Animation>();
        // A zero-length step runs Start without advancing time, and no FixedUpdate fires because
        // nothing is due yet.
        Engine.Step(0);
        Input.SetAxis("Vertical", 1);
        Input.SetKey(KeyCode.UpArrow, true);
        Input.SetKey(KeyCode.LeftShift, true);
        // Running at speedRun 6 for 0.5 s gives z = 3, whether the motion is applied per fixed
        // step (25 × 0.02 s) or once in Update.
        Engine.Step(0.5f);
        Assert.Equal(3, player.transform.position.z, 3);
        Assert.True(anim.IsPlaying("run_forward"));
        Input.SetKey(KeyCode.LeftShift, false);
        Engine.Step(0.5f);
        // Walking at speed 2 adds 1, giving 4, and the animation shown while walking is "idle".
        Assert.Equal(4, player.transform.position.z, 3);
        Assert.True(anim.IsPlaying("idle"));

        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 1);
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.LeftShift, true);
        player.gravity = 2;
        // One second turns 90 degrees at speedRotate 90 and falls 2 at gravity 2. Holding shift
        // without the up arrow leaves the animation at idle.
        Engine.Step(1);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Assert.Equal(-2, player.transform.position.y, 3);
        Assert.True(anim.IsPlaying("idle"));

        player.gravity = 0;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 1);
        Input.PressButton("Jump");
        Engine.Step(0.5f);
        // After the 90 degree turn, forward is (1, 0, 0): turning (0, 0, 1) about y by 90 gives x
        // = 1, z = 0. Shift is still held, so 6 × 0.5 s moves x by 3.
        Assert.Equal(3, player.transform.position.x, 3);
        // Jump is a private field, so it is read by reflection.
        Assert.True((bool)typeof(PlayerStats).GetField("Jump", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player));
    }

    [Fact]
    public void Level_up_at_XPmax_which_grows_by_100()
    {
        var player = Player();
        Engine.Step();
        player.XPbase = 100;
        Engine.Step();
        // 100 XP reaches the first threshold: the level rises to 1, XP resets to 0, and both
        // health values become 25.
        Assert.Equal((1, 0, 25, 25), (player.level, player.XPbase, player.healthmax, player.healthbase));
        player.XPbase = 199;
        Engine.Step();
        // 199 is below the next threshold of 200, so the level stays at 1.
        Assert.Equal(1, player.level);
        player.XPbase = 200;
        Engine.Step();
        Assert.Equal(2, player.level);
    }

    [Fact]
    public void HUD_shows_the_level_inside_its_group()
    {
        Player().level = 3;
        Engine.Step();
        var box = Assert.Single(GUI.boxes);
        // The box's rect is the group's offset plus the box's own position, as GUI.OnScreen adds
        // them.
        Assert.Equal(("Level : 3", 30f, 125f), (box.text, box.rect.x, box.rect.y));
    }

    [Fact]
    public void Damage_shows_the_death_panel_at_zero_and_the_next_Update_plays_the_death()
    {
        var player = Player();
        var anim = player.GetComponent<Animation>();
        Engine.Step();
        // The speed is zeroed first so the check below shows that the death set it back to 1.
        anim["P1Die"].speed = 0;
        player.ApplyDammage(10);
        Assert.Equal(5, player.healthbase);
        Assert.False(player.DeathPanel.activeSelf);
        player.ApplyDammage(10);
        // The second hit shows the panel at once, but healthbase reads 0 only after the next
        // frame's Update.
        Assert.True(player.DeathPanel.activeSelf);
        Engine.Step();
        Assert.Equal(0, player.healthbase);
        Assert.True(anim.IsPlaying("P1Die"));
        Assert.Equal(1, anim["P1Die"].speed);
    }

    [Fact]
    public void Combat_HUDs_show_the_duel_titles()
    {
        var hud = new GameObject("HUD");
        hud.AddComponent<PlayerStatsC1>();
        hud.AddComponent<PlayerStatsC2>();
        hud.AddComponent<PlayerStatsC3>();
        Engine.Step();
        // The boxes come in the order the three components were added, because messages go through
        // components in that order.
        Assert.Equal(new[] { "Combat: Soundiata / Dankara", "Combat: Soundiata / Fakoly", "Combat: Soundiata / Soumangourou" },
            GUI.boxes.Select(b => b.text));
    }

    [Fact]
    public void Coin_chest_sounds_gives_5_money_and_goes_after_0_3_s()
    {
        var player = Player();
        var chest = Add<Chest>("Chest");
        chest.coinSound = coin;
        Engine.Step();
        Trigger(chest, player);
        // Entering plays the coin clip once and pays 5 money at once.
        Assert.Same(coin, Assert.Single(chest.GetComponent<AudioSource>().played));
        Assert.Equal(5, player.money);
        Run(0.26f);
        Assert.NotNull(GameObject.Find("Chest"));
        // 13 frames (0.26 s) keep the chest, and 3 more (0.32 s) pass its 0.3 s removal. Money
        // stays at 5, so the exit adds nothing.
        Run(0.06f);
        Assert.Null(GameObject.Find("Chest"));
        Assert.Equal(5, player.money);

        // A player who stays inside gets no exit from the removed chest, and is credited at removal.
        Add<Chest>("Chest").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Run(0.32f);
        Assert.Equal(10, player.money);
    }

    [Fact]
    public void Kora_chest_gives_10_money_at_removal_and_disables_the_Chest_on_the_object_named_by_ChestName()
    {
        var player = Player();
        var kora = Add<Chest_kora>("Kora");
        kora.coinSound = coin;
        kora.ChestName = "Chest1";
        var named = Add<Chest>("Chest1");
        Engine.Step();
        // Only an enter is sent: the clip plays at once, but the 10 money is paid when the chest
        // is removed.
        kora.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Same(coin, Assert.Single(kora.GetComponent<AudioSource>().played));
        Run(0.32f);
        Assert.Null(GameObject.Find("Kora"));
        Assert.Equal(10, player.money);
        // The Chest on the object named by ChestName is disabled, not removed.
        Assert.False(named.enabled);
    }

    [Fact]
    public void Potion_goes_after_0_4_s_and_adds_10_health_silently()
    {
        var player = Player();
        var flask = Add<Chest_vie>("Flask");
        flask.coinSound = coin;
        var potion = Add<Chest>("Potion");
        Engine.Step();
        flask.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // 18 frames (0.36 s) keep the flask, and 21 (0.42 s) pass its 0.4 s removal.
        Run(0.36f);
        Assert.NotNull(GameObject.Find("Flask"));
        Run(0.06f);
        Assert.Null(GameObject.Find("Flask"));
        Assert.Empty(flask.GetComponent<AudioSource>().played);
        // 15 starting health plus 10 is 25. No clip plays even though coinSound is set, and the
        // Chest on "Potion" is disabled.
        Assert.Equal(25, player.healthbase);
        Assert.False(potion.enabled);
    }

    [Fact]
    public void Hazard_sounds_takes_5_health_and_stays()
    {
        var player = Player();
        var hazard = Add<Death>("Hazard");
        hazard.coinSound = coin;
        Add<Chest>("Potion");
        Engine.Step();
        Trigger(hazard, player);
        Trigger(hazard, player);
        Assert.Equal(2, hazard.GetComponent<AudioSource>().played.Count);
        // Two visits play two clips and take 5 health each, from 15 to 5. The hazard is still
        // there a second later.
        Assert.Equal(5, player.healthbase);
        Run(1);
        Assert.NotNull(GameObject.Find("Hazard"));
    }

    static EnemyHealth Enemy(float z)
    {
        var enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(0, 0, z);
        // The unit-box collider is what the weapon's ray hits. AdvancedAI is there for EnemyHealth
        // to disable on death.
        enemy.AddComponent<Collider>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<AdvancedAI>();
        var health = enemy.AddComponent<EnemyHealth>();
        health.EnemyName = "Enemy";
        return health;
    }

    [Fact]
    public void Melee_attack_damages_what_the_camera_faces_after_the_delay()
    {
        var weapon = Player().gameObject.AddComponent<Weapon>();
        weapon.TheDammage = 7;
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // With the camera at the origin facing +z, the player's box holds the ray's origin and is
        // skipped. The enemy's box, from z 0.7 to 1.7, is hit at distance 0.7.
        var enemy = Enemy(1.2f);
        Engine.Step();
        Input.PressButton("Fire1");
        Run(0.5f);
        Assert.Equal(20, enemy.Health);
        Run(0.12f);
        // Health is still 20 at 0.5 s and 13 at 0.62 s, so the 7 damage lands within that window.
        Assert.Equal(13, enemy.Health);
    }

    [Fact]
    public void Enemy_dies_at_zero_health()
    {
        var enemy = Enemy(0);
        var anim = enemy.GetComponent<Animation>();
        Engine.Step();
        anim["die"].speed = 0;
        enemy.ApplyDammage(7);
        Assert.Equal(13, enemy.Health);
        Assert.True(enemy.GetComponent<AdvancedAI>().enabled);
        // 20 − 7 = 13, and the further 13 brings health to 0, which disables the AI and plays
        // "die".
        enemy.ApplyDammage(13);
        Assert.False(enemy.GetComponent<AdvancedAI>().enabled);
        Assert.True(anim.IsPlaying("die"));
        Assert.Equal(1, anim["die"].speed);
        Engine.Step();
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void Bullet_goes_after_its_lifetime_from_Init_or_on_any_trigger()
    {
        var bullet = new GameObject("Bullet").AddComponent<BulletJS>();
        var shot = new GameObject("Shot").AddComponent<BulletJS>();
        // Three seconds pass before Init, showing the lifetime counts from Init and not from
        // creation.
        Run(3);
        bullet.Init(new GameObject("Gun").AddComponent<GunJS>());
        Run(4.9f);
        Assert.NotNull(GameObject.Find("Bullet"));
        Run(0.2f);
        // The bullet is there at 4.9 s after Init and gone at 5.1 s.
        Assert.Null(GameObject.Find("Bullet"));
        // Any collider will do, even a plain wall, and the shot is gone after the next frame.
        shot.SendMessage("OnTriggerEnter", new GameObject("Wall").AddComponent<Collider>());
        Engine.Step();
        Assert.Null(GameObject.Find("Shot"));
    }

    [Fact]
    public void Upright_lock_zeroes_the_X_angle()
    {
        var thing = new GameObject("Thing").AddComponent<LockRotations>();
        thing.transform.eulerAngles = new Vector3(30, 40, 50);
        Engine.Step();
        // Only X is zeroed; Y and Z keep their values.
        Assert.Equal((0f, 40f, 50f), (thing.transform.eulerAngles.x, thing.transform.eulerAngles.y, thing.transform.eulerAngles.z));
    }

    [Fact]
    public void Main_menu_toggles_the_info_canvas_and_quits()
    {
        var menu = new GameObject("Menu").AddComponent<MainMenuButtons>();
        menu.panelInfoCanvas = new GameObject("Info").AddComponent<Canvas>();
        menu.panelInfoCanvas.enabled = false;
        // InfoPanel works without a frame step, toggling the canvas on each call.
        menu.InfoPanel();
        Assert.True(menu.panelInfoCanvas.enabled);
        menu.InfoPanel();
        Assert.False(menu.panelInfoCanvas.enabled);
        menu.ExitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Level_save_flags_are_set_at_start_and_kept()
    {
        // PlayerPrefs lives in a file that outlives the run, so it is cleared first and a flag
        // left by an earlier run cannot pass the test.
        PlayerPrefs.DeleteAll();
        var level = new GameObject("Level");
        level.AddComponent<SaveLevel2>();
        level.AddComponent<SaveLevel3>();
        level.AddComponent<SaveLevel4>();
        level.AddComponent<SaveLevel5>();
        level.AddComponent<SaveLevel6>();
        level.AddComponent<SaveLevel7>();
        level.AddComponent<SaveLevel8>();
        level.AddComponent<SaveLevel9>();
        level.AddComponent<SaveLevel10>();
        level.AddComponent<SaveLevel11>();
        level.AddComponent<SaveLevel12>();
        Engine.Step();
        // Range(2, 11) covers levels 2 through 12, one for each SaveLevel component above.
        Assert.All(Enumerable.Range(2, 11), n => Assert.Equal(1, PlayerPrefs.GetInt("NewLevel" + n + "Save")));
    }

    static void Loads<T>(string level) where T : MonoBehaviour, new()
    {
        var player = Player();
        // The level name is set as soon as the trigger arrives, so no step is needed before the
        // check.
        new GameObject("Loader").AddComponent<T>().SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(level, Application.loadedLevelName);
        // LoadLevel has marked every object doomed, so the engine is cleared before the next
        // loader builds its own player.
        Engine.Clear();
    }

    [Fact]
    public void Level_loaders_load_their_scenes()
    {
        Loads<loaderlevel1>("Menulevel1");
        Loads<loaderlevel2>("Menulevel2");
        Loads<loaderlevel3>("Menuvideo");
        Loads<loaderlevel4>("Menulevel4");
        Loads<loaderlevel5>("Menulevel5");
        Loads<loaderlevel6>("Menulevel6");
        Loads<loaderlevel7>("SceneCombat1");
        Loads<loaderlevel8>("Menulevel8");
        Loads<loaderlevel9>("MenuLevel9");
        Loads<loaderlevel10>("SceneCombat2");
        Loads<loaderlevel11>("MenuLevel11");
        Loads<loaderlevel12>("Menulevel12");
        Loads<loaderlevel13>("SceneCombat3");
    }

    [Fact]
    public void Sound_on_start_plays_through_the_AudioSource()
    {
        var audio = Add<AudioPlay>("Music");
        audio.Sound = coin;
        Engine.Step();
        // Start alone plays the clip once through the object's AudioSource.
        Assert.Same(coin, Assert.Single(audio.GetComponent<AudioSource>().played));
    }

    [Fact]
    public void Chest_loader_and_weapon_ignore_what_is_not_theirs()
    {
        var player = Player();
        var chest = Add<Chest>("Chest");
        var loader = new GameObject("Loader").AddComponent<loaderlevel2>();
        var weapon = player.gameObject.AddComponent<Weapon>();
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var enemy = Enemy(2.5f);
        Engine.Step();
        var rock = new GameObject("Rock").AddComponent<Collider>();
        // A collider that is not the player's leaves the chest and the loader alone.
        chest.SendMessage("OnTriggerEnter", rock);
        chest.SendMessage("OnTriggerExit", rock);
        loader.SendMessage("OnTriggerEnter", rock);
        Input.PressButton("Fire1");
        Run(1);
        Assert.NotNull(GameObject.Find("Chest"));
        Assert.Equal(0, player.money);
        Assert.Null(Application.loadedLevelName);
        // The enemy at z 2.5 has a box starting at distance 2 along the camera's ray, yet its
        // health stays 20 after a second.
        Assert.Equal(20, enemy.Health);
    }
}
