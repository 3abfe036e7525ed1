/*
 * Gives a TABS unit a random trick when its target comes within 3 units. Update rolls one of three
 * coroutines, but only while zT is ZC. Each coroutine first hides and freezes the unit with FrzeB
 * and moves zT off ZC, so no second trick can start. Ten seconds later it restores the unit with
 * UnlockFrzeB and sets zT back to ZC. SX and FD first flash a series of scaled copies, then leave
 * one copy in play; whether that copy survives decides whether the unit survives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Landfall.TABS;
using TFBGames;
using UnityEngine;
namespace AntMan
{
    public class 蚁人 : MonoBehaviour
    {
        /// <summary>
        /// Uses the main rig's position, not the transform's, both for the distance check and as
        /// the spawn point.
        /// </summary>
        private Vector3 getUnitpos(Unit unit) {
            return unit.data.mainRig.position;
        }
        private Unit unit;
        private Unit target;
        private Unit speunit;
        private void Start()
        {
            // The Unit is looked up among children, so this component can sit on the unit's root
            // or on an ancestor.
            this.unit = base.gameObject.GetComponentInChildren<Unit>();
            this.zT = 蚁人.ZT.ZC;
        }
        private void Update()
        {
            if (this.unit.data.targetData)
            {
                this.target = this.unit.data.targetData.unit;
                // Each coroutine changes zT before its first yield, and StartCoroutine runs code
                // up to that yield at once. The next Update therefore already sees a non-ZC state
                // and cannot start a second trick.
                if (Vector3.Distance(getUnitpos(unit), getUnitpos(target)) < 3f && 蚁人.ZT.ZC == this.zT)
                {
                    // The integer overload excludes the upper bound, so the draw is 1, 2 or 3, one
                    // per trick.
                    switch (UnityEngine.Random.RandomRange(1, 4))
                    {
                        case 1:      //收缩
                            base.StartCoroutine_Auto(this.SX());
                            break;
                        case 2:      //伏地
                            base.StartCoroutine_Auto(this.FD());
                            break;
                        case 3:      //拉跨
                            base.StartCoroutine_Auto(this.LZ());
                            break;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Makes the rigidbodies kinematic, hides the renderers, turns the colliders into triggers
        /// and zeroes the unit's targeting priority, so the unit is hidden and frozen. UnlockFrzeB
        /// resets priority to 1 rather than to any earlier value.
        /// </summary>
        private void FrzeB()
        {
            foreach (Rigidbody rigidbody in base.GetComponentsInChildren<Rigidbody>())
            {
                    rigidbody.isKinematic = true;
            }
            foreach (Renderer renderer in base.GetComponentsInChildren<Renderer>())
            {
                    renderer.enabled = false;
            }
            this.unit.targetingPriorityMultiplier = 0f;
            foreach (Collider collider in base.GetComponentsInChildren<Collider>())
            {
                    collider.isTrigger = true;
            }
        }
        private void UnlockFrzeB()
        {
            foreach (Rigidbody rigidbody in base.GetComponentsInChildren<Rigidbody>())
            {
                    rigidbody.isKinematic = false;
            }
            foreach (Renderer renderer in base.GetComponentsInChildren<Renderer>())
            {
                    renderer.enabled = true;
            }
            this.unit.targetingPriorityMultiplier = 1f;
            foreach (Collider collider in base.GetComponentsInChildren<Collider>())
            {
                    collider.isTrigger = false;
            }
        }
        private IEnumerator SX()
        {
            this.FrzeB();
            this.zT = 蚁人.ZT.SX;
            // The blueprint is cloned so that scaling it and swapping its UnitBase leave the
            // unit's own blueprint untouched.
            UnitBlueprint blueprint = UnityEngine.Object.Instantiate<UnitBlueprint>(this.unit.unitBlueprint);
            blueprint.sizeMultiplier *= 0.8f;
            blueprint.UnitBase = LandfallUnitDatabase.GetDatabase().defaultUnitBase;
            // Eight frames of 0.12 s each, about 0.96 s in all. The scale goes 0.8, 0.64 and so on
            // down to 0.8^8 ≈ 0.168, so the final copy spawns at 0.8^9 ≈ 0.134 of the base size.
            for (int i = 0; i < 8; i++)
            {
                GameObject game = blueprint.Spawn(getUnitpos(unit), unit.data.mainRig.rotation, unit.Team, 1f, default(UnitPoolInfo?))[0];
                yield return new WaitForSeconds(0.12f);
                UnityEngine.Object.Destroy(game);
                blueprint.sizeMultiplier *= 0.8f;
            }
            // Only the shrunken final copy gets 100 times health. FD does not boost its copy.
            blueprint.health *= 100;
            speunit = blueprint.Spawn(getUnitpos(unit), unit.data.mainRig.rotation, unit.Team, 1f, default(UnitPoolInfo?))[0].GetComponentInChildren<Unit>();
            yield return new WaitForSeconds(10f);
            this.UnlockFrzeB();
            // If the copy survived, the unit takes over the copy's position and the copy is killed
            // and destroyed. If the copy died, the unit dies too.
            if (!speunit.dead)
            {
                unit.data.mainRig.position = speunit.data.mainRig.position;
                speunit.dead = true;
                speunit.data.healthHandler.Die(null);
                UnityEngine.Object.Destroy(speunit.gameObject);
            }
            else
            {
                unit.dead = true;
                unit.data.healthHandler.Die(null);
            }
            this.zT = 蚁人.ZT.ZC;
            yield break;
        }
        private IEnumerator FD()
        {
            this.FrzeB();
            this.zT = 蚁人.ZT.FD;
            UnitBlueprint blueprint = UnityEngine.Object.Instantiate<UnitBlueprint>(this.unit.unitBlueprint);
            // Same steps as SX but growing: the final copy spawns at 1.2^9 ≈ 5.16 times the base
            // size.
            blueprint.sizeMultiplier *= 1.2f;
            blueprint.UnitBase = LandfallUnitDatabase.GetDatabase().defaultUnitBase;
            for (int i = 0; i < 8; i++)
            {
                GameObject game = blueprint.Spawn(getUnitpos(unit), unit.data.mainRig.rotation, unit.Team, 1f, default(UnitPoolInfo?))[0];
                yield return new WaitForSeconds(0.12f);
                UnityEngine.Object.Destroy(game);
                blueprint.sizeMultiplier *= 1.2f;
            }
            speunit = blueprint.Spawn(getUnitpos(unit), unit.data.mainRig.rotation, unit.Team, 1f, default(UnitPoolInfo?))[0].GetComponentInChildren<Unit>();
            yield return new WaitForSeconds(10f);
            this.UnlockFrzeB();
            if (!speunit.dead)
            {
                unit.data.mainRig.position = speunit.data.mainRig.position;
                speunit.dead = true;
                speunit.data.healthHandler.Die(null);
                UnityEngine.Object.Destroy(speunit.gameObject);
            }
            else
            {
                unit.dead = true;
                unit.data.healthHandler.Die(null);
            }
            this.zT = 蚁人.ZT.ZC;
            yield break;
        }
        private IEnumerator LZ()
        {
            this.FrzeB();
            this.zT = 蚁人.ZT.LZ;
            // Only hides and freezes the unit for 10 s. No copy is spawned, so the unit cannot die
            // from this trick.
            yield return new WaitForSeconds(10f);
            this.UnlockFrzeB();
            this.zT = 蚁人.ZT.ZC;
            yield break;
        }
        private 蚁人.ZT zT;
        /// <summary>
        /// Update starts a trick only in ZC. Each coroutine sets its own state and then returns to
        /// ZC.
        /// </summary>
        private enum ZT
        {
            ZC,   //正常
            SX,   //收缩
            FD,    //伏地
            LZ   //拉跨
        }
    }
}
