using System;
using System.Collections.Generic;
using System.Linq;
using AntMan;
using BepInEx;
using Landfall.TABS;
using UnityEngine;
using Xunit;

// Loads the plugin once, as BepInEx does in the game.
public class PluginHost
{
    public PluginHost()
    {
        var plugins = new GameObject("BepInEx");
        foreach (Type plugin in typeof(UManager).Assembly.GetTypes().Where(type => type.IsDefined(typeof(BepInPlugin), false)))
            plugins.AddComponent(plugin);
    }
}

// The engine's world is static: the tests share one class, so they run one at a time.
public class AntManTests : IClassFixture<PluginHost>, IDisposable
{
    private Unit ant;
    private Unit enemy;

    /// <summary>
    /// Single fails the test if the faction or the unit is missing or registered twice.
    /// </summary>
    private static UnitBlueprint AntManBlueprint =>
        LandfallUnitDatabase.GetDatabase().factions.Single(faction => faction.name == "蚁人派系").units.Single(unit => unit.name == "蚁人");

    // AntMan at the origin and, where a distance is given, an enemy that far along x.
    private void Battle(float distance, int seed)
    {
        ant = AntManBlueprint.Spawn(new Vector3(0f, 0f, 0f), default, Team.Red, 1f, null)[0].GetComponent<Unit>();
        UnitBlueprint plain = ScriptableObject.CreateInstance<UnitBlueprint>();
        plain.UnitBase = LandfallUnitDatabase.GetDatabase().defaultUnitBase;
        enemy = plain.Spawn(new Vector3(distance, 0f, 0f), default, Team.Blue, 1f, null)[0].GetComponent<Unit>();
        UnityEngine.Random.InitState(seed);
    }

    private static void Run(float seconds)
    {
        // The frame count is seconds times 50, rounded; for example, 9.9 s gives 495 frames and
        // 0.1 s gives 5.
        for (int frame = 0; frame < Math.Round(seconds * 50); frame++) Loop.Step(0.02f);
    }

    /// <summary>
    /// Templates are inactive, so only spawned copies, apart from the two fighters, are counted.
    /// </summary>
    private Unit[] Copies() =>
        Resources.FindObjectsOfTypeAll<Unit>().Where(unit => unit != ant && unit != enemy && unit.gameObject.activeInHierarchy).ToArray();

    // Steps until count copies have shown, one at a time, each replacing the last after 0.12 s.
    private List<Unit> WatchCopies(int count)
    {
        var copies = new List<Unit>();
        int framesSinceLast = 0;
        while (copies.Count < count)
        {
            Run(0.02f);
            framesSinceLast++;
            // Single also fails on a frame with no copy, so the first copy must appear on the very
            // first frame stepped.
            Unit copy = Assert.Single(Copies());
            if (copies.Contains(copy)) continue;
            if (copies.Count > 0)
            {
                // Six frames of 0.02 s make the 0.12 s gap, and the previous copy must already be
                // destroyed.
                Assert.Equal(6, framesSinceLast);
                Assert.False(copies.Last());
            }
            copies.Add(copy);
            framesSinceLast = 0;
        }
        return copies;
    }

    private void AssertHidden(bool hidden)
    {
        Assert.Equal(!hidden, ant.GetComponent<Renderer>().enabled);
        Assert.Equal(hidden, ant.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(hidden, ant.GetComponent<Collider>().isTrigger);
        // A multiplier of 0 takes the ant out of DataHandler targeting, which requires a
        // multiplier above 0.
        Assert.Equal(hidden ? 0f : 1f, ant.targetingPriorityMultiplier);
    }

    public void Dispose()
    {
        // Destroying the active units only leaves the inactive templates intact for the next test.
        foreach (Unit unit in Resources.FindObjectsOfTypeAll<Unit>().Where(unit => unit.gameObject.activeInHierarchy))
            UnityEngine.Object.Destroy(unit.gameObject);
    }

    [Fact]
    public void LoadingSetsUpTheUnitAndHangsTheHookOnTemplates()
    {
        UnitBlueprint blueprint = AntManBlueprint;
        Assert.False(blueprint.UnitBase.activeSelf);
        Assert.NotNull(blueprint.UnitBase.GetComponent<蚁人>());
        Assert.Equal(5000f, blueprint.health);
        Assert.Equal("GiantPunch", blueprint.RightWeapon.name);
        Assert.Same(blueprint.RightWeapon, blueprint.LeftWeapon);
        Assert.False(blueprint.holdinigWithTwoHands);
        Assert.Equal(new[] { "GasMask001", "GasMask001", "GasMask002", "HalfGasMask001", "HeavyHelmet001", "Balaklava001", "AstronautHelmet001", "WrestlingOutfit001", "WetSuit001", "Western_pants001", "ElvisBoots001", "wilnyl_Gloves002", "Good_TimeninjaPTchestarmor001" },
            blueprint.m_props.Select(prop => prop.name));
        Assert.Equal(13, blueprint.m_propData.Length);
        Assert.All(blueprint.m_props.Append(blueprint.RightWeapon).Append(blueprint.UnitBase), template => Assert.NotNull(template.GetComponent<GOSLMA>()));
    }

    [Fact]
    public void ShrinkHidesBehindEverSmallerCopiesThenTakesTheLastOnesPlace()
    {
        Battle(2f, 1); // seed 1 draws the shrink trick
        List<Unit> copies = WatchCopies(9);
        AssertHidden(true);
        // The k-th copy has scale 0.8 to the power k+1; the ninth is about 0.1342, compared to 4
        // decimal places.
        for (int k = 0; k < 9; k++) Assert.Equal(Math.Pow(0.8, k + 1), copies[k].transform.localScale.x, 4);
        Unit last = copies[8];
        Assert.Equal(500000f, last.data.healthHandler.health);
        Assert.Null(last.GetComponent<蚁人>());
        Run(0.02f);
        // One more frame lets the enemy's Update retarget; the ant has priority 0, so the last
        // copy is the nearest target.
        Assert.Same(last.data, enemy.data.targetData);

        last.data.mainRig.position = new Vector3(1f, 0f, 4f);
        // 9.9 s plus 0.1 s makes 500 frames, so the hide lasts exactly 10 s and the ant reappears
        // where the copy was moved.
        Run(9.9f);
        AssertHidden(true);
        Run(0.1f);
        AssertHidden(false);
        Assert.Equal(new Vector3(1f, 0f, 4f), ant.data.mainRig.position);
        Assert.True(last.dead);
        Assert.False(last);
        Assert.False(ant.dead);
    }

    [Fact]
    public void GrowDiesWithItsCopy()
    {
        Battle(2f, 5); // seed 5 draws the grow trick
        List<Unit> copies = WatchCopies(9);
        for (int k = 0; k < 9; k++)
        {
            // Growing copies have scale 1.2 to the power k+1 and keep the blueprint's 5000 health.
            Assert.Equal(Math.Pow(1.2, k + 1), copies[k].transform.localScale.x, 4);
            Assert.Equal(5000f, copies[k].data.healthHandler.health);
        }
        copies[8].data.healthHandler.Die();
        Run(10f);
        Assert.True(ant.dead);
    }

    [Fact]
    public void HideLastsTenSecondsAndThenANewTrickCanStart()
    {
        Battle(2f, 2); // seed 2 draws hide, then grow
        Run(10f);
        AssertHidden(true);
        // A second trick during the hide would have drawn grow and spawned a copy.
        Assert.Empty(Copies());
        Run(0.02f);
        AssertHidden(false);
        Run(0.02f);
        Assert.Single(Copies());
    }

    [Fact]
    public void NoTrickWithoutAnEnemyCloserThanThree()
    {
        // At exactly 3 units, the enemy is not closer than three; it is then destroyed, so there
        // is no enemy left for a trick.
        Battle(3f, 1);
        Run(1f);
        UnityEngine.Object.Destroy(enemy.gameObject);
        Run(1f);
        AssertHidden(false);
        Assert.Empty(Copies());
    }
}
