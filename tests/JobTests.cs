/*
 * Runs the game's main flows end to end through Play. Each test boots a scene, types host commands
 * such as tap, press, release, drag, move, spawn, anim and wait, then checks scene objects, the
 * shared GameManager.me, easy.me and invo.me state, log lines and the loaded level. The shop tests
 * follow the chain CarSelect, WeaponSelect, Boost, level and pirate, each ending when the next
 * scene loads. The save test reboots without deleting prefs so it can read its results back.
 */
using System.Linq;
using Lexic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of JOBS.md, with the commands typed at the host.</summary>
public class JobTests : Play
{
    /// <summary>
    /// A fresh profile starts with 60000 and shows the owned page-0 boat. Turning right shows the
    /// Sloop at 50000 and replaces the preview, so one clone remains. Buying leaves 60000 - 50000 =
    /// 10000, and Start records boat 1 and loads the weapon shop.
    /// </summary>
    [Fact]
    public void VehicleShopTurnsBuysAndStarts()
    {
        Boot("CarSelect");
        Do("wait 1");
        MenuCreatorPerso m = Find("MenuCreatorPerso").GetComponent<MenuCreatorPerso>();
        Assert.Equal("60000", m.money.Text);
        Assert.Equal("preview_Barque(Clone)", m.temp_car.name);
        Assert.Equal(m.pos.transform.position.z, m.temp_car.transform.position.z);
        Assert.NotNull(Find("20"));
        Assert.Null(Find("1/Locked"));
        Assert.NotNull(Find("1/Stars"));
        Assert.Null(Find("3/Stars"));
        Do("tap droite");
        Assert.Equal("Cost: 50000", m.cost.Text);
        Assert.Equal("Sloop", m.nom.Text);
        Assert.Equal(1, Engine.scene.Count(g => g.name.StartsWith("preview_") && g.name.EndsWith("(Clone)")));
        Assert.Equal("preview_Sloop(Clone)", m.temp_car.name);
        Do("wait 1", "tap Buy");
        Assert.Equal(10000, GameManager.me.money);
        Assert.True(m.bt_start.activeSelf);
        Do("tap Start");
        Assert.Equal(1, GameManager.me.incar);
        Assert.Equal("WeaponSelect", Application.loadedLevelName);
    }

    /// <summary>
    /// Page 1 is the pistol at 10000. Buying and starting leave 50000, mark weapon 1 owned, select
    /// it and load the upgrade screen.
    /// </summary>
    [Fact]
    public void WeaponShopBuysAndStarts()
    {
        Boot("WeaponSelect");
        Do("wait 1", "tap droite");
        MenuCreatorweapon m = Find("MenuCreatorweapon").GetComponent<MenuCreatorweapon>();
        Assert.Equal("Cost: 10000", m.cost.Text);
        Assert.Equal("Pistolet(Clone)", m.temp_car.name);
        Do("wait 1", "tap Buy", "tap Start");
        Assert.Equal(50000, GameManager.me.money);
        Assert.True(GameManager.me.weapon[1].igot);
        Assert.Equal(1, GameManager.me.inweapon);
        Assert.Equal("Boost", Application.loadedLevelName);
    }

    /// <summary>
    /// Two taps on upgrade 0 and one on upgrade 2 cost 4000. That fits a price of 1000 × (level +
    /// 1): 1000 + 2000, then 1000, leaving 56000. The info texts show level + 1 in Roman numerals,
    /// and car 0's atk follows upgrade 0's level.
    /// </summary>
    [Fact]
    public void UpgradeScreenBuysBarsAndLoads()
    {
        Boot("Boost");
        Do("wait 1", "tap 0", "tap 0", "tap 2");
        Assert.Equal(56000, GameManager.me.money);
        Assert.Equal("III", Text("info0"));
        Assert.Equal("II", Text("info2"));
        Assert.Equal("56000$", Text("cash"));
        Assert.Equal(2, GameManager.me.car[0].atk);
        Assert.Equal(1, GameManager.me.car[0].level);
        menuboost m = Find("menuboost").GetComponent<menuboost>();
        // The left tap on page 0 changes nothing. After one right turn, buying on page 1 costs
        // 5000 (56000 to 51000).
        Do("tap gauche", "tap droite", "wait 2", "tap buy");
        Assert.Equal(1, m.page);
        Assert.Equal(51000, GameManager.me.money);
        // Three more turns reach page 3, where buying with 4000 takes nothing. readybt then shows
        // Loading and opens the level map.
        Do("tap droite", "wait 2", "tap droite", "wait 2", "tap droite", "wait 2");
        Assert.Equal(3, m.page);
        GameManager.me.money = 4000;
        Do("tap buy");
        Assert.Equal(4000, GameManager.me.money);
        Do("tap readybt");
        Assert.Equal("Loading", m.txt.Text);
        Assert.Equal("level", Application.loadedLevelName);
    }

    /// <summary>
    /// Each map page is 10 units of camera x. Sliding right ends at 10 and shows the left arrow,
    /// and sliding back ends at 0 and hides it. Tapping level 2 hides the map, stores inlevel 2 and
    /// loads pirate.
    /// </summary>
    [Fact]
    public void LevelMapSlidesAndStartsALevel()
    {
        Boot("level");
        MenuMap map = Find("Main Camera").GetComponent<MenuMap>();
        Do("wait 1", "tap droite", "wait 1");
        Assert.Equal(10, map.transform.position.x, 3);
        Assert.True(map.bt_gauche.activeSelf);
        Do("tap gauche", "wait 1");
        Assert.Equal(0, map.transform.position.x, 3);
        Assert.False(map.bt_gauche.activeSelf);
        Do("tap 2");
        Assert.False(map.Map.activeSelf);
        Assert.Equal("Loading", map.txt.Text);
        Assert.Equal(2, GameManager.me.inlevel);
        Assert.Equal("pirate", Application.loadedLevelName);
    }

    /// <summary>
    /// In a fresh profile, level 1 shows a best of 40 and best2 is not found.
    /// </summary>
    [Fact]
    public void BestScoresShowOrHide()
    {
        Boot("level");
        Assert.Equal("40", Text("best1"));
        Assert.Null(Find("best2"));
    }

    /// <summary>
    /// Loading requests an interstitial, keeps the player root inactive with the Sabre under its
    /// weapon mount, and spawns three pirates. Ready shows for one second, then clears, and ready
    /// is set.
    /// </summary>
    [Fact]
    public void LevelStartSpawnsPlayerWeaponAndEnemies()
    {
        Boot("pirate");
        Assert.True(Logged("ad: interstitial requested"));
        GameObject root = easy.me.player_root;
        Assert.Equal("Player", root.name);
        Assert.False(root.activeSelf);
        Assert.Equal("Sabre(Clone)", root.GetComponent<helper>().weapon_pos.transform.GetChild(0).name);
        Assert.Equal(3, Count("pirate(Clone)"));
        Assert.Equal("Ready", Text("txtinfo"));
        Assert.Equal("0", Text("txtscore"));
        Do("wait 1");
        Assert.Equal("", Text("txtinfo"));
        Assert.True(easy.me.ready);
    }

    /// <summary>
    /// At 1.2 s, past the ready second, one star switches to ship mode: the ship camera and control
    /// turn on and the on-foot control turns off.
    /// </summary>
    [Fact]
    public void ShipModeSteersAndFiresEachSide()
    {
        Boot("pirate");
        Do("wait 1.2", "press star", "release star");
        easy e = easy.me;
        Assert.False(e.player_root.activeSelf);
        Assert.True(e.bateau_camera.activeSelf && e.beauteau_control.activeSelf);
        Assert.False(e.player_control.activeSelf);
        float heading = e.bateau.transform.eulerAngles.y;
        Vector3 at = e.bateau.transform.position;
        // After touch left 3 and one second, the ship has moved about 2 units, the bar is tilted 3
        // degrees and the heading has turned 29 to 32 degrees.
        Do("touch left 3", "wait 1");
        Assert.InRange(Vector3.Distance(at, e.bateau.transform.position), 1.9f, 2.1f);
        Assert.Equal(3, e.bar.transform.eulerAngles.z, 3);
        Assert.InRange(e.bateau.transform.eulerAngles.y - heading, 29, 32);
        Do("press atkdroite", "release atkdroite", "wait 0.5");
        Vector3 right = e.bateau.transform.right;
        Rigidbody[] balls = Object.FindObjectsOfType<Rigidbody>().Where(b => b.name == "boulet(Clone)").ToArray();
        Assert.Equal(2, balls.Length);
        // The XZ dot product with the ship's right vector is each ball's sideways speed. The right
        // broadside gives two balls above 25, and the left one gives two below -25.
        Assert.All(balls, b => Assert.True(b.velocity.x * right.x + b.velocity.z * right.z > 25));
        Do("press atkgauche", "release atkgauche", "wait 0.5");
        right = e.bateau.transform.right;
        Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Count(b => b.name == "boulet(Clone)" && b.velocity.x * right.x + b.velocity.z * right.z < -25));
        // A second star returns the player to foot at the first respawn point's x.
        Do("press star", "release star");
        Assert.True(e.player_root.activeSelf);
        Assert.Equal(e.Respawn[0].transform.position.x, e.Player.transform.position.x);
    }

    /// <summary>
    /// The first shot throws the grapple. It aims at the abordage depth, uses acceleration and max
    /// velocity 25, puts the left hand on Target by IK at full weight and hides the ship button.
    /// The second shot drops it, and a third rope is removed after the player's move.
    /// </summary>
    [Fact]
    public void GrappleRopeThrownDroppedAndRemovedOnArrival()
    {
        OnFoot();
        Do("press shoot", "release shoot");
        easy e = easy.me;
        Assert.NotNull(e.quick);
        Assert.Equal(Find("abordage").transform.position.z, e.cible.transform.position.z);
        Assert.Equal(25, e.quick.acceleration);
        Assert.Equal(25, e.quick.maxVelocity);
        Assert.Same(e.Target.transform, e.ik.solver.leftHandEffector.target);
        Assert.Equal(1, e.ik.solver.leftHandEffector.positionWeight);
        Assert.False(e.bouton_controle_bateau.activeSelf);
        Do("wait 1", "press shoot", "release shoot");
        // This uses == rather than Assert.Null, so the type's own equality operator decides.
        Assert.True(e.quick == null);
        Assert.Equal(0, e.ik.solver.leftHandEffector.positionWeight);
        Assert.True(e.bouton_controle_bateau.activeSelf);
        Do("wait 1", "press shoot", "release shoot");
        Assert.NotNull(Find("Rope"));
        Do("move Player 0 0 9");
        Assert.Null(Find("Rope"));
        Assert.True(e.bouton_controle_bateau.activeSelf);
    }

    /// <summary>
    /// Within 0.14 s of entering atk1, one Player-tagged arrow appears at the shoot point's depth,
    /// the sword sound plays, combo becomes nonzero and the trail emits. Entering atk stops the
    /// trail.
    /// </summary>
    [Fact]
    public void MeleeComboShootsAnArrowAndEmitsTheTrail()
    {
        OnFoot();
        Do("anim Base Layer.atk1", "wait 0.14");
        easy e = easy.me;
        GameObject arrow = Find("Fleche(Clone)");
        Assert.Equal(1, Count("Fleche(Clone)"));
        Assert.Equal("Player", arrow.tag);
        Assert.Equal(e.ShootPos.transform.position.z, arrow.transform.position.z);
        Assert.True(Logged("play sonsword"));
        Assert.NotEqual(0, e.meca.GetInteger("combo"));
        Assert.True(e.trail.Emit);
        Do("anim Base Layer.atk");
        Assert.False(e.trail.Emit);
    }

    /// <summary>
    /// The shuriken leaves between 0.24 and 0.26 s into the state, at muzzle.forward × force, and
    /// is gone 0.1 s later. Staying 20 × 0.06 = 1.2 s more throws no second one; re-entering the
    /// state throws again.
    /// </summary>
    [Fact]
    public void ShurikenThrownOnceEachTimeTheStateIsEntered()
    {
        OnFoot();
        Transform muzzle = easy.me.weapon.muzzle;
        Do("anim Base Layer.shuriken", "wait 0.24");
        Assert.Equal(0, Count("shuriken(Clone)"));
        Do("wait 0.02");
        GameObject shot = Find("shuriken(Clone)");
        Assert.Equal(1, Count("shuriken(Clone)"));
        Assert.Equal("Player", shot.tag);
        Assert.Equal(muzzle.position.z, shot.transform.position.z, 3);
        Assert.Equal(muzzle.forward * easy.me.weapon.force, shot.GetComponent<Rigidbody>().velocity);
        Do("wait 0.1");
        for (int i = 0; i < 20; i++)
        {
            Do("wait 0.06");
            Assert.Equal(0, Count("shuriken(Clone)"));
        }
        Do("anim Base Layer.atk", "anim Base Layer.shuriken", "wait 0.26");
        Assert.Equal(1, Count("shuriken(Clone)"));
    }

    /// <summary>
    /// The 1 s waits outlast the invulnerability after each hit, so all five coups count. Life goes
    /// from 5 to 0, with five hit sounds, the dead state, end set and the coups removed.
    /// </summary>
    [Fact]
    public void FiveEnemyHitsKillThePlayer()
    {
        OnFoot();
        for (int i = 0; i < 5; i++) Do("spawn coup Player", "wait 1");
        easy e = easy.me;
        Assert.Equal(0, e.life);
        Assert.Equal(5, Debug.lines.Count(l => l == "play sonhit"));
        Assert.Equal(Animator.StringToHash("Base Layer.dead"), e.meca.GetCurrentAnimatorStateInfo(0).nameHash);
        Assert.True(e.end);
        Assert.Equal(0, Count("coup(Clone)"));
    }

    /// <summary>
    /// With score 25 in level 1, the move to y -1 hides the menu at once. One second later the
    /// panel shows the score, the kept best of 40 and money 60000 + 25 = 60025.
    /// </summary>
    [Fact]
    public void LevelEndShowsScoresSavesAndIsReadBack()
    {
        OnFoot();
        GameManager.me.inlevel = 1;
        GameManager.me.car[2].igot = true;
        easy.me.score = 25;
        Do("move Player 0 -1 0");
        Assert.False(easy.me.menu_game.activeSelf);
        Do("wait 1");
        Assert.Equal("Score: 25", Text("txt_fin_score"));
        Assert.Equal("Best: 40", Text("txt_fin_best"));
        Assert.Equal(60025, GameManager.me.money);
        // The interstitial shows 1.6 s later. Rebooting Menu without deleting prefs reads back the
        // money, the best and car 2.
        Do("wait 1.6");
        Assert.True(Logged("ad: interstitial shown (no ad network)"));
        Do("touch left");
        Assert.Equal("Menu", Application.loadedLevelName);
        Boot("Menu", false);
        Assert.Equal(60025, GameManager.me.money);
        Assert.Equal(40, GameManager.me.lvl[1]);
        Assert.True(GameManager.me.car[2].igot);
    }

    /// <summary>
    /// While the loot screen is open, the level is paused and the score text stays 0 although score
    /// is 7. Back undoes the pause, the hidden menu and the open panel.
    /// </summary>
    [Fact]
    public void LootScreenPausesTheLevelUntilBack()
    {
        Boot("pirate");
        Do("wait 1.2");
        OpenLoot();
        Assert.True(invo.me.panel.activeSelf);
        Assert.False(easy.me.menu_game.activeSelf);
        Assert.True(easy.me.paused);
        easy.me.score = 7;
        Do("wait 0.1");
        Assert.Equal("0", easy.me.txtscore.Text);
        Do("click back");
        Assert.True(easy.me.menu_game.activeSelf);
        Assert.False(easy.me.paused);
        Assert.False(invo.me.panel.activeSelf);
    }

    /// <summary>
    /// The three moves add one card to the loot zone's starting one, holding a generated loot_
    /// item, and make the island objend. The barrel sent 2000 units away is destroyed.
    /// </summary>
    [Fact]
    public void IslandDropsLootOnceAndFarObjectsGo()
    {
        Boot("pirate");
        Do("wait 1", "move Player 100 0 0", "move Player 0 0 -100", "move Player 100 0 0");
        Item[] cards = Children(invo.me.loot_zone.transform).Select(k => k.GetComponent<Item>()).ToArray();
        Assert.Equal(2, cards.Length);
        Assert.StartsWith("loot_", cards[1].loot.name);
        Assert.Same(Find("ile"), easy.me.objend);
        Do("move tonneau 0 0 2000");
        Assert.Null(Find("tonneau"));
    }

    /// <summary>
    /// The wallet starts at 500. Moving hache into the bag costs 100 (400), and selling corde to
    /// the shop adds 20 (420) and destroys the card.
    /// </summary>
    [Fact]
    public void CardsAreBoughtAndSoldAcrossTheShop()
    {
        Boot("pirate");
        Do("wait 1");
        OpenLoot();
        Do("drag hache sac");
        Assert.Equal(400, invo.me.money);
        Assert.Equal("buyhache for +100", invo.me.info.text);
        Assert.True(Logged("play son_sell"));
        Assert.Equal("sac", Find("hache").transform.parent.name);
        Do("drag corde shop");
        Assert.Equal(420, invo.me.money);
        Assert.Null(Find("corde"));
    }

    /// <summary>
    /// Dropping the crafted epee into the bag clears its result flag, destroys fer and bois and
    /// empties the forge's list.
    /// </summary>
    [Fact]
    public void CraftResultUsesUpTheCraftCardsOnce()
    {
        Boot("pirate");
        Do("wait 1");
        OpenLoot();
        Item epee = Find("epee").GetComponent<Item>();
        Do("drag epee sac");
        Assert.False(epee.result_craft);
        Assert.Null(Find("fer"));
        Assert.Null(Find("bois"));
        Assert.Empty(Find("forge").GetComponent<DropZone>().igot);
        Assert.Equal("sac", epee.transform.parent.name);
    }

    /// <summary>
    /// Seed 3 fixes the draw: 25 loots, one per distinct sprite name. In id order, their levels
    /// first appear as 1, 2, 3, and ten are level 2. The last five hold more def than the first
    /// five, and each cost lies between 42 × 10 = 420 and 56 × 82 = 4592.
    /// </summary>
    [Fact]
    public void GenerationMakesOneLootPerSprite()
    {
        Random.InitState(3);
        Boot("pirate");
        Loot[] loots = Object.FindObjectsOfType<Loot>().Where(l => l.name.StartsWith("loot_")).OrderBy(l => l.id).ToArray();
        Assert.Equal(25, loots.Length);
        Assert.Equal(25, loots.Select(l => l.rname).Distinct().Count());
        Assert.All(loots, l => Assert.Equal("loot_" + l.rname, l.name));
        Assert.Equal(new[] { 1, 2, 3 }, loots.Select(l => l.ilvl).Distinct());
        Assert.Equal(10, loots.Count(l => l.ilvl == 2));
        Assert.True(loots.Skip(20).Sum(l => l.def) > loots.Take(5).Sum(l => l.def));
        Assert.All(loots, l => Assert.InRange(l.cost, 42 * 10, 56 * (10 + 3 * 24)));
    }

    /// <summary>
    /// Dropping carte3 on carte1 puts it first, and its CanvasGroup blocks raycasts again after the
    /// drag.
    /// </summary>
    [Fact]
    public void DraggableRowReorders()
    {
        Boot("pirate");
        Do("wait 0.1", "drag carte3 carte1", "wait 0.1");
        Transform row = Find("rangee").transform;
        Assert.Equal(new[] { "carte3", "carte1", "carte2" }, Children(row).Select(k => k.name));
        Assert.True(Find("carte3").GetComponent<CanvasGroup>().blocksRaycasts);
    }

    /// <summary>
    /// haut sets vertical 1 and gauche sets horizontal -1, each back to 0 on release. next has
    /// loaded the level map once released.
    /// </summary>
    [Fact]
    public void VirtualPadSetsAxesAndLoads()
    {
        Boot("Menu");
        control c = Find("control").GetComponent<control>();
        Do("press haut");
        Assert.Equal(1, c.vertical);
        Do("release haut", "press gauche");
        Assert.Equal(0, c.vertical);
        Assert.Equal(-1, c.horizontal);
        Do("release gauche", "press next");
        Assert.Equal(0, c.horizontal);
        Do("release next");
        Assert.Equal("level", Application.loadedLevelName);
    }

    /// <summary>
    /// Each click flips the panel's active state.
    /// </summary>
    [Fact]
    public void BoutonTogglesItsPanel()
    {
        Boot("Menu");
        GameObject panel = Find("panel");
        Do("click bouton");
        Assert.False(panel.activeSelf);
        Do("click bouton");
        Assert.True(panel.activeSelf);
    }

    /// <summary>
    /// The shadow copies the player's x and z but keeps y at 0.
    /// </summary>
    [Fact]
    public void FollowerCopiesXAndZ()
    {
        Boot("pirate");
        Do("move Player 5 3 5");
        Vector3 ship = Find("Player").transform.position, shadow = Find("ombre").transform.position;
        Assert.Equal(ship.x, shadow.x);
        Assert.Equal(ship.z, shadow.z);
        Assert.Equal(0, shadow.y);
    }

    [Fact]
    public void SecureLogsTheFirstStuffAtk()
    {
        Boot("pirate");
        Assert.True(Logged("test 5"));
    }
}
