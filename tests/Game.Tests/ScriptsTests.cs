/*
 * Builds scenes through the test host and checks smaller scene scripts by what they visibly do:
 * damage numbers and model sorting in level 1, the developer info label, a random test switch, the
 * armour shop's scroll arrows, the inventory viewport and a font restyling tool. Most tests begin
 * from Play.Fresh so earlier state does not carry over.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts the scenes hold beside the main jobs' ones, through the scenes as the program builds them.</summary>
[Collection("Engine")]
public class ScriptsTests
{
    /// <summary>Level 1 from the menu, started at once.</summary>
    static void Level(Action<PlayerInfo> setup = null)
    {
        Play.Fresh();
        Play.ToMenu();
        PlayerInfo.Instance.TutorialLocationComplet = true;
        // The setup hook runs once the menu is up but before the level loads, so any flags it sets
        // are in place when the level starts.
        setup?.Invoke(PlayerInfo.Instance);
        mainMenuController.Instance.LoadLevel(1);
        Host.Wait(0.1f);
        Host.Click(Play.Find("Start/Tap"), true);
        Host.Frame();
    }

    /// <summary>
    /// Emulates holding a button by sending the press, letting host time pass, then sending the
    /// release; how far the armour arrows scroll depends on this duration.
    /// </summary>
    static void Hold(GameObject button, float seconds)
    {
        button.SendMessage("OnPress", true);
        Host.Wait(seconds);
        button.SendMessage("OnPress", false);
    }

    [Fact]
    public void Job17_DamageNumbersRiseOverTheirTweenAndTheModelsSortByTheirLane()
    {
        Level();
        SpounPosition enemy = null;
        // Polls up to 600 frames for the first spawn point that is active, visible and alive; if
        // none appears, enemy stays null and the touch below fails.
        for (int i = 0; i < 600 && enemy == null; i++, Host.Frame())
            enemy = EnemiesSpounController.Instance.spouwn.FirstOrDefault(s => s.isActivated && !s.isHide && s._health > 0);
        Host.Touch(enemy.gameObject);
        Host.Wait(0.2f);
        GameObject number = Play.Find("EnemiesBar" + enemy.name.Substring(5) + "/BarDamage 0");
        TweenPosition tween = number.GetComponent<TweenPosition>();
        // The number sits 0.01 above where its tween currently places it, compared to four decimal
        // places.
        Assert.Equal(Vector3.Lerp(tween.from, tween.to, tween.tweenFactor).y + 0.01f, number.transform.localPosition.y, 4);
        Host.Wait(0.6f);
        Assert.False(number.activeSelf);

        Transform point = EnemiesSpounController.Instance.spouwn[5].transform; // Layer 6
        Assert.Equal(6, point.FindChild("Gunner/root/pelvis/pelvis_01/pelvis_01").GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(1, point.FindChild("Greanader/root/pelvis/torso/torso_01/torso_01").GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(7, point.FindChild("Greanader/root/pelvis/torso/shoulder_L/arm_L/hand_L/weapon/weapon_2/weapon_02").GetComponent<MeshRenderer>().sortingOrder);
    }

    [Fact]
    public void Job28_TheDevInfoHeldDownShowsTheWeaponsStatsAndTheTestSwitchShowsObj1SomeLaunches()
    {
        Level(p => p.DevUserInfo = true);
        GameObject info = Play.Find("Hud/PlayerInfoButton");
        info.SendMessage("OnPress", true);
        Host.Frame();
        Assert.Equal("DAMAGE :12 - 16\nCrit :5%\nweapon_shots_period :250", Play.Text("Hud/PlayerInfoLabel"));
        info.SendMessage("OnPress", false);
        Host.Frame();
        Assert.Null(Host.Find("Hud/PlayerInfoLabel"));

        int shown = 0;
        // Each seed rebuilds the inventory scene from a fresh state with seeded random; exactly
        // one of the two objects is active, and Obj1 must show in at least 1 and at most 15 of the
        // 45 builds.
        for (int seed = 1; seed <= 45; seed++)
        {
            Play.Fresh();
            UnityEngine.Random.InitState(seed);
            Host.Build(Scenes.Inventory);
            Transform test = Play.Find("TEstScript").transform;
            Assert.NotEqual(test.FindChild("Obj1").gameObject.activeSelf, test.FindChild("Obj2").gameObject.activeSelf);
            shown += test.FindChild("Obj1").gameObject.activeSelf ? 1 : 0;
        }
        Assert.InRange(shown, 1, 15);
    }

    [Fact]
    public void Job29_ArmourArrowsScrollTheBarTheViewportFollowsItsWindowAndTheFontToolRestylesOnce()
    {
        Play.Fresh();
        Play.ToMenu();
        Play.Click("Play");
        Play.Click("Info/ShopButton");
        Host.Frame();
        Play.Click("ArmorButton");
        UIScrollBar bar = Play.Find("ArmorShop/ScrollBar").GetComponent<UIScrollBar>();
        UISprite left = Play.Find("ArmorShop/ArrowLeft").GetComponent<UISprite>();
        UISprite right = Play.Find("ArmorShop/ArrowRight").GetComponent<UISprite>();
        Assert.Equal(("arrow_onclick-big", 0f), (left.spriteName, bar.value));
        Hold(right.gameObject, 0.5f);
        // Half a second of holding moves the bar by 0.3, a rate of 0.6 per second; the next two
        // seconds push it to 1, where it stops and the right arrow takes the onclick sprite.
        Assert.Equal(0.3f, bar.value, 3);
        Assert.Equal(("arrow_active-big", "arrow_active-big"), (left.spriteName, right.spriteName));
        Hold(right.gameObject, 2);
        Assert.Equal(("arrow_onclick-big", 1f), (right.spriteName, bar.value));
        Hold(left.gameObject, 3);
        Assert.Equal(("arrow_onclick-big", 0f), (left.spriteName, bar.value));

        Play.Fresh();
        Host.Build(Scenes.Inventory);
        Host.Frame();
        Camera view = Play.Find("KnightCamera").GetComponent<Camera>();
        Assert.Equal(new Rect(0.5f, 120f / 720, 0.375f, 480f / 720), view.rect);
        Play.Find("UI/Window").transform.localPosition -= new Vector3(320, 0, 0);
        Host.Frame();
        // Moving the window 320 units left moves the viewport from 0.5 to 0.25, and the
        // orthographic size follows the rect height.
        Assert.Equal(0.25f, view.rect.x, 4);
        Assert.Equal(view.rect.height, view.orthographicSize);

        FontFinder tool = Play.Find("UI").GetComponent<FontFinder>();
        tool.Check = true; // the inspector's tick
        Host.Frame();
        // One frame after the tick, the tool clears it again, having restyled both labels with its
        // font, spacing 1 and an outline.
        Assert.False(tool.Check);
        Assert.All(new[] { "UI/WeaponSlot/Label", "UI/BagSlot/Label" }.Select(p => Play.Find(p).GetComponent<UILabel>()),
            l => Assert.Equal((tool.font, 1, UILabel.Effect.Outline), (l.font, l.spacingX, l.effectStyle)));
    }
}
