// The example host: plays BepInEx's part (it loads the mod) and a player's (one battle, logged).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BepInEx;
using Landfall.TABS;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        // With no arguments the enemy stands 2 units away, the seed is 1 and killSecond is -1; -1
        // rounds to frame -50, which the loop never reaches, so nothing is killed.
        float distance = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 2f;
        int seed = args.Length > 1 ? int.Parse(args[1]) : 1;
        float killSecond = args.Length > 2 ? float.Parse(args[2], CultureInfo.InvariantCulture) : -1f;

        var plugins = new GameObject("BepInEx");
        // The holder object is active, so AddComponent runs each plugin's Awake at once; the First
        // calls below throw if loading did not register that faction and unit.
        foreach (Type plugin in typeof(AntMan.UManager).Assembly.GetTypes().Where(type => type.IsDefined(typeof(BepInPlugin), false)))
            plugins.AddComponent(plugin);

        LandfallUnitDatabase db = LandfallUnitDatabase.GetDatabase();
        UnitBlueprint antMan = db.factions.First(faction => faction.name == "蚁人派系").units.First(unit => unit.name == "蚁人");
        Unit ant = antMan.Spawn(new Vector3(0f, 0f, 0f), default, Team.Red, 1f, null)[0].GetComponent<Unit>();
        // The enemy is a bare blueprint on the default rig, with 100 health and no weapons or
        // props.
        UnitBlueprint plain = ScriptableObject.CreateInstance<UnitBlueprint>();
        plain.name = "Enemy";
        plain.health = 100f;
        plain.UnitBase = db.defaultUnitBase;
        Unit enemy = plain.Spawn(new Vector3(distance, 0f, 0f), default, Team.Blue, 1f, null)[0].GetComponent<Unit>();

        // The seed is set after both spawns, so the same seed replays the same random draws over
        // the stepped frames.
        UnityEngine.Random.InitState(seed);
        var shown = new Dictionary<Unit, string>();
        // 600 frames of 0.02 s each make 12 seconds of battle.
        for (int frame = 1; frame <= 12 * 50; frame++)
        {
            Loop.Step(0.02f);
            // Kills whatever the enemy targets on the frame nearest killSecond, for example 1.5 s
            // gives frame 75; the implicit bool skips a null or destroyed target.
            if (frame == Math.Round(killSecond * 50) && enemy.data.targetData)
                enemy.data.targetData.healthHandler.Die(enemy);

            var now = new Dictionary<Unit, string>();
            Vector3 at = ant.data.mainRig.position;
            now[ant] = $"{ant.gameObject.name} {(ant.GetComponent<Renderer>().enabled ? "visible" : "hidden")} at ({at.x:0.##}, {at.y:0.##}, {at.z:0.##}) dead {ant.dead}";
            foreach (Unit unit in Resources.FindObjectsOfTypeAll<Unit>().Where(unit => unit != ant && !unit.dead && unit.gameObject.activeInHierarchy))
            {
                DataHandler target = unit.data.targetData;
                now[unit] = $"{unit.gameObject.name} {unit.Team} size {unit.transform.localScale.x:0.####} health {unit.data.healthHandler.health} targets {(target ? target.gameObject.name : "nothing")}";
            }
            // A line is printed only when the unit is new or its text differs from the previous
            // frame.
            foreach (var line in now.Where(line => !shown.TryGetValue(line.Key, out string before) || before != line.Value))
                Console.WriteLine($"{Time.time,6:0.00}s {line.Value}");
            // Units listed last frame but not now print dead if the object still exists and gone
            // once it is destroyed.
            foreach (Unit unit in shown.Keys.Except(now.Keys))
                Console.WriteLine($"{Time.time,6:0.00}s {unit.gameObject.name} {(unit ? "dead" : "gone")}");
            shown = now;
        }
    }
}
