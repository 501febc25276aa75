/*
 * Checks the boundary rules under the job flows: page and level limits, the money and ownership a
 * purchase needs, and taps ignored mid-slide. It also covers which hits, ropes, loot drops and
 * card moves are refused.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and mistakes that the jobs rest on.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Page 0 is owned, so Start shows and Buy does not, and tapping the stand only logs. A second
    /// right tap made mid-slide is ignored. On the last page, 3, the right arrow hides and the cost
    /// shows, but neither Buy nor Start does.
    /// </summary>
    [Fact]
    public void ShopArrowsStayInsideThePagesAndBuyNeedsUnownedAndAffordable()
    {
        Boot("CarSelect");
        Do("wait 1");
        MenuCreatorPerso m = Find("MenuCreatorPerso").GetComponent<MenuCreatorPerso>();
        Assert.False(m.bt_gauche.activeSelf);
        Assert.True(m.bt_start.activeSelf);
        Assert.False(m.buy.activeSelf);
        Do("tap pos");
        Assert.True(Logged("J'ai cliqué on sais pas ou"));
        Assert.Equal(0, m.page);
        Do("tap droite", "tap droite");
        Assert.Equal(1, m.page);
        Do("wait 1", "tap droite", "wait 1", "tap droite", "wait 1");
        Assert.Equal(3, m.page);
        Assert.False(m.bt_droite.activeSelf);
        Assert.True(m.cost.gameObject.activeSelf);
        Assert.False(m.buy.activeSelf);
        Assert.False(m.bt_start.activeSelf);
    }

    /// <summary>
    /// At level 2 an upgrade costs 3000 and raises atk to 3. Level 8 refuses further taps, and 500
    /// buys nothing, leaving level 0 shown as I.
    /// </summary>
    [Fact]
    public void UpgradeCostsMoreEachLevelStopsAtEightAndNeedsMoney()
    {
        Boot("Boost");
        GameManager.me.stuff[0].level = 2;
        Do("tap 0");
        Assert.Equal(57000, GameManager.me.money);
        Assert.Equal(3, GameManager.me.car[0].atk);
        GameManager.me.stuff[1].level = 8;
        Do("tap 1");
        Assert.Equal(57000, GameManager.me.money);
        Assert.Equal("57000$", Text("cash"));
        Assert.Equal(8, GameManager.me.stuff[1].level);
        GameManager.me.money = 500;
        Do("tap 2");
        Assert.Equal(500, GameManager.me.money);
        Assert.Equal(0, GameManager.me.stuff[2].level);
        Assert.Equal("I", Text("info2"));
    }

    /// <summary>
    /// A second tap made mid-slide is lost. The last page, 2, sits at x 20 and hides the right
    /// arrow.
    /// </summary>
    [Fact]
    public void MapIgnoresArrowsDuringASlideAndHidesTheLastOne()
    {
        Boot("level");
        MenuMap map = Find("Main Camera").GetComponent<MenuMap>();
        Do("wait 1", "tap droite", "tap droite", "wait 2");
        Assert.Equal(1, map.page);
        Assert.Equal(10, map.transform.position.x, 3);
        Do("tap droite", "wait 1");
        Assert.Equal(2, map.page);
        Assert.False(map.bt_droite.activeSelf);
        Assert.Equal(20, map.transform.position.x, 3);
    }

    /// <summary>
    /// Score 25 keeps the best at 40, and the restart reloads pirate. Score 50 raises it, saves
    /// lvl1 = 50 and brings money to 60000 + 25 + 50 = 60075.
    /// </summary>
    [Fact]
    public void BestScoreIsOnlyRaisedAndTheLevelRestarts()
    {
        OnFoot();
        GameManager.me.inlevel = 1;
        easy.me.score = 25;
        Do("move Player 0 -1 0", "touch right");
        Assert.Equal("pirate", Application.loadedLevelName);
        Do("wait 4");
        Assert.Equal(40, GameManager.me.lvl[1]);
        Do("touch right", "wait 1.2", "press star", "release star", "press star", "release star");
        easy.me.score = 50;
        Do("move Player 0 -1 0", "wait 4");
        Assert.Equal(50, GameManager.me.lvl[1]);
        Assert.Equal(60075, GameManager.me.money);
        Assert.Equal(50, PlayerPrefs.GetInt("lvl1"));
    }

    /// <summary>
    /// For each current combo 0 to 5, rand_combo returns another value in 0 to 5.
    /// </summary>
    [Fact]
    public void ComboNeverRepeatsTheLastOne()
    {
        OnFoot();
        for (int i = 0; i < 300; i++)
        {
            int last = i % 6;
            easy.me.meca.SetInteger("combo", last);
            int next = easy.me.rand_combo();
            Assert.NotEqual(last, next);
            Assert.InRange(next, 0, 5);
        }
    }

    /// <summary>
    /// Invulnerability from the first hit absorbs the coup. By 0.6 s it has ended, so Playerhit
    /// takes life to 4, but once end is set it does nothing.
    /// </summary>
    [Fact]
    public void PlayerHitIgnoredWhileInvulnerableOrAfterTheEnd()
    {
        OnFoot();
        easy e = easy.me;
        Do("spawn Fleche pirate(Clone)");
        Assert.True(e.invu);
        Assert.NotEqual(0, Count("info_txt(Clone)"));
        Do("spawn coup Player");
        Assert.Equal(5, e.life);
        Do("wait 0.6");
        Assert.False(e.invu);
        e.Playerhit();
        Assert.Equal(4, e.life);
        e.end = true;
        e.Playerhit();
        Assert.Equal(4, e.life);
    }

    /// <summary>
    /// Both hits target their own side, so nothing changes.
    /// </summary>
    [Fact]
    public void HitOnItsOwnSideDoesNothing()
    {
        OnFoot();
        Do("spawn Fleche Player", "spawn coup pirate(Clone)", "wait 0.2");
        Assert.Equal(5, easy.me.life);
        Assert.False(easy.me.invu);
        Assert.Equal(0, Count("info_txt(Clone)"));
    }

    /// <summary>
    /// Without an active abordage, shooting throws nothing.
    /// </summary>
    [Fact]
    public void NoRopeWithoutAnAbordage()
    {
        OnFoot();
        Find("abordage").SetActive(false);
        Do("press shoot", "release shoot");
        Assert.True(easy.me.quick == null);
        Assert.Null(Find("Rope"));
        Assert.True(easy.me.bouton_controle_bateau.activeSelf);
    }

    /// <summary>
    /// On foot the island adds no card to the zone's starting one.
    /// </summary>
    [Fact]
    public void IslandDropsOnlyForTheShip()
    {
        OnFoot();
        Do("move Player 100 0 0");
        Assert.Equal(1, invo.me.loot_zone.transform.childCount);
    }

    /// <summary>
    /// The full coffre refuses bois, and canon stays in shop with money at 500. Moving corde into
    /// stuff charges nothing. Taking casque out lowers Def by 5 and Pow by 1.
    /// </summary>
    [Fact]
    public void ZonesRefuseWhenFullAndTradeOnlyAcrossTheShopBorder()
    {
        Boot("pirate");
        Do("wait 1");
        OpenLoot();
        Do("drag bois coffre");
        Assert.Equal("forge", Find("bois").transform.parent.name);
        Assert.Equal(1, Find("coffre").transform.childCount);
        Do("drag canon sac");
        Assert.Equal("shop", Find("canon").transform.parent.name);
        Assert.Equal(500, invo.me.money);
        Do("drag corde stuff", "wait 0.1");
        Assert.Equal(500, invo.me.money);
        Assert.Equal("Atk: 1     Def: 7     Pow: 1", invo.me.info.text);
        Do("drag casque sac", "wait 0.1");
        Assert.Equal("Atk: 1     Def: 2     Pow: 0", invo.me.info.text);
    }

    /// <summary>
    /// Perle starts with its texts and images disabled, and its texts come back after hache moves
    /// into the bag.
    /// </summary>
    [Fact]
    public void CardsOutsideTheBandHideTheirImagesAndTexts()
    {
        Boot("pirate");
        Do("wait 1");
        OpenLoot();
        Item perle = Find("perle").GetComponent<Item>();
        Assert.All(perle.alltxt, t => Assert.False(t.enabled));
        Assert.All(perle.mono, i => Assert.False(i.enabled));
        Do("drag hache sac", "wait 0.1");
        Assert.All(perle.alltxt, t => Assert.True(t.enabled));
    }
}
