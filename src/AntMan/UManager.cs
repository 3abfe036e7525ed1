/*
 * Holds the mod's single unit definition and the hooks that GOSLMA calls for spawned objects. Init
 * creates a faction and one blueprint. It copies the base into the mod's pool with the 蚁人
 * component, then sets health, two weapons and a 13-piece outfit whose styling array runs parallel
 * to the props. Loader calls Init once at startup and EditBlueprint for each loaded blueprint.
 * GOSLMA.Start calls the Edit hooks and CodeAfterSpawn with the spawned object, its owning unit
 * and the unit database.
 */
using System;
using UnityEngine;
using Landfall.TABS;
using Landfall.TABS.AI.Components;
using Landfall.TABS.GameMode;
using System.Runtime.CompilerServices;
using Random = UnityEngine.Random;
using BepInEx;
using static Landfall.TABS.Unit;
using Landfall.TABS.UnitEditor;
using MonoMod.Utils;
using ModSpawnAPI;
using Gamemode;
using Landfall.Modding;
using SLMA;
using Landfall.Network;
using Photon.Pun;
using Photon.Chat;
using UpdatePacks;
namespace AntMan
{
	public static class UManager
	{
		public static string modname = "AntMan";
		public static string modder = "NorriRo";
		private static string com = null;
		/// <summary>
		/// Loader calls this after Init, once for every UnitBlueprint that FindObjectsOfTypeAll
		/// returns at that moment.
		/// </summary>
		public static void EditBlueprint(UnitBlueprint unit, LandfallUnitDatabase db)
		{
		}
		/// <summary>
		/// Must run after SLMALoader.GetInstance, since every weapon and clothing lookup below
		/// indexes SLMALoader.SDic by category and prefab name.
		/// </summary>
		public static void Init(LandfallUnitDatabase db)
		{
			//声明基础配置
			Faction faction = SLMATool.CreateFaction("蚁人派系");
			// The blueprint is made under the faction created just above, so the unit appears in
			// that faction.
			UnitBlueprint blueprint = SLMATool.CreateUnit("蚁人", null, faction);
			//创建自己的池(Pool)
			GameObject unitbase = UPool.MyPool.AddObject("蚁人", blueprint.UnitBase);
			// The component goes on the object returned by the pool, and the next assignment makes
			// that object the blueprint's base, so units spawned from this blueprint carry it.
			unitbase.AddComponent<蚁人>();
			//项目的基本设置
			blueprint.UnitBase = unitbase;
			// Sets the blueprint's health to 5000.
			blueprint.health = 5000;
			// Both hands get the same GiantPunch prefab and, with two-handed holding off, each
			// hand holds its own copy.
			blueprint.RightWeapon = (GameObject)SLMALoader.SDic["weapons"]["GiantPunch"];
			blueprint.LeftWeapon = (GameObject)SLMALoader.SDic["weapons"]["GiantPunch"];
			blueprint.holdinigWithTwoHands = false;
			///设置小小人的服装
			blueprint.m_props = new GameObject[]{(GameObject)SLMALoader.SDic["clothes"]["GasMask001"],(GameObject)SLMALoader.SDic["clothes"]["GasMask001"]
			,(GameObject)SLMALoader.SDic["clothes"]["GasMask002"],(GameObject)SLMALoader.SDic["clothes"]["HalfGasMask001"],(GameObject)SLMALoader.SDic["clothes"]["HeavyHelmet001"],
			(GameObject)SLMALoader.SDic["clothes"]["Balaklava001"],(GameObject)SLMALoader.SDic["clothes"]["AstronautHelmet001"],(GameObject)SLMALoader.SDic["clothes"]["WrestlingOutfit001"],
			(GameObject)SLMALoader.SDic["clothes"]["WetSuit001"],(GameObject)SLMALoader.SDic["clothes"]["Western_pants001"],(GameObject)SLMALoader.SDic["clothes"]["ElvisBoots001"],(GameObject)SLMALoader.SDic["clothes"]["wilnyl_Gloves002"],(GameObject)SLMALoader.SDic["clothes"]["Good_TimeninjaPTchestarmor001"]};
			///设置的是小小人的服装颜色、位置和缩放
			// This array runs parallel to m_props: entry i styles prop i, and both hold 13 items.
			// Keep them in the same order when adding or removing a piece. Each m_isTeamColor
			// array is as long as its m_colors array, and -1 marks a colour slot that is not set.
			// A negative scale axis mirrors the piece, so the first entry flips x and makes that
			// GasMask001 the mirrored copy of the second.
			blueprint.m_propData = new PropItemData[]{
			new PropItemData{m_colors = new[]{ 75, 76, 45, -1 },m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(-1, 1f, 1f),},
			new PropItemData{m_colors = new[]{ 76, 76, -1, 1 },m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ -1, -1, -1, 49 },m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, -0.03f, 0f),m_scale = new Vector3(0.54f, 0.6f, 1f),},
			new PropItemData{m_colors = new[]{ -1, -1, -1, -1 },m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, -0.03f, -0.03f),m_scale = new Vector3(1f, 0.3f, 1f),},
			new PropItemData{m_colors = new[]{ 74, -1, 75, 76 },m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, 0f, -0.019f),m_scale = new Vector3(1f, 0.9f, 0.9f),},
			new PropItemData{m_colors = new[]{ 75 },m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ -1, 76, -1 },m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, -0.03f, 0f),m_scale = new Vector3(0.6f, 0.7f, 0.6f),},
			new PropItemData{m_colors = new[]{ 45, 4, -1, 6 },m_isTeamColor = new bool[4],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ 4, 46, 73 },m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ 1 },m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ 47, -1 },m_isTeamColor = new bool[2],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ -1 },m_isTeamColor = new bool[1],m_positionOffset = new Vector3(0f, 0f, 0f),m_scale = new Vector3(1f, 1f, 1f),},
			new PropItemData{m_colors = new[]{ 3, 2, -1 },m_isTeamColor = new bool[3],m_positionOffset = new Vector3(0f, 0.1f, 0.1f),m_scale = new Vector3(0.6f, 0.5f, -0.5f),}
			};
		}
		/// <summary>
		/// GOSLMA passes the weapon, the team and Unit found on its transform root, and its
		/// MeleeWeapon and RangeWeapon. Unity's GetComponent gives null for whichever of the two
		/// the weapon lacks.
		/// </summary>
		public static void EditWeapons(GameObject weapon, Team team, Unit unit, MeleeWeapon melee, RangeWeapon range, LandfallUnitDatabase db)
		{
		}
		/// <summary>
		/// The index is the prop's position in the owning unit's m_props, as worked out in GOSLMA.
		/// It is 0 when no name matches, so it can select the matching m_propData entry.
		/// </summary>
		public static void EditClothes(GameObject cloth, CharacterItem item, PropItemData data, Unit unit, int index, LandfallUnitDatabase db)
		{
		}
		/// <summary>
		/// The unit here is the projectile's spawner, read through the TeamHolder in the
		/// projectile's children rather than from its transform root.
		/// </summary>
		public static void EditProjectiles(GameObject proj, ProjectileHit projhit, Unit unit, LandfallUnitDatabase db)
		{
		}
		/// <summary>
		/// The index is the ability's position in the unit blueprint's objectsToSpawnAsChildren, or
		/// 0 when no name matches.
		/// </summary>
		public static void EditCombatMoves(GameObject move, int index, Unit unit, LandfallUnitDatabase db)
		{
		}
		/// <summary>
		/// Called from the Start of any unit carrying GOSLMA, not only units built by this mod.
		/// </summary>
		public static void CodeAfterSpawn(Unit unit, LandfallUnitDatabase db)
		{
		}
	}
}
