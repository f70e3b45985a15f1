/*
 * Drives the damage display plug-in with hand-built enemies and reads back the one label it draws:
 * BulletHit deals a 10-damage hit, and Shown steps one frame and returns the label text. Tests
 * that set the static showDamage reset it afterwards, since plug-in state is shared across the
 * whole process.
 */
using System.IO;
using System.Linq;
using DamageAnalyzer;
using DamageAnalyzer.Utils;
using Enemies;
using HarmonyLib;
using Player;
using UnityEngine;
using Xunit;
using Entry = DamageAnalyzer.Entry.EntryPoint;

public class DamageAnalyzerTests
{
    public DamageAnalyzerTests()
    {
        Game.Load();
        new StartMainGame().Start();
    }

    /// <summary>
    /// Limb 0 is a plain chest and limb 1 a Weakspot head, which is the limb the hits below report.
    /// </summary>
    private static Dam_EnemyDamageBase Enemy(float health = 100f, bool bonusFromBehind = true) => new()
    {
        Health = health,
        Owner = new EnemyAgent { EnemyDataID = 20, EnemyBalancingData = { AllowDamgeBonusFromBehind = bonusFromBehind } },
        DamageLimbs = new[] { new Dam_EnemyDamageLimb { name = "Chest" }, new Dam_EnemyDamageLimb { name = "Head", m_type = eLimbDamageType.Weakspot } },
    };

    private static string Shown()
    {
        // Single fails if the hit drew no label or more than one.
        PlayerLoop.Step(0.1f);
        return GUI.Drawn.Single().text;
    }

    private static string BulletHit(Dam_EnemyDamageBase enemy, bool allowDirectionalBonus = false, float precisionMulti = 1f)
    {
        enemy.BulletDamage(10f, new PlayerAgent(), default, new Vector3(0f, 0f, 1f), default, allowDirectionalBonus, 1, 1f, precisionMulti);
        return Shown();
    }

    [Fact]
    public void LoadBindsDefaultsAndPicksLanguageByExactName()
    {
        var file = File.ReadAllText(Path.Combine(Game.ConfigPath, "Solrelix.DamageAnalyzer.cfg"));
        Assert.Contains("LabelHeight = 120", file);
        Assert.Contains("ShowDamage = False", file);
        Assert.Equal(92, DamageDisplay.labelHeightOffset);
        Assert.Equal("白触", Translate.EnemyName(20));

        // Language names match exactly: the config's "zh-cn" chose the Chinese enemy name above,
        // but "ZH-CN" falls back to English after reloading.
        Entry.language.Value = "ZH-CN";
        // Drops the first load's patches so that the second Load does not apply them twice.
        new Harmony("Beltavik.DamageAnalyzer").UnpatchAll("Beltavik.DamageAnalyzer");
        new Entry().Load();
        Assert.Equal("Scout", Translate.EnemyName(20));
        Assert.Equal("Head", Translate.EnemyLimb("Head"));
    }

    [Fact]
    public void MainGameStartAddsOneKeptDisplay()
    {
        new StartMainGame().Start();
        PlayerLoop.LoadScene();
        Assert.Single(GameObject.FindAll<DamageDisplay>());
    }

    [Fact]
    public void BulletHitShowsNameHitPartBarAndHintsForLastingTime()
    {
        // 10 damage × precision 3 = 30, which leaves 70 of 100 health, so 70% of the 70-character
        // bar is '#' (49) and the other 21 are '='.
        var text = BulletHit(Enemy(), precisionMulti: 3f);
        var lang = DamageDisplay.language;
        Assert.Equal($"<size=13>{lang.SCOUT} {lang.HitPos_DESC} {lang.HEAD}\n{new string('#', 49)}{new string('=', 21)}</size>\n<size=13>{lang.CRIT}</size>", text);
        Assert.Equal(new Rect(1000, 632, 720, 120), GUI.Drawn[0].rect);

        // The label outlives about two more seconds but is gone 0.2 s later.
        Game.Frames(2.1f);
        Assert.Single(GUI.Drawn);
        Game.Frames(0.2f);
        Assert.Empty(GUI.Drawn);
    }

    [Fact]
    public void HitToExactlyZeroIsAKillWithAnEmptyBar()
    {
        DamageDisplay.showDamage = true;
        // 10 damage on 10 health leaves exactly zero, which counts as a kill and draws an all-'='
        // bar.
        var text = BulletHit(Enemy(health: 10f));
        DamageDisplay.showDamage = false;
        Assert.Contains(new string('=', 70), text);
        Assert.Contains($"{DamageDisplay.language.KILL} {DamageDisplay.language.CRIT} 10<", text);

        // 60 bullet damage (10 × 6) or 60 melee damage leaves 40 health, so neither hit is a kill.
        Assert.DoesNotContain(DamageDisplay.language.KILL, BulletHit(Enemy(), precisionMulti: 6f));
        Enemy().MeleeDamage(60f, new PlayerAgent(), default, default, 1);
        Assert.DoesNotContain(DamageDisplay.language.KILL, Shown());
    }

    [Fact]
    public void BackBonusOnlyWhenTheCallAndTheEnemyAllowIt()
    {
        var back = DamageDisplay.language.BACKMULTI;
        DamageDisplay.showDamage = true;
        // The back bonus doubles 10 to 20 and needs both the call's flag and the enemy's
        // AllowDamgeBonusFromBehind.
        Assert.Contains($"{back} 20<", BulletHit(Enemy(), allowDirectionalBonus: true));
        DamageDisplay.showDamage = false;
        Assert.DoesNotContain(back, BulletHit(Enemy()));
        Assert.DoesNotContain(back, BulletHit(Enemy(bonusFromBehind: false), allowDirectionalBonus: true));

        Enemy().MeleeDamage(10f, new PlayerAgent(), default, new Vector3(0f, 0f, 1f), 1);
        Assert.Contains(back, Shown());
    }

    [Fact]
    public void UnknownIdsAndCollidersGiveUnknown()
    {
        Assert.Equal(DamageDisplay.language.UNKNOWN, Translate.EnemyName(999));
        // Limb names match case-sensitively, while an EggSack name with a numbered suffix still
        // maps to EGG.
        Assert.Equal(DamageDisplay.language.UNKNOWN, Translate.EnemyLimb("head"));
        Assert.Equal(DamageDisplay.language.EGG, Translate.EnemyLimb("EggSack_3"));
    }
}
