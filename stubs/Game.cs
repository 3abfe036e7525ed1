// Stand-in for the battle game that hosts the mod: units, blueprints, targeting and the unit
// database with blank placeholders for the game's art. No combat, AI movement, networking or UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Landfall.TABS
{
    public enum Team { Red, Blue }

    public struct UnitPoolInfo { }

    public class Unit : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;
        public Team Team;
        public bool dead;
        public float targetingPriorityMultiplier = 1f;
        public DataHandler data => GetComponent<DataHandler>();
    }

    public class DataHandler : MonoBehaviour
    {
        public DataHandler targetData;
        public Unit unit => GetComponent<Unit>();
        public Rigidbody mainRig => GetComponent<Rigidbody>();
        public HealthHandler healthHandler => GetComponent<HealthHandler>();

        // The game's targeting: the nearest living, active enemy that may be targeted, or nothing
        // once this unit is dead.
        private void Update()
        {
            Unit self = unit;
            Vector3 position = mainRig.position;
            targetData = self.dead ? null : Resources.FindObjectsOfTypeAll<Unit>()
                .Where(other => other.Team != self.Team && !other.dead && other.gameObject.activeInHierarchy && other.targetingPriorityMultiplier > 0f)
                .OrderBy(other => Vector3.Distance(position, other.data.mainRig.position))
                .Select(other => other.data).FirstOrDefault();
        }
    }

    public class HealthHandler : MonoBehaviour
    {
        public float health;

        public void Die(Unit damager = null)
        {
            health = 0f;
            GetComponent<Unit>().dead = true;
        }
    }

    public class UnitBlueprint : ScriptableObject
    {
        public GameObject UnitBase;
        public float health;
        public float sizeMultiplier = 1f;
        public GameObject RightWeapon;
        public GameObject LeftWeapon;
        public bool holdinigWithTwoHands;
        public GameObject[] m_props;
        public PropItemData[] m_propData;
        public GameObject[] objectsToSpawnAsChildren;

        public GameObject[] Spawn(Vector3 position, Quaternion rotation, Team team, float size, UnitPoolInfo? poolInfo)
        {
            GameObject unitObject = Instantiate(UnitBase, null);
            unitObject.SetActive(true);
            unitObject.name = name;
            unitObject.transform.localScale = Vector3.one * (sizeMultiplier * size);
            Unit unit = unitObject.GetComponent<Unit>();
            unit.Team = team;
            unit.unitBlueprint = this;
            unit.data.mainRig.position = position;
            unit.data.mainRig.rotation = rotation;
            unit.data.healthHandler.health = health;
            foreach (GameObject weapon in new[] { RightWeapon, LeftWeapon }.Where(weapon => weapon))
                AddChild(weapon, unitObject);
            for (int i = 0; i < (m_props?.Length ?? 0); i++)
                AddChild(m_props[i], unitObject).GetComponent<CharacterItem>().PropData = m_propData[i];
            foreach (GameObject child in objectsToSpawnAsChildren ?? new GameObject[0])
                AddChild(child, unitObject);
            return new[] { unitObject };
        }

        private static GameObject AddChild(GameObject prefab, GameObject unitObject)
        {
            GameObject child = Instantiate(prefab, unitObject.transform);
            child.SetActive(true);
            return child;
        }
    }

    public class Faction : ScriptableObject
    {
        public List<UnitBlueprint> units = new List<UnitBlueprint>();
    }

    public class PropItemData
    {
        public int[] m_colors;
        public bool[] m_isTeamColor;
        public Vector3 m_positionOffset;
        public Vector3 m_scale;
    }

    public class CharacterItem : MonoBehaviour
    {
        public PropItemData PropData;
    }

    public class PropItem : CharacterItem { }
    public class WeaponItem : CharacterItem { }
    public class MeleeWeapon : MonoBehaviour { }
    public class RangeWeapon : MonoBehaviour { }
    public class ProjectileHit : MonoBehaviour { }

    public class TeamHolder : MonoBehaviour
    {
        public GameObject spawner;
    }

    public class LandfallUnitDatabase
    {
        private static LandfallUnitDatabase database;
        public readonly List<Faction> factions = new List<Faction>();
        public readonly List<UnitBlueprint> unitBlueprints = new List<UnitBlueprint>();
        public readonly List<GameObject> weapons = new List<GameObject>();
        public readonly List<GameObject> clothes = new List<GameObject>();
        // The game's bare rig.
        public readonly GameObject defaultUnitBase = Prefab("DefaultUnitBase", typeof(Unit), typeof(DataHandler), typeof(HealthHandler), typeof(Rigidbody), typeof(Renderer), typeof(Collider));

        private LandfallUnitDatabase()
        {
            weapons.Add(Prefab("GiantPunch", typeof(WeaponItem), typeof(MeleeWeapon)));
            foreach (string name in new[] { "GasMask001", "GasMask002", "HalfGasMask001", "HeavyHelmet001", "Balaklava001", "AstronautHelmet001", "WrestlingOutfit001", "WetSuit001", "Western_pants001", "ElvisBoots001", "wilnyl_Gloves002", "Good_TimeninjaPTchestarmor001" })
                clothes.Add(Prefab(name, typeof(PropItem)));
        }

        public static LandfallUnitDatabase GetDatabase() => database ??= new LandfallUnitDatabase();

        // Assets are not in the battle, so every prefab is inactive.
        private static GameObject Prefab(string name, params Type[] components)
        {
            var prefab = new GameObject(name);
            prefab.SetActive(false);
            foreach (Type component in components) prefab.AddComponent(component);
            return prefab;
        }
    }
}

namespace Landfall.TABS.UnitEditor
{
    public class SpecialAbility : MonoBehaviour { }
}

// Only let using lines of the mod compile.
namespace Landfall.TABS { public class ProjectileSettings { } }
namespace Landfall.AI { public class AIMoveToTarget { } }
namespace Landfall.TABS.AI.Components { public class Placeholder { } }
namespace Landfall.TABS.GameMode { public class Placeholder { } }
namespace Landfall.Modding { public class Placeholder { } }
namespace Landfall.Network { public class Placeholder { } }
namespace TABS.AI.Components { public class Placeholder { } }
namespace TFBGames { public class Placeholder { } }
namespace Gamemode { public class Placeholder { } }
namespace UpdatePacks { public class Placeholder { } }
