// Replacement of SLMA, the modding helpers the mod builds its faction and unit with.
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using UnityEngine;

namespace SLMA
{
    public class SLMALoader
    {
        private static SLMALoader instance;
        public static Dictionary<string, Dictionary<string, Object>> SDic = new Dictionary<string, Dictionary<string, Object>>();

        private SLMALoader()
        {
            LandfallUnitDatabase db = LandfallUnitDatabase.GetDatabase();
            SDic["weapons"] = db.weapons.ToDictionary(weapon => weapon.name, weapon => (Object)weapon);
            SDic["clothes"] = db.clothes.ToDictionary(cloth => cloth.name, cloth => (Object)cloth);
        }

        public static SLMALoader GetInstance() => instance ??= new SLMALoader();
    }

    public static class SLMATool
    {
        public static Faction CreateFaction(string name)
        {
            Faction faction = ScriptableObject.CreateInstance<Faction>();
            faction.name = name;
            LandfallUnitDatabase.GetDatabase().factions.Add(faction);
            return faction;
        }

        public static UnitBlueprint CreateUnit(string name, UnitBlueprint baseBlueprint, Faction faction)
        {
            UnitBlueprint blueprint = baseBlueprint ? Object.Instantiate(baseBlueprint) : ScriptableObject.CreateInstance<UnitBlueprint>();
            if (!baseBlueprint) blueprint.UnitBase = LandfallUnitDatabase.GetDatabase().defaultUnitBase;
            blueprint.name = name;
            LandfallUnitDatabase.GetDatabase().unitBlueprints.Add(blueprint);
            faction.units.Add(blueprint);
            return blueprint;
        }
    }

    public class UPool
    {
        public static UPool MyPool = new UPool();
        private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

        public GameObject AddObject(string name, GameObject original)
        {
            GameObject copy = Object.Instantiate(original, null);
            copy.SetActive(false);
            copy.name = name;
            return objects[name] = copy;
        }
    }
}

namespace SLMA.Tools { public class Placeholder { } }
