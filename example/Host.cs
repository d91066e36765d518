// The host: what Unity loads from the scene file (assets, prefabs, the scene's objects with their
// Inspector fields), the frame loop, and the player's touches and the physics messages, from typed
// commands. After each command it prints what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EZCameraShake;
using RoboRyanTron.Unite2017.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Holds the game across a run of commands: the constructor loads and settles the scene, and
    /// Run then executes one command line at a time against it. Fields in the first group outlive
    /// reloads. canvas, bounds, holes, editor and deathZone are reassigned by every BuildScene, so
    /// commands always reach the current scene's objects.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Printed by help and appended to every rejected command, so it should list each case that
        /// Command accepts.
        /// </summary>
        const string Help = "commands: help | click NAME | drag DX DY | sink PIECE HOLE | fall PIECE | wait SECONDS | slide VALUE | editor";
        /// <summary>
        /// Numbers are parsed and printed with this culture, so 0.5 means a half whatever the
        /// machine's locale.
        /// </summary>
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        // Assets and prefabs, built once.
        GameState state;
        GameColors colors;
        GameData data;
        /// <summary>
        /// Each event is joined to its handlers in BuildScene, through listeners on the scene's
        /// Events object.
        /// </summary>
        GameEvent startGame, levelComplete, levelFailed, vibrate, skipLevel, destroyBanner;
        GameEventCollect collect;
        /// <summary>
        /// Prefabs registered with Engine.MakePrefab and handed to the managers in BuildScene.
        /// </summary>
        GameObject squareHole, circleHole, bomb, pusher, splash, bombSplatter, confetti;

        // The scene, built on every load.
        GameObject canvas, bounds;
        /// <summary>
        /// Its holes list is what sink, Print and editor read.
        /// </summary>
        HolesManager holes;
        LevelEditor editor;
        MeshRenderer deathZone;

        public Host(string playerPrefsPath = "playerprefs.txt")
        {
            Engine.Reset();
            PlayerPrefs.path = playerPrefsPath;
            Engine.Load(() =>
            {
                // state is the first field that BuildAssets sets, so it tells whether the assets
                // exist. Later loads reuse the same GameState, palettes, levels and events and
                // rebuild only the scene.
                if (state == null) BuildAssets();
                BuildScene();
            });
            // Thirty frames is half a second at the 60 frames a second that wait assumes; then the
            // opening screen is printed.
            Frames(30);
            Print();
        }

        public void Run(string line)
        {
            // Runs of spaces collapse, so an empty or all-space line returns without an echo or
            // any output.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            Console.WriteLine("> " + line);
            var error = Command(words);
            // A rejected command prints only its message, help prints only the help text, and
            // every other success prints the screen.
            if (error != null) Console.WriteLine(error);
            else if (words[0] != "help") Print();
        }

        string Command(string[] words)
        {
            float number = 0;
            // number holds the last word as a float, and numeric stays false for one-word
            // commands. A guard that needs it then fails and the command falls through to the
            // unknown message, as does any case whose when clause fails (wait -1, drag 5).
            bool numeric = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, Invariant, out number);
            switch (words[0])
            {
                case "help" when words.Length == 1:
                    Console.WriteLine(Help);
                    return null;
                case "click" when words.Length == 2:
                    // Buttons are found by GameObject name among active objects. Several panels
                    // have Play and NoAds, so the first active one in Engine.Objects wins;
                    // LevelComplete and LevelFailed start inactive.
                    var button = OnScreen<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                    if (button == null) return "No button " + words[1] + " on screen";
                    button.onClick.Invoke();
                    // One frame lets the click's effects run before the screen is printed.
                    Frames(1);
                    return null;
                // dx comes from the second word, and dy is the last word, already parsed into
                // number.
                case "drag" when words.Length == 3 && numeric && float.TryParse(words[1], NumberStyles.Float, Invariant, out float dx):
                    Drag(dx, number);
                    return null;
                case "sink" when words.Length == 3 && numeric:
                    var piece = Piece(words[1]);
                    // Hole numbers are one-based: sink Piece1 2 takes element 1, the second entry
                    // of holes.holes. A null entry there also gives the no-hole message.
                    var hole = holes.holes.ElementAtOrDefault((int)number - 1);
                    if (piece == null) return "No piece " + words[1] + " on the board";
                    // A fraction would still find the truncated slot, since (int)1.5 is 1, so it
                    // is rejected here. A missing piece is reported before a bad hole.
                    if (hole == null || number != (int)number) return "No hole " + words[2] + " on the board";
                    var collider = piece.GetComponent<Collider>();
                    // In the prefab that HolePrefab builds, child 1 is Magnet and child 2 is
                    // ChangeCollectableLayer. Each gets the trigger message before the Hole on the
                    // root, as a piece passing through would.
                    hole.transform.GetChild(1).gameObject.SendMessage("OnTriggerEnter", collider);
                    hole.transform.GetChild(2).gameObject.SendMessage("OnTriggerEnter", collider);
                    hole.SendMessage("OnTriggerEnter", collider);
                    Frames(1);
                    return null;
                case "fall" when words.Length == 2:
                    var fallen = Piece(words[1]);
                    if (fallen == null) return "No piece " + words[1] + " on the board";
                    // Bounds sits below the board at y -2, so this stands for the piece dropping
                    // off the edge onto it.
                    bounds.SendMessage("OnCollisionEnter", new Collision(fallen));
                    Frames(1);
                    return null;
                case "wait" when words.Length == 2 && numeric && number >= 0:
                    // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, and
                    // wait 0.005 runs none.
                    Frames((int)Math.Round(number * 60));
                    return null;
                case "slide" when words.Length == 2 && numeric:
                    // The only Slider built is the DebugMenu's, and DebugMenu starts inactive.
                    var slider = OnScreen<Slider>().FirstOrDefault();
                    if (slider == null) return "The debug menu is not open";
                    slider.value = number;
                    Frames(1);
                    return null;
                case "editor" when words.Length == 1:
                    // The editor gets the current level and the live holes. The loop then prints
                    // that level's dynamicHoles as they stand after SaveAsset.
                    editor.level = data.GetCurrentLevelData();
                    editor.dynamicHoles = holes.holes.Where(h => h != null).ToArray();
                    editor.SaveAsset();
                    foreach (var saved in editor.level.dynamicHoles)
                        Console.WriteLine($"Hole data: {saved.holeType} {saved.collectableType} at {saved.position} scale {saved.scale}");
                    return null;
            }
            // Reached for an unknown word and for any case whose when clause fails.
            return "Unknown or wrong command: " + string.Join(" ", words) + "\n" + Help;
        }

        /// <summary>The finger goes down at the centre, moves over 10 frames, rests for 50, then lifts.</summary>
        void Drag(float dx, float dy)
        {
            // The deltas are screen pixels from the screen centre: drag 100 0 puts the finger 50
            // pixels right of centre at i = 5, and 100 pixels right from i = 10 on.
            var start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Input.touching = true;
            // i runs from 0 to 60, which is 61 frames with the finger down, then one more frame
            // after it lifts.
            for (int i = 0; i <= 60; i++)
            {
                Input.mousePosition = start + new Vector3(dx, dy, 0) * (Math.Min(i, 10) / 10f);
                Frames(1);
            }
            Input.touching = false;
            Frames(1);
        }

        /// <summary>Runs the frames; a scene that loads meanwhile gets half a second to start.</summary>
        void Frames(int count)
        {
            // If Engine.Loads changed during these frames, 30 more frames run. That call checks
            // again, so each further change adds another 30.
            int loads = Engine.Loads;
            for (int i = 0; i < count; i++) Engine.Frame();
            if (Engine.Loads != loads) Frames(30);
        }

        /// <summary>
        /// Every active object is searched, on the canvas or not, in Engine.Objects order.
        /// </summary>
        IEnumerable<T> OnScreen<T>() where T : Component =>
            Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);

        GameObject[] Board(string tag) => Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag(tag)).ToArray();

        /// <summary>A piece by name, or BombN for the Nth bomb on the board.</summary>
        GameObject Piece(string name)
        {
            // Bomb2 is the second active Bomb-tagged object, numbered in the same order Print
            // lists them. Bomb alone or Bombx fails the parse and is looked up as a piece name.
            var bombs = Board("Bomb");
            if (name.StartsWith("Bomb") && int.TryParse(name.Substring(4), out int n)) return bombs.ElementAtOrDefault(n - 1);
            return Pieces().FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// Holes carry the same Collectable tags as pieces but have no Rigidbody, so this filter
        /// keeps only pieces.
        /// </summary>
        IEnumerable<GameObject> Pieces() => Board("Collectable1").Concat(Board("Collectable2")).Where(o => o.GetComponent<Rigidbody>() != null);

        void Print()
        {
            // Panels print in child order under the canvas, and a panel with nothing to describe
            // prints no line.
            foreach (var panel in canvas.transform.Children().Where(p => p.activeInHierarchy))
            {
                var items = Describe(panel).ToList();
                if (items.Count > 0) Console.WriteLine(panel.name + ": " + string.Join(", ", items));
            }
            Console.WriteLine("FPS: " + GUI.lastLabel);
            Console.WriteLine("Pusher at " + Flat(Board("Player").First()));
            foreach (var piece in Pieces().OrderBy(p => p.name))
                Console.WriteLine($"{piece.name} {piece.tag} {Hex(piece.GetComponent<MeshRenderer>().material.color)} at {piece.transform.position}");
            var bombs = Board("Bomb");
            for (int i = 0; i < bombs.Length; i++) Console.WriteLine($"Bomb{i + 1} {Hex(bombs[i].GetComponent<MeshRenderer>().material.color)} at {bombs[i].transform.position}");
            // Holes are numbered among the non-null entries only; a name such as SquareHole(Clone)
            // prints as Square.
            var live = holes.holes.Where(h => h != null).ToList();
            for (int i = 0; i < live.Count; i++)
                Console.WriteLine($"Hole{i + 1} {live[i].name.Replace("Hole(Clone)", "")} {live[i].tag} {Hex(live[i].GetComponent<Hole>().holeMeshRender.material.color)} at {Flat(live[i])}");
            // Clone suffixes are stripped, so Splash(Clone) prints as Splash.
            foreach (var effect in OnScreen<ParticleSystem>())
                Console.WriteLine($"Effect {effect.gameObject.name.Replace("(Clone)", "")} {Hex(effect.startColor)}");
            Console.WriteLine("Camera at " + Camera.main.transform.position);
            Console.WriteLine("Death zone " + Hex(deathZone.material.color));
        }

        static IEnumerable<string> Describe(GameObject go)
        {
            // A label prints only when its text is not empty. The popup's Point label, whose
            // parent holds PointAnimation, also prints its position.
            if (go.GetComponent<Text>() is Text text && text.text != "")
                yield return $"{go.name} \"{text.text}\"" + (go.transform.parent.GetComponent<PointAnimation>() != null ? " at " + text.transform.position : "");
            if (go.GetComponent<Button>() != null) yield return "[" + go.name + "]";
            if (go.GetComponent<Slider>() is Slider slider) yield return "Slider " + slider.value.ToString(Invariant);
            if (go.name == "Fill") yield return "Fill " + go.GetComponent<Image>().fillAmount.ToString("0.00", Invariant);
            // Children are recursed into only while active, and the caller already skips inactive
            // panels.
            foreach (var child in go.transform.Children().Where(c => c.activeSelf))
                foreach (var item in Describe(child)) yield return item;
        }

        /// <summary>
        /// Prints the position as x and z, dropping the height: (1.5, 0.5, -4) gives (1.50, -4.00).
        /// </summary>
        static string Flat(GameObject go) => string.Format(Invariant, "({0:0.00}, {1:0.00})", go.transform.position.x, go.transform.position.z);

        /// <summary>
        /// Alpha is dropped. Each channel is clamped to 0..1, scaled by 255 and rounded, so 0.5
        /// gives 127.5, which rounds to the even 128, shown as 80.
        /// </summary>
        static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(Math.Clamp(v, 0, 1) * 255)).ToString("X2")));

        static Color Html(string html)
        {
            // The success flag is discarded; every string passed here is a fixed hex literal.
            ColorUtility.TryParseHtmlString(html, out var color);
            return color;
        }

        static GameObject Child(GameObject parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            // Inactive children are skipped by OnScreen, Describe and click until something
            // activates them.
            go.SetActive(active);
            return go;
        }

        static Text Label(GameObject parent, string name, string text = "")
        {
            var label = Child(parent, name).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>A button whose onClick calls the handlers, as the Inspector joins them.</summary>
        static GameObject Button(GameObject parent, string name, bool active, params UnityAction[] onClick)
        {
            var go = Child(parent, name, active);
            var button = go.AddComponent<Button>();
            // Handlers run in the order given.
            foreach (var call in onClick) button.onClick.AddListener(call);
            // The GameObject is returned, so a caller that needs the Button fetches it, as
            // Message.closeButton does.
            return go;
        }

        static void Listen(GameObject go, GameEvent gameEvent, params UnityAction[] responses)
        {
            // GameEventListener registers with its Event in OnEnable. Several listeners can share
            // one GameObject, as the Events object shows.
            var listener = go.AddComponent<GameEventListener>();
            listener.Event = gameEvent;
            listener.Response = new UnityEvent();
            foreach (var response in responses) listener.Response.AddListener(response);
        }

        void BuildAssets()
        {
            state = ScriptableObject.CreateInstance<GameState>();
            colors = ScriptableObject.CreateInstance<GameColors>();
            // Three palettes. Palette's arguments run ground, collectable1, collectable2, hole1,
            // hole2, grass.
            colors.colors = new[]
            {
                Palette("#E8E8E8", "#FF5A5F", "#3D9BE9", "#C2474B", "#2F78B5", "#7BC96F"),
                Palette("#F4E9D8", "#FFB400", "#8E44AD", "#C98E00", "#6C3483", "#58B368"),
                Palette("#DDE7F0", "#2ECC71", "#E67E22", "#239B56", "#B9651B", "#4FA3A5"),
            };
            colors.collectable1 = new Material("Collectable1");
            colors.collectable2 = new Material("Collectable2");
            colors.hole1 = new Material("Hole1");
            colors.hole2 = new Material("Hole2");
            colors.ground = new Material("Ground");
            colors.death = new Material("Death") { color = Html("#1A1A1A") };
            colors.deathHoleBomb = new Material("DeathHoleBomb") { color = Html("#333333") };
            colors.grass = new Material("Grass");
            colors.grassBorder = new Material("GrassBorder");
            colors.deathZone = new Material("DeathZone");
            colors.deathZoneColor = Html("#FF3B30");

            startGame = Event("StartGame");
            levelComplete = Event("LevelComplete");
            levelFailed = Event("LevelFailed");
            vibrate = Event("Vibrate");
            skipLevel = Event("SkipLevel");
            destroyBanner = Event("DestroyBanner");
            collect = ScriptableObject.CreateInstance<GameEventCollect>();

            squareHole = HolePrefab("SquareHole");
            circleHole = HolePrefab("CircleHole");
            // The Bomb tag is how Board, Piece and Print find bombs.
            bomb = new GameObject("Bomb") { tag = "Bomb", layer = 18 };
            bomb.AddComponent<Rigidbody>();
            bomb.AddComponent<Collider>();
            bomb.AddComponent<MeshRenderer>().material = colors.deathHoleBomb;
            Engine.MakePrefab(bomb);
            // The Player tag is how Print finds the pusher, and this prefab is the player of every
            // level.
            pusher = new GameObject("Player") { tag = "Player" };
            pusher.transform.position = new Vector3(0, 0.5f, -4);
            pusher.AddComponent<Player>().gameState = state;
            pusher.AddComponent<Rigidbody>();
            pusher.AddComponent<Collider>();
            Engine.MakePrefab(pusher);
            splash = Effect("Splash", 0);
            bombSplatter = Effect("BombSplatter", 0.1f);
            confetti = Effect("Confetti", 5);

            // colors and pusher must already exist here, since Level reads both.
            const CollectableType one = CollectableType.Collectable1, two = CollectableType.Collectable2;
            data = ScriptableObject.CreateInstance<GameData>();
            // Level1 has a Collectable1 piece and a Collectable2 piece, a square hole for
            // Collectable1 at x -2 and a circle hole for Collectable2 at x 2, both at z 4, and one
            // bomb at (0, 0, 2).
            data.levels = new[]
            {
                Level("Level1", new[] { one, two }, new[] { HoleAt(DynamicHoleType.Square, one, -2), HoleAt(DynamicHoleType.Circle, two, 2) }, new Vector3(0, 0, 2)),
                Level("Level2", new[] { one, two, two }, new[] { HoleAt(DynamicHoleType.Circle, one, -2), HoleAt(DynamicHoleType.Square, two, 2) }, new Vector3(-1, 0, 2), new Vector3(1, 0, 2)),
            };
            // Only Level2 overrides the player position.
            data.levels[1].playerPosition = new Vector3(0, 0, -3);
            data.extraLevels = new[]
            {
                Level("Extra1", new[] { two, one }, new[] { HoleAt(DynamicHoleType.Square, two, -2), HoleAt(DynamicHoleType.Square, one, 2) }, new Vector3(0, 0, 2)),
            };
        }

        static LevelColor Palette(string ground, string collectable1, string collectable2, string hole1, string hole2, string grass) => new LevelColor
        {
            ground = Html(ground), collectable1 = Html(collectable1), collectable2 = Html(collectable2),
            hole1 = Html(hole1), hole2 = Html(hole2), grass = Html(grass),
        };

        static GameEvent Event(string name)
        {
            var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
            gameEvent.name = name;
            return gameEvent;
        }

        /// <summary>
        /// Every hole sits at y 0 and z 4, and scale is left at its default.
        /// </summary>
        static HoleData HoleAt(DynamicHoleType shape, CollectableType type, float x) =>
            new HoleData { position = new Vector3(x, 0, 4), holeType = shape, collectableType = type };

        /// <summary>
        /// Child order matters to sink: InternalHole is 0, Magnet is 1 and ChangeCollectableLayer
        /// is 2. Every hole shares the collect event, the colours and the state.
        /// </summary>
        GameObject HolePrefab(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<Collider>();
            var hole = go.AddComponent<Hole>();
            hole.collectEvent = collect;
            hole.gameColors = colors;
            hole.gameState = state;
            hole.internalHole = Child(go, "InternalHole");
            hole.internalHole.AddComponent<MeshRenderer>();
            Child(go, "Magnet").AddComponent<Magnet>().forceRatio = 3;
            var layer = Child(go, "ChangeCollectableLayer").AddComponent<ChangeCollectableLayer>();
            layer.LayerOnEnter = 9;
            return Engine.MakePrefab(go);
        }

        static GameObject Effect(string name, float height)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(0, height, 0);
            go.AddComponent<ParticleSystem>();
            return Engine.MakePrefab(go);
        }

        /// <summary>
        /// Pieces sit at x = i - 1: two pieces at x -1 and 0, three at -1, 0 and 1. They are named
        /// from Piece1 onward and tagged with their type's name.
        /// </summary>
        LevelData Level(string name, CollectableType[] pieces, HoleData[] holeData, params Vector3[] bombs)
        {
            var collectables = new GameObject("Collectables");
            collectables.AddComponent<Collectables>();
            for (int i = 0; i < pieces.Length; i++)
            {
                var piece = Child(collectables, "Piece" + (i + 1));
                piece.tag = pieces[i].ToString();
                piece.transform.position = new Vector3(i - 1, 0.5f, 0);
                piece.AddComponent<Rigidbody>();
                piece.AddComponent<Collider>();
                piece.AddComponent<MeshRenderer>().material = pieces[i] == CollectableType.Collectable1 ? colors.collectable1 : colors.collectable2;
            }
            var level = ScriptableObject.CreateInstance<LevelData>();
            level.name = name;
            level.player = pusher;
            // The Collectables root, with its pieces inside, becomes a prefab.
            level.collectables = Engine.MakePrefab(collectables);
            level.dynamicHoles = holeData;
            level.bombsPositions = bombs;
            return level;
        }

        void BuildScene()
        {
            // The MainCamera tag is what Camera.main, read by Print, looks for.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 20, 0);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraShaker>();

            var game = new GameObject("Game");
            var bombs = game.AddComponent<BombsManager>();
            var gameManager = game.AddComponent<GameManager>();
            var levelManager = game.AddComponent<LevelManager>();
            holes = game.AddComponent<HolesManager>();
            var particles = game.AddComponent<Particles>();
            var audio = game.AddComponent<AudioManager>();
            var ads = game.AddComponent<UnityAds>();
            var store = game.AddComponent<StoreManager>();
            bombs.bombPrefab = bomb;
            gameManager.levelManager = levelManager;
            gameManager.unityAds = ads;
            gameManager.gameData = data;
            gameManager.gameState = state;
            levelManager.gameData = data;
            levelManager.gameState = state;
            levelManager.gameColors = colors;
            levelManager.levelCompleteEvent = levelComplete;
            levelManager.levelFailedEvent = levelFailed;
            levelManager.vibrateEvent = vibrate;
            levelManager.holeManager = holes;
            levelManager.bombsManager = bombs;
            levelManager.particles = particles;
            holes.squareHolePrefab = squareHole;
            holes.circleHolePrefab = circleHole;
            particles.gameColors = colors;
            particles.splashFX = splash;
            particles.bombFX = bombSplatter;
            particles.confetti = confetti;
            ads.gameState = state;
            ads.skipLevelEvent = skipLevel;
            ads.interstitialFrequency = 3;

            // The canvas children are the panels Print walks, in this order: Menu, HUD,
            // LevelComplete, LevelFailed, ScorePoint, MiniMenu, Message, DebugMenu, Reset, FPS,
            // AssetStore.
            canvas = new GameObject("Canvas");
            var ui = canvas.AddComponent<UIManager>();
            ui.gameData = data;
            ui.canvas = canvas;

            var menu = (ui.menu = Child(canvas, "Menu").AddComponent<Menu>());
            menu.startGameEvent = startGame;
            menu.btnPlay = Button(menu.gameObject, "Play", true, menu.OnBtnPlayClick);
            menu.txtHighScore = Label(menu.gameObject, "HighScore");
            menu.txtLevel = Label(menu.gameObject, "Level");
            menu.btnNoADS = Button(menu.gameObject, "NoAds", true, store.BuyNoAds);
            // SkipButton has no Button component, so click cannot reach it; the clickable Skip is
            // on LevelFailed.
            menu.btnSkip = Child(menu.gameObject, "SkipButton", false);
            menu.videoIcon = Child(menu.gameObject, "VideoIcon");
            menu.skipText = Child(menu.gameObject, "SkipText");

            var hud = (ui.hud = Child(canvas, "HUD").AddComponent<HUD>());
            hud.txtLevel = Label(hud.gameObject, "Level");
            hud.txtScore = Label(hud.gameObject, "Score");
            hud.txtSpeed = Label(hud.gameObject, "Speed");
            var bar = (hud.levelBar = Child(hud.gameObject, "LevelBar").AddComponent<LevelBar>());
            bar.fillImage = Child(bar.gameObject, "Fill").AddComponent<Image>();
            bar.currentLevelText = Label(bar.gameObject, "CurrentLevel");
            bar.nextLevelText = Label(bar.gameObject, "NextLevel");
            bar.currentLevelUI = Child(bar.gameObject, "CurrentLevelUI");
            bar.nextLevelUI = Child(bar.gameObject, "NextLevelUI");
            bar.nextLevelUI.AddComponent<Image>();
            bar.backgroundUI = Child(bar.gameObject, "Background");
            bar.gameColors = colors;

            var complete = (ui.levelComplete = Child(canvas, "LevelComplete", false).AddComponent<LevelComplete>());
            complete.gameObject.AddComponent<Image>();
            complete.startGameEvent = startGame;
            complete.txtLevel = Label(complete.gameObject, "Level");
            complete.lblComplete = Label(complete.gameObject, "Complete");
            complete.btnPlay = Button(complete.gameObject, "Play", true, complete.OnBtnPlayClick);
            complete.bgTitle = Child(complete.gameObject, "Title").AddComponent<Image>();
            complete.btnNoADS = Button(complete.gameObject, "NoAds", true, store.BuyNoAds);

            var failed = (ui.levelFailed = Child(canvas, "LevelFailed", false).AddComponent<LevelFailed>());
            failed.startGameEvent = startGame;
            failed.btnPlay = Button(failed.gameObject, "Play", true, failed.OnBtnPlayClick);
            failed.noADS = Button(failed.gameObject, "NoAds", true, store.BuyNoAds);
            // This Skip button is kept in no field, and its only handler is
            // gameManager.ShowSkipLevelAd.
            Button(failed.gameObject, "Skip", true, gameManager.ShowSkipLevelAd);
            failed.videoIcon = Child(failed.gameObject, "VideoIcon");
            failed.skipText = Label(failed.gameObject, "SkipText", "Skip level").gameObject;

            var scorePoint = (ui.scorePoint = Child(canvas, "ScorePoint").AddComponent<ScorePoint>());
            var popup = Child(scorePoint.gameObject, "PointAnimation").AddComponent<PointAnimation>();
            popup.txtScorePoint = Label(popup.gameObject, "Point");
            scorePoint.pointAnimation = popup.gameObject;

            var miniMenu = (ui.miniMenu = Child(canvas, "MiniMenu").AddComponent<MiniMenu>());
            miniMenu.gearButton = Button(miniMenu.gameObject, "Gear", true, miniMenu.ToggleMenu);
            // One object serves as both restorePurchasesButton and refreshIAP, and it starts
            // inactive, like NoAds here.
            miniMenu.restorePurchasesButton = ui.refreshIAP = Button(miniMenu.gameObject, "Restore", false, miniMenu.RestorePurchases);
            miniMenu.noADSButton = Button(miniMenu.gameObject, "NoAds", false, miniMenu.BuyNoADS);

            var message = (ui.message = Child(canvas, "Message", false).AddComponent<Message>());
            message.text = Label(message.gameObject, "Text");
            message.closeButton = Button(message.gameObject, "Close", true, message.Close).GetComponent<Button>();
            message.destroyBanner = destroyBanner;

            var debugMenu = Child(canvas, "DebugMenu", false).AddComponent<DebugMenu>();
            debugMenu.gameState = state;
            debugMenu.sliderLevel = Child(debugMenu.gameObject, "Slider").AddComponent<Slider>();
            debugMenu.sliderLevel.value = 1;
            debugMenu.txtLevel = Label(debugMenu.gameObject, "Level");
            Button(debugMenu.gameObject, "Hide", true, debugMenu.Hide);
            Button(debugMenu.gameObject, "ResetToLevel", true, debugMenu.ResetToLevel);

            var reset = Child(canvas, "Reset").AddComponent<Reset>();
            reset.debugMenu = debugMenu.gameObject;
            Button(reset.gameObject, "ResetAll", true, reset.ResetScene);
            Button(reset.gameObject, "Reload", true, reset.Reload);
            Button(reset.gameObject, "Debug", true, reset.ToggleDebug);

            Child(canvas, "FPS").AddComponent<FPSDisplay>();
            var assetStore = Button(canvas, "AssetStore", true);
            var storeButton = assetStore.AddComponent<buttonAssetstore>();
            // The listener is added after buttonAssetstore exists, so the lambda captures that
            // component.
            assetStore.GetComponent<Button>().onClick.AddListener(() => storeButton.m_Assetstorebutton("https://assetstore.unity.com"));

            var events = new GameObject("Events");
            Listen(events, startGame, gameManager.StartGame);
            Listen(events, levelComplete, gameManager.LevelComplete);
            Listen(events, levelFailed, gameManager.LevelFailed);
            Listen(events, vibrate, audio.VibrateOnCollect);
            Listen(events, skipLevel, gameManager.SkipLevel);
            // One raise of destroyBanner runs all four handlers, in the order listed.
            Listen(events, destroyBanner, menu.DestroyBanner, failed.DestroyBanner, complete.DestroyBanner, ads.HideBanner);
            // collect uses its own listener type, joined to levelManager.Collect.
            var collectListener = events.AddComponent<GameEventListenerCollect>();
            collectListener.EventCollect = collect;
            collectListener.Response = new UnityEventCollect();
            collectListener.Response.AddListener(levelManager.Collect);

            bounds = new GameObject("Bounds");
            // Placed below the board, where fall sends its collision; its gameOverEvent is
            // levelFailed.
            bounds.transform.position = new Vector3(0, -2, 0);
            bounds.AddComponent<Collider>();
            var boundsScript = bounds.AddComponent<Bounds>();
            boundsScript.gameOverEvent = levelFailed;
            boundsScript.gameColors = colors;

            var zone = new GameObject("DeathZone");
            deathZone = zone.AddComponent<MeshRenderer>();
            deathZone.material = colors.deathZone;
            var lerper = zone.AddComponent<ColorLerper>();
            lerper.repeatable = true;
            lerper.speed = 2;
            // The start colour is 80% of the first palette's grass: #7BC96F times 0.8 gives 98.4,
            // 160.8 and 88.8, which Hex would show as #62A159.
            lerper.startColor = colors.colors[0].grass * .8f;
            lerper.endColor = colors.deathZoneColor;
            // Init gets the same material the renderer uses, which is the one Print reads for the
            // death zone.
            lerper.Init(colors.deathZone);

            editor = new GameObject("LevelEditor").AddComponent<LevelEditor>();
        }
    }

    static class TransformExtensions
    {
        /// <summary>
        /// Yields children in child-index order, lazily, so each enumeration reads the children as
        /// they are then.
        /// </summary>
        public static IEnumerable<GameObject> Children(this Transform transform) =>
            Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).gameObject);
    }
}
