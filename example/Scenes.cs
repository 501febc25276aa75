// The scenes, built in code as the engine would load them: the objects, names, tags, prefabs and
// field values that the game's scripts look up, set as the engine's inspector would. Art is a
// blank placeholder (an empty object, a named sprite or clip).
using System.Collections.Generic;
using System.Linq;
using Lexic;
using PigeonCoopToolkit.Effects.Trails;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder adds objects to the active scene. Register maps scene names to the builders, and
/// Host.Boot builds Game once before any scene.
/// </summary>
public static class Scenes
{
    /// <summary>The current scene's prefabs, by name, for the host's spawn command.</summary>
    public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Inactive parent for the current scene's prefabs. Prefab creates it on first use and Begin
    /// forgets it, so each scene gets its own.
    /// </summary>
    static Transform holder;

    public static void Register()
    {
        // CarSelect and WeaponSelect share Shop and differ only by its flag.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["level"] = Level;
        Engine.scenes["CarSelect"] = () => Shop(false);
        Engine.scenes["WeaponSelect"] = () => Shop(true);
        Engine.scenes["Boost"] = Boost;
        Engine.scenes["pirate"] = Pirate;
    }

    /// <summary>
    /// With no parent, the local position is the world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) =>
        Place(new GameObject(name), parent, new Vector3(x, y, z));

    /// <summary>
    /// The RectTransform is added when the object is created, so UI layout components can go on it.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0) =>
        Place(new GameObject(name, typeof(RectTransform)), parent, new Vector3(x, y, 0));

    static GameObject Place(GameObject g, Transform parent, Vector3 at)
    {
        // The parent is set before localPosition, so the coordinates are relative to that parent.
        g.transform.parent = parent;
        g.transform.localPosition = at;
        return g;
    }

    static EasyFontTextMesh Label(string name, Transform parent = null) => Obj(name, parent).AddComponent<EasyFontTextMesh>();

    static AudioSource Sound(string name, Transform parent = null)
    {
        AudioSource s = Obj(name, parent).AddComponent<AudioSource>();
        // The clip takes the object's name.
        s.clip = new AudioClip(name);
        return s;
    }

    static BoxCollider Box(GameObject g, float size, bool trigger = false)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        // Makes a cube of edge size, centred on the object.
        b.size = Vector3.one * size;
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>A prefab of this scene: kept under an inactive holder, outside the active scene.</summary>
    static GameObject Prefab(string name, string tag = "Untagged", Transform keep = null)
    {
        // When keep is given, no holder is made; otherwise one holder is made per scene, only
        // once.
        if (keep == null && holder == null)
        {
            holder = Obj("prefabs").transform;
            holder.gameObject.SetActive(false);
        }
        GameObject g = Obj(name, keep ?? holder);
        g.tag = tag;
        // Prefabs are keyed by name, so a second prefab with the same name replaces the first in
        // the table.
        prefabs[name] = g;
        return g;
    }

    static void Begin()
    {
        // Every scene builder starts here, so after a load, prefabs holds only that scene's
        // prefabs. Game's shuriken, ships and weapons leave the table, but the objects stay under
        // the GameManager.
        prefabs.Clear();
        holder = null;
    }

    /// <summary>The GameManager, kept across scenes with the prefabs it lists.</summary>
    public static void Game()
    {
        GameObject o = Obj("GameManager");
        // An inactive child of the GameManager holds its prefabs, so they stay hidden and move
        // with the GameManager.
        Transform keep = Obj("prefabs", o.transform).transform;
        keep.gameObject.SetActive(false);
        GameManager gm = o.AddComponent<GameManager>();
        string[] cars = { "Barque", "Sloop", "Brick", "Galion" };
        GameObject shot = Prefab("shuriken", "Player", keep);
        shot.AddComponent<Rigidbody>();
        Box(shot, 0.5f, true);
        shot.AddComponent<hit>();
        // Four ships, with only the first owned. Costs of i × 50000 give 0, 50000, 100000 and
        // 150000. Each ship has a playable prefab and a preview, and all share the shuriken.
        gm.car = cars.Select((n, i) => new GameManager.Car { name = n, iam = Player(n, keep, shot), iam_present = Prefab("preview_" + n, "Untagged", keep), igot = i == 0, cost = i * 50000 }).ToList();
        string[] armes = { "Sabre", "Pistolet", "Tromblon" };
        // Only the Sabre is owned at the start.
        gm.weapon = armes.Select((n, i) => new GameManager.Arme { name = n, iam = Prefab(n, "Untagged", keep), igot = i == 0 }).ToList();
        // Four stats with atk 5, 4, 3 and 2.
        gm.stuff = Enumerable.Range(0, 4).Select(i => new GameManager.Stuff { atk = 5 - i }).ToList();
        // 60000 buys the Sloop (50000) but not the Brick (100000).
        gm.money = 60000;
        // lvl has 21 slots and levelStars has 20. lvl slot 1 starts at 40; levelStars gives level
        // 0 three stars and level 1 one star.
        gm.lvl = new int[21];
        gm.lvl[1] = 40;
        gm.levelStars = new int[20];
        gm.levelStars[0] = 3;
        gm.levelStars[1] = 1;
        gm.igotlvl = new[] { 0, 5000, 10000, 20000 };
    }

    /// <summary>A playable character: helper and the parts that easy reads from it, a shuriken thrower.</summary>
    static GameObject Player(string name, Transform keep, GameObject shot)
    {
        // Tagged Player and kept inactive under keep.
        GameObject p = Prefab(name, "Player", keep);
        Box(p, 1);
        // Kinematic, so the body moves only when code moves it.
        p.AddComponent<Rigidbody>().isKinematic = true;
        helper h = p.AddComponent<helper>();
        h.Player = p;
        h.meca = p.AddComponent<Animator>();
        h.ik = p.AddComponent<FullBodyBipedIK>();
        // Local offsets: weapon_pos at (0.5, 1, 0), ShootPos at (0, 1, 1) and Target at (-0.5, 1,
        // 0).
        h.weapon_pos = Obj("weapon_pos", p.transform, 0.5f, 1, 0);
        h.ShootPos = Obj("ShootPos", p.transform, 0, 1, 1);
        h.Target = Obj("Target", p.transform, -0.5f, 1, 0);
        h.Target.AddComponent<Rigidbody>().isKinematic = true;
        h.trail = Obj("trail", p.transform).AddComponent<SmoothTrail>();
        // The Weapon sits on ShootPos and uses it as the muzzle, so each throw starts 1 up and 1
        // ahead and travels along ShootPos's forward.
        h.weapon = h.ShootPos.AddComponent<Weapon>();
        h.weapon.muzzle = h.ShootPos.transform;
        h.weapon.projectile = shot;
        return p;
    }

    /// <summary>The virtual pad of control.cs and a panel toggled by a bouton.</summary>
    static void Menu()
    {
        Begin();
        Obj("control").AddComponent<control>();
        GameObject panel = Obj("panel");
        Label("titre", panel.transform).Text = "Pirates";
        // The bouton is given the panel that holds the titre label.
        Obj("bouton").AddComponent<bouton>().obj = panel;
    }

    /// <summary>The level map on the camera, its arrows, and level buttons with their best scores.</summary>
    static void Level()
    {
        Begin();
        // The map script sits on the camera, 10 units back, and spans two pages.
        MenuMap map = Obj("Main Camera", null, 0, 0, -10).AddComponent<MenuMap>();
        map.pagecount = 2;
        map.bt_droite = Obj("droite");
        map.bt_gauche = Obj("gauche");
        map.txt = Label("txt");
        map.Map = Obj("Map");
        for (int i = 1; i <= 3; i++)
        {
            // Level buttons named 1, 2 and 3 sit at x 3, 6 and 9. Each has a best<i> child whose
            // EasyFontTextMesh becomes info.txt.
            Menu_info info = Obj(i.ToString(), map.Map.transform, i * 3, 0, 0).AddComponent<Menu_info>();
            info.obj = Obj("best" + i, info.transform);
            info.txt = info.obj.AddComponent<EasyFontTextMesh>();
        }
    }

    /// <summary>The vehicle shop (MenuCreatorPerso) or the weapon shop (MenuCreatorweapon).</summary>
    static void Shop(bool weapons)
    {
        Begin();
        GameObject o = Obj(weapons ? "MenuCreatorweapon" : "MenuCreatorPerso");
        // Using dynamic, one body sets same-named fields on either shop class; a field one class
        // lacked would fail only at run time.
        dynamic m = weapons ? o.AddComponent<MenuCreatorweapon>() : o.AddComponent<MenuCreatorPerso>();
        // level names the next scene: WeaponSelect for the vehicle shop and Boost for the weapon
        // shop. Boost, below, names level.
        m.level = weapons ? "Boost" : "WeaponSelect";
        m.son = Sound("son");
        m.bt_droite = Obj("droite");
        m.bt_gauche = Obj("gauche");
        m.bt_start = Obj("Start");
        m.buy = Obj("Buy");
        m.money = Label("money");
        m.cost = Label("cost");
        m.nom = Label("nom");
        m.pos = Obj("pos", null, 0, 0, 5);
        // select_menu is held by no field; it exists only under its name.
        Obj("select_menu");
    }

    /// <summary>The upgrade screen: its four stat buttons, bars, arrows, buy and ready.</summary>
    static void Boost()
    {
        Begin();
        menuboost m = Obj("menuboost").AddComponent<menuboost>();
        m.level = "level";
        m.son = Sound("son");
        m.txt = Label("txt");
        // cash, the objects 0 to 3 and info0 to info3 are held by no field, only by their names.
        Label("cash");
        for (int i = 0; i < 4; i++)
        {
            Obj(i.ToString());
            Label("info" + i);
        }
        // The arrows, buy, readybt and select_menu likewise exist only by name.
        foreach (string n in new[] { "droite", "gauche", "buy", "readybt", "select_menu" }) Obj(n);
    }

    /// <summary>The level: easy and all it uses, the ship, an island, the loot screen, a Draggable row.</summary>
    static void Pirate()
    {
        Begin();
        // The ship comes first, so it has moved when its follower copies it. Named Player: in ship
        // mode it is the Player that destoy_by_distance measures from.
        GameObject ship = Obj("Player", null, 0, 0, -100);
        // Tagged Player_ship, with a 4-unit box, starting at z -100.
        ship.tag = "Player_ship";
        Box(ship, 4);
        Ship s = ship.AddComponent<Ship>();
        // Two cannons per side, 2 units out on x, one 1 ahead and one 1 behind; right is +x,
        // matching transform.right in Ship.
        s.canon_droite = new[] { Obj("canon_d1", ship.transform, 2, 0, 1).transform, Obj("canon_d2", ship.transform, 2, 0, -1).transform };
        s.canon_gauche = new[] { Obj("canon_g1", ship.transform, -2, 0, 1).transform, Obj("canon_g2", ship.transform, -2, 0, -1).transform };
        s.son = Sound("canon", ship.transform);
        // The cannon ball prefab lives under this scene's holder; Ship sets the velocity of its
        // Rigidbody.
        s.boulet = Prefab("boulet");
        s.boulet.AddComponent<Rigidbody>();
        Obj("ombre").AddComponent<follow>().pos = ship.transform;
        // An island 100 units out on x, with a 10-unit trigger, marked as an island.
        GameObject ile = Obj("ile", null, 100, 0, 0);
        Box(ile, 10, true);
        ile.AddComponent<destoy_by_distance>().iam_island = true;
        // The barrel sits at (10, 0, -90), about 14.1 units from the ship's start at (0, 0, -100).
        Obj("tonneau", null, 10, 0, -90).AddComponent<destoy_by_distance>();
        Obj("Secure").AddComponent<Secure>();

        easy e = Obj("easy").AddComponent<easy>();
        e.enemy_max = 3;
        e.canshoot = true;
        e.son = Sound("son");
        e.sonhit = new[] { Sound("sonhit") };
        e.sonsword = new[] { Sound("sonsword") };
        e.menu_game = Obj("menu_game");
        // mask holds only menu_game.
        e.mask = new[] { e.menu_game };
        e.txtinfo = Label("txtinfo", e.menu_game.transform);
        e.txtscore = Label("txtscore", e.menu_game.transform);
        e.menu_end = Obj("menu_end");
        e.txt_fin_score = Label("txt_fin_score", e.menu_end.transform);
        e.txt_fin_best = Label("txt_fin_best", e.menu_end.transform);
        // menu_end starts inactive, so its score labels stay out of Host.Output until it is shown.
        e.menu_end.SetActive(false);
        e.bar = Obj("barre");
        e.bateau_camera = Obj("bateau_camera");
        // The ship camera and ship control start inactive, while player_control and the
        // ship-control button stay active.
        e.bateau_camera.SetActive(false);
        e.beauteau_control = Obj("beauteau_control");
        e.beauteau_control.SetActive(false);
        e.player_control = Obj("player_control");
        e.bouton_controle_bateau = Obj("bouton_controle_bateau");
        e.bateau = ship;
        e.bateau_ship = s;
        Obj("cible", null, 0, 0, 50);
        Obj("abordage", null, 0, 0, 10);
        // Two Respawn points 4 apart, plus two StartPos points mirrored at x ±20.
        Obj("Respawn1", null, 0, 0, 0).tag = "Respawn";
        Obj("Respawn2", null, 4, 0, 0).tag = "Respawn";
        Obj("StartPos1", null, 20, 0, 20).tag = "StartPos";
        Obj("StartPos2", null, -20, 0, 20).tag = "StartPos";
        // The arrow prefab carries the Player tag, a trigger box and hit; the pirate and its coup
        // carry Ennemy instead.
        e.Fleche = Prefab("Fleche", "Player");
        Box(e.Fleche, 1, true);
        e.Fleche.AddComponent<hit>();
        GameObject pirate = Prefab("pirate", "Ennemy");
        Box(pirate, 1);
        e.prefab = new[] { pirate };
        GameObject coup = Prefab("coup", "Ennemy");
        Box(coup, 1, true);
        coup.AddComponent<hit>();

        // The loot screen is built before Generation and receives it afterwards.
        invo inv = LootScreen(e);
        Generation g = Obj("Generation").AddComponent<Generation>();
        g.namegen = g.gameObject.AddComponent<NameGenerator>();
        g.obj = Prefab("loot_item");
        g.obj.AddComponent<Loot>();
        // 25 icon sprites, icone0 to icone24.
        g.spr = Enumerable.Range(0, 25).Select(i => new Sprite("icone" + i)).ToList();
        // invo.drop_loot keeps only Loot components whose object name starts with this prefix.
        g.base_name = "loot_";
        g.evry10 = 1;
        g.base_agi = 10;
        g.base_def = 8;
        g.base_str = 6;
        g.boost_agi = g.boost_def = g.boost_str = true;
        inv.generation = g;

        // A UI row at y 400 under canvas holds three Draggable cards, each 100 wide, laid out by
        // the HorizontalLayoutGroup.
        GameObject row = Ui("rangee", Ui("canvas", null).transform, 0, 400);
        row.AddComponent<HorizontalLayoutGroup>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject c = Ui("carte" + i, row.transform);
            c.AddComponent<Draggable>();
            c.AddComponent<LayoutElement>().preferredWidth = 100;
            c.AddComponent<CanvasGroup>();
        }
    }

    /// <summary>The loot screen: invo, its closed panel of drop zones and cards, the back button.</summary>
    static invo LootScreen(easy e)
    {
        invo inv = Obj("loot").AddComponent<invo>();
        // Loot money starts at 500.
        inv.money = 500;
        inv.type = new[] { new Sprite("atk"), new Sprite("def"), new Sprite("mtk"), new Sprite("prix") };
        // One color per rarity index: white, blue, purple and orange.
        inv.color = new[] { Color.white, new Color(0, 0.5f, 1), new Color(0.6f, 0, 1), new Color(1, 0.6f, 0) };
        inv.son_sell = Sound("son_sell", inv.transform);
        inv.fake_occlusion = new Vector2(700, 0);
        GameObject panel = inv.panel = Ui("panel", inv.transform);
        inv.info = Ui("info", panel.transform).AddComponent<Text>();
        Button back = Ui("back", panel.transform).AddComponent<Button>();
        // The back button runs e.Backloot first, then hides the panel.
        back.onClick.AddListener(e.Backloot);
        back.onClick.AddListener(() => panel.SetActive(false));

        // The card prefab is registered as carte. It has an Item but no Loot; each placed card
        // adds its own.
        GameObject card = inv.card = Prefab("carte");
        Item it = card.AddComponent<Item>();
        card.AddComponent<LayoutElement>().preferredWidth = 132;
        card.AddComponent<CanvasGroup>();
        // Each helper adds an Image or a Text on a new child of the card, named after the field it
        // fills.
        Image Img(string n) => Obj(n, card.transform).AddComponent<Image>();
        Text Txt(string n) => Obj(n, card.transform).AddComponent<Text>();
        it.imgback = Img("imgback");
        it.img = Img("img");
        it.imgatk = Img("imgatk");
        it.imgdef = Img("imgdef");
        it.imgmtk = Img("imgmtk");
        it.imgpri = Img("imgpri");
        it.txtname = Txt("txtname");
        it.txtatk = Txt("txtatk");
        it.txtdef = Txt("txtdef");
        it.txtmtk = Txt("txtmtk");
        it.txtpri = Txt("txtpri");

        // Zone capacities: shop 10 (marked as a shop), sac 10, stuff 3, coffre 1, forge 2 and
        // resultat 1. stuff and forge carry the stuff and craft kinds.
        DropZone shop = Zone("shop", panel, 400, 300, 10, true), sac = Zone("sac", panel, 0, 200, 10);
        DropZone stuff = Zone("stuff", panel, 0, 100, 3, false, invo.imake.stuff), coffre = Zone("coffre", panel, 400, 100, 1);
        DropZone forge = Zone("forge", panel, 0, 0, 2, false, invo.imake.craft), resultat = Zone("resultat", panel, 400, 0, 1);
        // invo.drop_loot parents newly dropped cards under loot_zone, which is sac.
        inv.loot_zone = sac;
        Card(card, shop, "hache", 100, 4, 0, 1);
        // canon costs 99999, far above the 500 in hand.
        Card(card, shop, "canon", 99999, 9, 9, 9);
        Card(card, shop, "perle", 300, 0, 0, 6);
        Card(card, sac, "corde", 40, 1, 2, 0);
        Card(card, stuff, "casque", 80, 0, 5, 1);
        Card(card, coffre, "ancre", 60, 2, 2, 0);
        Card(card, forge, "fer", 20, 1, 0, 0);
        Card(card, forge, "bois", 10, 0, 1, 0);
        // epee is marked as the craft result and sits alone in resultat.
        Card(card, resultat, "epee", 200, 8, 0, 2).result_craft = true;
        // The panel is closed last; invo.TryOpen reopens it and refreshes every zone.
        panel.SetActive(false);
        return inv;
    }

    static DropZone Zone(string name, GameObject panel, float x, float y, int max, bool shop = false, invo.imake typ = invo.imake.none)
    {
        // Each zone lays out its cards in a row.
        GameObject z = Ui(name, panel.transform, x, y);
        z.AddComponent<HorizontalLayoutGroup>();
        DropZone d = z.AddComponent<DropZone>();
        d.maxcount = max;
        d.shop = shop;
        d.typ = typ;
        return d;
    }

    static Item Card(GameObject prefab, DropZone zone, string name, int cost, int atk, int def, int mtk)
    {
        // The copy is made from the prefab, then SetParent moves it into the zone.
        GameObject c = Object.Instantiate(prefab);
        c.name = name;
        c.transform.SetParent(zone.transform);
        Loot l = c.AddComponent<Loot>();
        l.rname = name;
        l.cost = cost;
        // The sell price is half the cost by integer division, so 99999 sells for 49999.
        l.sell = cost / 2;
        l.atk = atk;
        l.def = def;
        l.mtk = mtk;
        // The Item comes with the prefab copy and is linked to the new Loot.
        Item it = c.GetComponent<Item>();
        it.loot = l;
        return it;
    }
}
