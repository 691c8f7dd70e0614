/*
 * Builds the Menu and Game scenes in code and registers them by name, together with three effect
 * objects that scripts can load by resource path. Engine.Load runs a builder later, and every
 * object the builder creates joins the scene being built. The builders create objects, add the
 * game's scripts and fill the fields those scripts read: bars, texts, other objects and templates.
 * Templates (projectiles, enemies, collectibles, boss units, scenery and effects) pass through
 * Engine.Prefab, which takes them and their children out of the scene. They never run themselves,
 * only their Instantiate clones do. Small helpers make the bars, texts, child parts and tagged
 * boxes that the builders combine.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu and Game scenes, built in code from the project's own components and wired as the
/// scripts expect, in place of the editor's scene and prefab files. Art and sound are blank
/// placeholders: named clips, and empty objects with a ParticleSystem.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Effect creates the object in the active scene, and RegisterResource's Prefab takes it
        // out again, so it is reachable only through Resources.Load under this path.
        Engine.RegisterResource("Explosion", Effect("Explosion"));
        Engine.RegisterResource("SmokeHit", Effect("SmokeHit"));
        Engine.RegisterResource("CollectibleCollect", Effect("CollectibleCollect"));
        // A builder runs on every load of its scene, so going back to Menu builds fresh objects
        // after Engine.Load has destroyed the old ones.
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Game", Game);
    }

    static void Menu()
    {
        Loading("Play", "Game");
        var options = new GameObject("Options");
        // Button and script sit on one object named Options, which lets the host's "click Options"
        // find the Button and call OnButtonClick.
        options.AddComponent<Button>().onClick = options.AddComponent<OptionsButtonMenu>().OnButtonClick;
        // The Music and SFX bars made here are separate root objects, not children of Options.
        Volume(options);
        Exit("Exit");
    }

    static void Game()
    {
        // Exit and Loading objects are kept so that PauseGame can be given the Close and Menu
        // buttons below.
        var close = Exit("Close");
        var menu = Loading("Menu", "Menu").gameObject;
        var pause = Text("Paused", "Paused").gameObject;
        var died = Text("Died", "You died").gameObject;
        new GameObject("Score Manager").AddComponent<ScoreManager>().scoreText = Text("Score", "");
        var boss = new GameObject("Boss");
        boss.transform.position = new Vector3(0f, 5f, 18f);
        var backdrop = new GameObject("Backdrop");
        backdrop.AddComponent<Renderer>();
        backdrop.AddComponent<NewBehaviourScript>();
        // The enemy projectile template is made first because each enemy's EnemiesFire needs it.
        // It lies outside the enemy's hierarchy, so every enemy clone keeps pointing at this one
        // shared template.
        var enemyProjectile = Projectile("Enemy Projectile", "ProjectileEnemy");

        // Player and enemies share y 5, so their boxes can overlap. With 2-unit boxes, they touch
        // once both x and z differ by less than 2.
        var player = Body("Player", new Vector3(0f, 5f, -8f), "Player", 0f, 2f);
        var controller = player.AddComponent<PlayerController>();
        controller.speed = 10f;
        controller.projectile = Projectile("Player Projectile", "ProjectilePlayer");
        // The Fire part is a child at the player's position. Prefab, Kill and Instantiate take
        // children along with their owner.
        player.AddComponent<ParticleCall>().particleFire = Part("Fire", player).AddComponent<ParticleSystem>();
        Part("Propeller", player).AddComponent<SpinPropeller>();
        var damage = player.AddComponent<PlayerDamage>();
        damage.hpBar = Bar("HP", 100f);
        damage.uDied = died;
        damage.player = player;

        var manager = new GameObject("GameManager");
        var spawn = manager.AddComponent<SpawnManager>();
        // Both side enemies go in this array. Right starts at x 22 with yaw -90, so it faces -x.
        // Left starts at x -22 with yaw 90 and faces +x. Top starts at z 22 with yaw 180 and faces
        // -z.
        spawn.enemyPrefabsRight = new[] { Enemy("Enemy Right", 22f, 0f, -90f, enemyProjectile), Enemy("Enemy Left", -22f, 0f, 90f, enemyProjectile) };
        spawn.enemyPrefabVert = new[] { Enemy("Enemy Top", 0f, 22f, 180f, enemyProjectile) };
        spawn.collectiblePrefabs = new[] { Collectible("Collectible", "Untagged") };
        var bossTime = manager.AddComponent<JohnBossTime>();
        // The boss unit is a bare 2-unit box tagged Enemy and facing -x, with no scripts of its
        // own.
        bossTime.bossUnits = new[] { Engine.Prefab(Body("Boss Unit", new Vector3(), "Enemy", -90f, 2f)) };
        bossTime.captureTargerBar = Bar("Capture", 1f);
        // The two collectible templates differ only in name and tag: Untagged versus
        // SafeCollectible.
        bossTime.safeCollectible = Collectible("Safe Collectible", "SafeCollectible");
        bossTime.bossHPBar = Bar("Boss HP", 100f);
        bossTime.johnBossObj = boss;
        bossTime.xCoords = 22f;
        bossTime.zCoords = 8f;
        var death = manager.AddComponent<PlayerDeath>();
        death.player = player;
        death.uDiedText = died;
        // Set here and not with the other PlayerDamage fields because PlayerDeath is created only
        // after them.
        damage.playerDeath = death;
        Volume(manager);
        var overheat = manager.AddComponent<OverheatManager>();
        overheat.overheatBar = Bar("Overheat", 1f);
        overheat.overheatEffect = Part("Overheat Effect", manager).AddComponent<ParticleSystem>();
        var pauseGame = manager.AddComponent<PauseGame>();
        pauseGame.textPause = pause;
        pauseGame.closeGameButton = close;
        pauseGame.menuGameButton = menu;
        manager.AddComponent<CursorManager>();
        manager.AddComponent<BackgroundGenerate>().envPrefabs = new[] { Engine.Prefab(new GameObject("Rock")), Engine.Prefab(new GameObject("Tree")) };
    }

    static LoadingManager Loading(string name, string sceneName)
    {
        var button = new GameObject(name);
        var loading = button.AddComponent<LoadingManager>();
        button.AddComponent<Button>().onClick = loading.OnButtonClick;
        loading.sceneName = sceneName;
        loading.loadingBar = new GameObject("Loading Bar");
        loading.loadingSlider = Bar("Loading", 1f);
        // Under one Loading Bar parent, the slider and the text share its active state, since
        // activeInHierarchy follows the parent chain.
        loading.loadingSlider.transform.parent = loading.loadingBar.transform;
        Text("Loading Text", "Loading...").transform.parent = loading.loadingBar.transform;
        return loading;
    }

    static GameObject Exit(string name)
    {
        var button = new GameObject(name);
        // The method name is used as the script spells it.
        button.AddComponent<Button>().onClick = button.AddComponent<ExitGameManager>().OnButtonCLick;
        return button;
    }

    /// <summary>The music source, the sounds and the Music and SFX sliders on one object.</summary>
    static void Volume(GameObject owner)
    {
        owner.AddComponent<AudioSource>();
        var sounds = owner.AddComponent<EnemySounds>();
        // Each sound array holds one named clip. PlayClipAtPoint prints the clip's name, so played
        // sounds show up in the output.
        sounds.explosionsSounds = new[] { new AudioClip { name = "explosion" } };
        sounds.hitSound = new[] { new AudioClip { name = "hit" } };
        sounds.collectSound = new[] { new AudioClip { name = "collect" } };
        sounds.fireSound = new[] { new AudioClip { name = "fire" } };
        var volume = owner.AddComponent<VolumeManager>();
        volume.volumeBar = Bar("Music", 1f);
        volume.volumeSFX = Bar("SFX", 1f);
        volume.volumeSFX.value = 1f;
    }

    static Slider Bar(string name, float maxValue)
    {
        // A new root object. Only the maximum is set; the value keeps whatever the Slider starts
        // with.
        var bar = new GameObject(name).AddComponent<Slider>();
        bar.maxValue = maxValue;
        return bar;
    }

    static TextMeshProUGUI Text(string name, string text)
    {
        var label = new GameObject(name).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static GameObject Part(string name, GameObject owner)
    {
        var part = new GameObject(name);
        part.transform.parent = owner.transform;
        // The position is copied once; the part is placed with its owner but not moved with it
        // afterwards.
        part.transform.position = owner.transform.position;
        return part;
    }

    static GameObject Body(string name, Vector3 position, string tag, float yaw, float size)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = position;
        // Turns about y only. Yaw 90 turns forward (0, 0, 1) into (1, 0, 0).
        body.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        body.AddComponent<Collider>().size = new Vector3(size, size, size);
        return body;
    }

    static GameObject Projectile(string name, string tag)
    {
        // The template sits at the origin, so Instantiate's shift (target position minus template
        // position) equals the requested spawn position.
        var projectile = Body(name, new Vector3(), tag, 0f, 0.5f);
        projectile.AddComponent<MoveForward>();
        // 25 is past the 22 at which enemies enter.
        projectile.AddComponent<DestroyOutOfBounds>().distanceDel = 25f;
        return Engine.Prefab(projectile);
    }

    /// <summary>Placed where it enters and facing in; z 22, where top enemies enter, lies inside its box.</summary>
    static GameObject Enemy(string name, float x, float z, float yaw, GameObject projectile)
    {
        var enemy = Body(name, new Vector3(x, 5f, z), "Enemy", yaw, 2f);
        var move = enemy.AddComponent<MoveForward>();
        move.speed = 5f;
        move.maxSpeed = 5f;
        enemy.AddComponent<DestroyOutOfBounds>().distanceDel = 25f;
        enemy.AddComponent<EnemiesFire>().projectile = projectile;
        // A child slider. Instantiate points the clone's hpBar at the clone's own slider, and
        // Host.Screen leaves it out of the bars because its root's name ends in "(Clone)".
        var hpBar = Part("Enemy HP", enemy).AddComponent<Slider>();
        enemy.AddComponent<DestroyCollision>().hpBar = hpBar;
        return Engine.Prefab(enemy);
    }

    static GameObject Collectible(string name, string tag)
    {
        var collectible = Body(name, new Vector3(), tag, 0f, 1.5f);
        collectible.AddComponent<CollectCollectibles>();
        collectible.AddComponent<SpinCollectible>();
        return Engine.Prefab(collectible);
    }

    static GameObject Effect(string name)
    {
        var effect = new GameObject(name);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }
}
