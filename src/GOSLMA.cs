/*
 * Sends each spawned object, in its Start, to the UManager hook that fits its components. Each
 * check runs on its own, so an object with several matching components triggers several hooks. The
 * weapon, ability and prop branches find the owning unit on the transform root. The ability and
 * prop branches also find which entry of that unit's blueprint list the object came from, by
 * comparing clone names.
 */
using System.Collections.Generic;
using Landfall.TABS;
using UnityEngine;

public class GOSLMA : MonoBehaviour
{
    public void Start()
    {
        LandfallUnitDatabase landfallUnitDatabase = LandfallUnitDatabase.GetDatabase();
        if (base.gameObject.GetComponent<WeaponItem>())
        {
            AntMan.UManager.EditWeapons(base.gameObject, base.gameObject.transform.root.gameObject.GetComponent<Unit>().Team, base.gameObject.transform.root.gameObject.GetComponent<Unit>(), base.gameObject.GetComponent<MeleeWeapon>(), base.gameObject.GetComponent<RangeWeapon>(), landfallUnitDatabase);
        }
        if (base.gameObject.GetComponent<ProjectileHit>())
        {
            // The spawner unit is reached through the TeamHolder in this object's children, not
            // through the root.
            AntMan.UManager.EditProjectiles(base.gameObject, base.gameObject.GetComponent<ProjectileHit>(), base.GetComponentInChildren<TeamHolder>().spawner.GetComponent<Unit>(), landfallUnitDatabase);
        }
        if (base.gameObject.GetComponent<Unit>())
        {
            AntMan.UManager.CodeAfterSpawn(base.gameObject.GetComponent<Unit>(), landfallUnitDatabase);
        }
        if (base.gameObject.GetComponent<Landfall.TABS.UnitEditor.SpecialAbility>())
        {
            GameObject[] objectsToSpawnAsChildren = base.gameObject.transform.root.gameObject.GetComponent<Unit>().unitBlueprint.objectsToSpawnAsChildren;
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < objectsToSpawnAsChildren.Length; i++)
            {
                list.Add(objectsToSpawnAsChildren[i]);
            }
            // Stays 0 when no name matches. When several match, the last matching j wins. IndexOf
            // gives the first equal reference, so if one prefab is listed twice, its first
            // position is the one used.
            int index = 0;
            for (int j = 0; j < list.Count; j++)
            {
                // Unity names an instance after its prefab plus "(Clone)", so a prefab named
                // Shield matches an object named Shield(Clone).
                if (base.gameObject.name == list[j].name + "(Clone)")
                {
                    index = list.IndexOf(list[j]);
                }
            }
            AntMan.UManager.EditCombatMoves(base.gameObject, index, base.gameObject.transform.root.gameObject.GetComponent<Unit>(), landfallUnitDatabase);
        }
        if (base.gameObject.GetComponent<PropItem>())
        {
            // Clothes are matched to m_props by name. Because IndexOf returns the first equal
            // element, the copies of this prefab spawned before this one are counted instead.
            GameObject[] m_props = base.gameObject.transform.root.gameObject.GetComponent<Unit>().unitBlueprint.m_props;
            List<GameObject> list = new List<GameObject>();
            for (int k = 0; k < m_props.Length; k++)
            {
                list.Add(m_props[k]);
            }
            int index = 0;
            // The host spawns the props in m_props order, so the copies of this prefab that come
            // before this one under the unit tell which of the entries matching by name is its own.
            PropItem[] props = base.transform.root.GetComponentsInChildren<PropItem>();
            int earlier = 0;
            // Counts the same-named props that come before this one. If this is the second
            // GasMask001 clone, earlier ends at 1.
            for (int p = 0; props[p].gameObject != base.gameObject; p++)
            {
                if (props[p].gameObject.name == base.gameObject.name) earlier++;
            }
            for (int l = 0; l < list.Count; l++)
            {
                // The && means earlier only drops on a name match. With earlier at 1, the match at
                // l=0 lowers it to 0, and the match at l=1 sees 0 and sets index to 1. After that
                // earlier is -1, so no later entry is taken.
                if (base.gameObject.name == list[l].name + "(Clone)" && earlier-- == 0)
                {
                    index = l;
                }
            }
            // Passes the prop's own CharacterItem and PropData along with the index chosen above.
            AntMan.UManager.EditClothes(base.gameObject, base.gameObject.GetComponent<CharacterItem>(), base.gameObject.GetComponent<CharacterItem>().PropData, base.gameObject.transform.root.gameObject.GetComponent<Unit>(), index, landfallUnitDatabase);
        }
    }
}
