/*
 * On plugin start, sets up the SLMA loader and builds the mod's unit through UManager.Init, then
 * applies Harmony patches. It then attaches a GOSLMA component to loaded objects that carry a
 * weapon, projectile hit, unit, special ability or prop component, so that when they start they
 * call back into UManager. Last, it hands each loaded UnitBlueprint to UManager.EditBlueprint and
 * logs the load.
 */
using BepInEx;
using Landfall.Modding;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Video;
using Landfall.TABS.AI.Components;
using Landfall.TABS;
using System.Runtime.Remoting.Messaging;
using Landfall.TABS.UnitEditor;
using HarmonyLib;
using ModSpawnAPI;
using SLMA;
using Photon.Pun;
using Photon.Realtime;
using Photon.Chat;
using SLMA.Tools;
using static UnityEngine.GraphicsBuffer;
using static Landfall.AI.AIMoveToTarget;
using UnityEngine.Rendering;
using System.Runtime.CompilerServices;
using static UnityEngine.UI.Image;
using TABS.AI.Components;
using static Landfall.TABS.ProjectileSettings;
namespace AntMan;



[BepInPlugin("AntMan", "AntMan", "1.0.0")]
internal class Loader : BaseUnityPlugin
{//小小人
    private void Awake()
    {
        // Runs before UManager.Init, which reads its weapons and clothes from SLMALoader.SDic.
        SLMALoader.GetInstance();
        UManager.Init(LandfallUnitDatabase.GetDatabase());
        var harmony = new Harmony(UManager.modname);
        harmony.PatchAll();

        LandfallUnitDatabase landfallUnitDatabase = LandfallUnitDatabase.GetDatabase();
        // FindObjectsOfTypeAll also returns prefab assets that are loaded but not in a scene, so
        // adding GOSLMA to a prefab makes later instances of it carry the component too.
        GameObject[] gameObjects = Resources.FindObjectsOfTypeAll<GameObject>();
        for (int i = 0; i < gameObjects.Length; i++)
        {
            // The checks are independent, so an object with several of these components gets one
            // GOSLMA for each match.
            if (gameObjects[i].GetComponent<WeaponItem>())
            {
                gameObjects[i].AddComponent<GOSLMA>();
            }
            if (gameObjects[i].GetComponent<ProjectileHit>())
            {
                gameObjects[i].AddComponent<GOSLMA>();
            }
            if (gameObjects[i].GetComponent<Unit>())
            {
                gameObjects[i].AddComponent<GOSLMA>();
            }
            if (gameObjects[i].GetComponent<SpecialAbility>())
            {
                gameObjects[i].AddComponent<GOSLMA>();
            }
            if (gameObjects[i].GetComponent<PropItem>())
            {
                gameObjects[i].AddComponent<GOSLMA>();
            }
        }
        // Runs after Init, so the blueprint list is read once that setup has happened.
        UnitBlueprint[] blueprints = Resources.FindObjectsOfTypeAll<UnitBlueprint>();

        foreach (UnitBlueprint unit in blueprints)
        {
            UManager.EditBlueprint(unit, landfallUnitDatabase);
        }
        Debug.Log("Loaded " + UManager.modname + " Successfully");
        Debug.Log(UManager.modname + "is made in SYREVAN by NorriRo");
        Debug.Log(UManager.modder + "wished you a pleasant trip");

    }


}
