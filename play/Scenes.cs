/*
 * Builds in code the three scenes the engine loads by name: each builder creates GameObjects, adds
 * components and fills the fields the game scripts read. Register maps names to builders.
 * Engine.Load runs a builder after clearing every object not kept across loads, with logging off,
 * so nothing made here prints. Typed commands find objects by the names given here, and inactive
 * ones stay hidden from that search until they are activated. Level and Tutorial each get the
 * player built by Player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using CoverShooter;
using CnControls;

// Builds the scenes as the editor would have saved them: objects, components and wired fields.
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Menu"] = MenuScene;
        Engine.Scenes["Level"] = LevelScene;
        Engine.Scenes["Tutorial"] = TutorialScene;
    }

    /// <summary>
    /// An object made inactive is hidden from GameObject.Find and gets no Awake, Start or Update
    /// until it is activated, as with Loading and the menu panels.
    /// </summary>
    static GameObject Make(string name, bool active = true, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes its own GameObject. Components meant to share one object, as Camera and
    /// ThirdPersonCamera do, are added through gameObject.AddComponent instead.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new() => Make(name, active).AddComponent<T>();

    /// <summary>
    /// The clip is mono at 44100 Hz, so its length comes back in seconds: Clip("demining", 2f) has
    /// 88200 samples and a length of 2.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// A source left without a clip ignores Play, so MenuMusic and GameMusic make no sound unless a
    /// clip is assigned later.
    /// </summary>
    static AudioSource Source(string name, AudioClip clip = null)
    {
        var source = Add<AudioSource>(name);
        source.clip = clip;
        return source;
    }

    static void MenuScene()
    {
        Add<RemoteSettingsManager>("RemoteSettings");
        Add<AdsManager>("Ads");
        Add<SceneLoader>("Loader");
        var menu = Add<MainMenu>("Menu");
        // Must match a key in Register, as must mainMenuSceneName in the Level.
        menu.gameSceneName = "Level";
        menu.accName = "example";
        menu.gameBundle = "com.example.shooter";
        menu.menuGui = Make("MenuGui");
        menu.menuGuiAmazon = Make("MenuGuiAmazon", false);
        menu.selectSkill = Make("SelectSkill", false);
        menu.loadingGui = Make("Loading", false);
        menu.dialogTutorial = Make("DialogTutorial", false);
    }

    /// <summary>
    /// Builds the Player-tagged object with 150 health and its motor, input, ammo and
    /// reset-on-death components, plus one Gun object and holster per weapon. It returns the
    /// PlayerAmmo, from which callers reach the rest with GetComponent.
    /// </summary>
    static PlayerAmmo Player()
    {
        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<CharacterHealth>().MaxHealth = 150f;
        var motor = player.AddComponent<CharacterMotor>();
        player.AddComponent<ThirdPersonInput>();
        var ammo = player.AddComponent<PlayerAmmo>();
        player.AddComponent<ResetOnDeath>();
        // Weapon order is Rifle, Sniper, Pistol. InputWeapon counts from 1, with 0 for no gun, so
        // InputWeapon(2) selects the Sniper.
        motor.Weapons = new[] { "Rifle", "Sniper", "Pistol" }.Select(name =>
        {
            var gun = Add<Gun>(name);
            gun.Name = name;
            // WeaponDescription.Gun reads the Gun component from Item, so Item must be the object
            // that carries it.
            return new WeaponDescription { Item = gun.gameObject, Holster = Make(name + "Holster") };
        }).ToArray();
        motor.Gun = motor.Weapons[0].Gun;
        ammo.weaponBars = motor.Weapons.Select(w =>
        {
            var bar = Add<AmmoBar>(w.Gun.Name + "Bar");
            bar.Target = w.Gun;
            return bar;
        }).ToArray();
        return ammo;
    }

    static void LevelScene()
    {
        // The mixer is not a GameObject, so commands cannot find it. Options and FinalGame share
        // this one instance.
        var mixer = new AudioMixer { name = "Mixer" };
        var audio = Add<AudioManager>("Audio");
        audio.musics = new[] { Clip("Track1", 60f), Clip("Track2", 60f), Clip("Track3", 60f) };
        audio.intro = Clip("intro", 60f);
        audio.number4 = Clip("number4", 60f);
        audio.number5 = Clip("number5", 60f);
        audio.demining = Clip("demining", 2f);
        audio.ignation = Clip("ignition");
        audio.menuMusic = Source("MenuMusic");
        audio.inGameMusic = Source("GameMusic");
        audio.reload = Source("Reload", Clip("reload"));
        audio.eventSour = Source("EventSound");
        audio.click = Source("ClickSound", Clip("click"));

        var ammo = Player();
        var camera = Add<Camera>("Camera");
        var tpc = camera.gameObject.AddComponent<ThirdPersonCamera>();

        // Manager, GameController and CoverManager share one GameObject, so any of them reaches
        // the others with GetComponent.
        var manager = Add<Manager>("Manager");
        manager.brifPanel = Make("Brief", false);
        manager.sliderDeac = Add<Slider>("DeactSlider", false);
        manager.textDeac = Add<Text>("Message", false);
        manager.buttonDeact = Make("DeactButton", false);
        manager.panelFail = Make("FailPanel", false);
        manager.speed = 0.5f;
        manager._motor = ammo.GetComponent<CharacterMotor>();
        manager._ammo = ammo;
        var controller = manager.gameObject.AddComponent<GameController>();
        controller.carControls = Make("CarControls", false);
        controller.tpsControls = Make("TpsControls");
        controller.buttonGetInOutCar = Make("GetInOutButton", false);
        controller.buttonPause = Make("PauseButton");
        manager.gameObject.AddComponent<CoverManager>();
        Add<Cover>("Cover1");
        Add<Cover>("Cover2");

        var menu = Add<GameMenu>("GameMenu");
        menu.mainMenuSceneName = "Menu";
        menu.accName = "example";
        menu.pauseGui = Make("PauseGui", false);
        menu.recoveryBtn = Make("RecoveryButton");
        menu.loadingGui = Make("Loading", false);
        menu.TPC = tpc;
        menu.player = ammo;
        var options = menu.gameObject.AddComponent<Options>();
        options.joystick = Make("Joystick", false);
        options.keypad = Make("Keypad", false);
        options.TPI = ammo.GetComponent<ThirdPersonInput>();
        options.audioSlider = Add<Slider>("VolumeSlider");
        options.renderSlider = Add<Slider>("RenderSlider");
        options.mixer = mixer;
        options.camera = camera;
        menu.sceneLoader = menu.gameObject.AddComponent<SceneLoader>();

        // FailPanel starts inactive, so its Timer gets no Start or Update until the panel is
        // shown.
        manager.panelFail.AddComponent<Text>();
        var timer = manager.panelFail.AddComponent<Timer>();
        timer.timerPanel = Make("TimerPanel");
        timer.gameOverText = Make("GameOver", false);

        // Save points sit at x = id times 100. Only Save1 has a spawn point, its child at (105, 0,
        // 2), and an EnableObject holding the inactive Enemies1.
        Save(0, new Vector3(0f, 0f, 0f));
        var save1 = Save(1, new Vector3(100f, 0f, 0f));
        save1.spawnPoint = Make("Spawn1", true, save1.transform).transform;
        save1.spawnPoint.position = new Vector3(105f, 0f, 2f);
        save1.gameObject.AddComponent<EnableObject>().obj = new[] { Make("Enemies1", false) };
        Save(5, new Vector3(500f, 0f, 0f)).transform.rotation = Quaternion.Euler(20f, 90f, 0f);
        Save(12, new Vector3(1200f, 0f, 0f));

        Pickup("Medkit", Item.ItemObject.Heal, 50);
        Pickup("RifleAmmo", Item.ItemObject.Ammo, 30);
        // Only SniperAmmo sets its ammo kind; the other pickups keep the field's default.
        Pickup("SniperAmmo", Item.ItemObject.Ammo, 5).ammo = Item.Ammo.Sniper;
        Pickup("Grenades", Item.ItemObject.Grenade, 2);

        var boss = Add<CharacterHealth>("Boss");
        boss.Health = boss.MaxHealth = 500f;
        // The Key is a child of the Boss, so removing the Boss object also removes the Key and its
        // model, shadow and glow.
        var key = Make("Key", true, boss.transform);
        boss.gameObject.AddComponent<Boss>().key = key;
        key.transform.position = new Vector3(800f, 2f, 0f);
        var keyScript = key.AddComponent<Key>();
        keyScript.keyUI = Make("KeyIcon", false);
        keyScript.take = Clip("key");
        // With this collider off, Program.Touch ignores contacts on the Key until the collider is
        // enabled.
        key.AddComponent<SphereCollider>().enabled = false;
        Make("KeyModel", true, key.transform);
        Make("KeyShadow", true, key.transform);
        Make("KeyGlow", false, key.transform);

        var car = Add<RCC_EnterExitCar>("Car");
        // Body sits two levels under Car, so removing Car also removes Chassis and Body. The Car
        // tag, the Collider and the 300 health live on Body alone.
        var body = Make("Body", true, Make("Chassis", true, car.transform).transform);
        body.tag = "Car";
        body.AddComponent<Collider>();
        var carHealth = body.AddComponent<CharacterHealth>();
        carHealth.Health = carHealth.MaxHealth = 300f;
        var wreck = body.AddComponent<Event_DestroyCar>();
        wreck.smoke = Make("Smoke", false);
        wreck.slider = Add<Slider>("CarHealth");
        wreck.slider.gameObject.AddComponent<CanvasGroup>();
        var bumper = Make("Bumper", true, car.transform).AddComponent<CarHit>();
        bumper.crash = new[] { Clip("crash1"), Clip("crash2") };

        var enemy = Make("Enemy");
        enemy.tag = "Enemy";
        enemy.AddComponent<Collider>();
        enemy.AddComponent<CharacterHealth>();

        var mine = Add<Event_Mine>("Mine");
        mine.explPref = Make("Explosion");
        mine.explSound = Clip("explosion");
        var zone = Add<DeactivateMine>("MineZone");
        zone.car = car;
        zone.buttonDeact = manager.buttonDeact;
        zone.mine = mine.gameObject;

        var gate = Add<Rigidbody>("Gate");
        gate.isKinematic = true;
        Add<Event_Gate>("GateTrigger").gate = gate;

        var finish = Add<FinalGame>("Finish");
        finish.menuFinal = Make("FinalMenu", false);
        finish.mixer = mixer;

        Add<MusicTrig>("MusicNormal");
        Add<MusicTrig>("MusicFive").music = MusicTrig.Music.Five;
        Add<MusicTrig>("MusicBoss").music = MusicTrig.Music.Boss;
    }

    static SavePoint Save(int id, Vector3 position)
    {
        var save = Add<SavePoint>("Save" + id);
        save.id = id;
        save.transform.position = position;
        return save;
    }

    static Item Pickup(string name, Item.ItemObject kind, int effect)
    {
        var item = Add<Item>(name);
        item.item = kind;
        item.effect = effect;
        item.clip = Clip("pickup");
        return item;
    }

    /// <summary>
    /// Builds its own player and wires the Tutorial component to that player's motor, to the
    /// buttons made here and to the first two ammo bars, Rifle and Sniper.
    /// </summary>
    static void TutorialScene()
    {
        var ammo = Player();
        var tutorial = Add<Tutorial>("Tutorial");
        tutorial._motor = ammo.GetComponent<CharacterMotor>();
        tutorial.buttonPause = Make("PauseButton");
        tutorial.buttonZoom = Make("ZoomButton");
        tutorial.joystickMove = Make("MoveJoystick");
        tutorial.joystickMove.AddComponent<SimpleJoystick>();
        tutorial.joystickFire = Make("FireJoystick");
        tutorial.buttonGrenade = Make("GrenadeButton");
        tutorial.touchArea = Add<Image>("TouchArea");
        tutorial.buttonUnhideWeapon = Make("UnhideButton");
        tutorial.ammoBars = ammo.weaponBars.Take(2).ToArray();
        tutorial.dialogs = Enumerable.Range(0, 15).Select(i => Make("Dialog" + i, false)).ToArray();
        // Of the fifteen helper slots, only those whose index divides by 3 hold objects (0, 3, 6,
        // 9 and 12); the others are null.
        tutorial.helpers = Enumerable.Range(0, 15).Select(i => i % 3 == 0 ? Make("Helper" + i, false) : null).ToArray();
        tutorial.enemy = Enumerable.Range(0, 7).Select(i => Make("TEnemy" + i, false)).ToArray();
        // Makes four zones, Zone2, Zone5, Zone10 and Zone13, each watching for the Player tag set
        // in Player.
        foreach (var id in new[] { 2, 5, 10, 13 }) Add<StopTriggerTps>("Zone" + id).playerTpsTag = "Player";
    }
}
