/*
 * Picks a shot for the computer-controlled team and then drives the active stone through it.
 * CheckFieldAI ranks the inactive stones by distance to HouseCenter, counts each side's stones
 * inside a narrow zone, sets strategy flags, and then starts ShootStoneAI. ShootStoneAI spends
 * arcade bonus points, asks GamePlayRUNWAY for a stone, turns the flags into force and curl
 * values, and toggles movement flags over timed waits. FixedUpdate reads those movement flags
 * every physics step and pushes GLOBAL.activeStone. CheckFieldAI must therefore run first, because
 * the other two methods depend on the flags and target position it leaves behind.
 */
using System;
using UnityEngine;

[Serializable]
public class AIPlayerRunway : MonoBehaviour
{
    public GameObject GamePlayObject;
    public GameObject HouseCenter;
    /// <summary>
    /// The go*, AImove*, AIshoot and positionForTakeout flags are the only link between the
    /// decision coroutine, the shot coroutine and FixedUpdate.
    /// </summary>
    private bool checkField;
    private bool readyToShoot;
    private bool AImoveLeft;
    private bool AImoveRight;
    private bool AIshoot;
    private bool AIshootToLeft;
    private bool AIshootToRight;
    private float throwForce;
    private float randomForce;
    private float curlRotation;
    /// <summary>
    /// Multiplies push strength and the takeout target x; it stays at 1 unless easy mode randomizes
    /// it per shot.
    /// </summary>
    private float aiLevel = 1f;
    public bool roundEnd;
    public bool specialStoneUsed;
    public string specialStatus = "none";
    public bool AI_closest;
    public int stonesInZoneCount;
    public int AI_stonesInZoneCount;
    private bool goForTakeout;
    private bool goForDoubleTakeout;
    private bool goMakeGuard;
    private bool goForButton;
    private bool goForDoubleButton;
    private bool goAvoidGuardLeftCurl;
    private bool goAvoidGuardRightCurl;
    private bool positionForTakeout;
    private Vector3 takeoutTargetPosition;

    public virtual System.Collections.IEnumerator CheckFieldAI()
    {
        // roundEnd is set by ShootStoneAI when it throws the last-turn special stone, so the next
        // analysis first waits two seconds.
        if (roundEnd == true)
        {
            yield return new WaitForSeconds(2f);
            roundEnd = false;
        }
        int randomSpecialStone = UnityEngine.Random.Range(0, 2);
        MonoBehaviour.print("special: " + randomSpecialStone);
        GameObject[] gos = null;
        gos = GameObject.FindGameObjectsWithTag("InactiveStone");
        GameObject closest = null;
        // Squared distances keep the same order as real distances without a square root. If there
        // are no inactive stones, closest stays null and every branch guarded by it is skipped.
        float distance = float.PositiveInfinity;
        Vector3 position = HouseCenter.transform.position;
        int i = 0;
        GameObject[] candidates = gos;
        int candidateCount = candidates.Length;
        while (i < candidateCount)
        {
            Vector3 diff = candidates[i].transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = candidates[i];
                distance = curDistance;
            }
            i++;
        }
        // Every flag is cleared here, so no strategy from the previous shot carries over.
        specialStatus = "none";
        goForTakeout = false;
        goForDoubleTakeout = false;
        goMakeGuard = false;
        goForButton = false;
        goForDoubleButton = false;
        goAvoidGuardLeftCurl = false;
        goAvoidGuardRightCurl = false;
        AI_closest = false;
        stonesInZoneCount = 0;
        AI_stonesInZoneCount = 0;
        if ((bool)closest)
        {
            MonoBehaviour.print(closest.name);
            StoneOwner otherStoneOwner = closest.GetComponent("StoneOwner") as StoneOwner;
            MonoBehaviour.print("Stone: " + otherStoneOwner.stoneOwnerTeam);
            if (otherStoneOwner.stoneOwnerTeam == "AI")
            {
                AI_closest = true;
            }
            else
            {
                AI_closest = false;
            }
        }
        GameObject[] stones = GameObject.FindGameObjectsWithTag("InactiveStone");
        int j = 0;
        GameObject[] zoneStones = stones;
        int zoneStoneCount = zoneStones.Length;
        while (j < zoneStoneCount)
        {
            StoneOwner stoneOwner = zoneStones[j].GetComponent("StoneOwner") as StoneOwner;
            if (stoneOwner.stoneOwnerTeam != "AI")
            {
                // A stone counts as in the zone when its local x is strictly between -1 and 1 and
                // its local z is below 83. For example, x 0.5 and z 80 counts, but x 1.0 does not.
                // takeoutTargetPosition ends up holding the last opponent zone stone in array
                // order.
                if (!(zoneStones[j].transform.localPosition.x >= 1f) && !(zoneStones[j].transform.localPosition.x <= -1f) && !(zoneStones[j].transform.localPosition.z >= 83f))
                {
                    stonesInZoneCount++;
                    takeoutTargetPosition = zoneStones[j].transform.localPosition;
                }
            }
            else if (!(zoneStones[j].transform.localPosition.x >= 1f) && !(zoneStones[j].transform.localPosition.x <= -1f) && !(zoneStones[j].transform.localPosition.z >= 83f))
            {
                AI_stonesInZoneCount++;
            }
            j++;
        }
        // goForButton is set before the branches and nothing below clears it, so it stays on next
        // to whichever flag a branch adds. ShootStoneAI relies on later blocks overwriting its
        // force.
        goForButton = true;
        // Within each of the two blocks the count conditions exclude one another, so at most one
        // branch fires. AI_closest can be true while the AI has no zone stones, because the
        // closest stone may lie outside the zone.
        if ((bool)closest && AI_closest == true)
        {
            if (AI_stonesInZoneCount == 1 && stonesInZoneCount == 0)
            {
                goMakeGuard = true;
                MonoBehaviour.print("go make guard");
            }
            if (AI_stonesInZoneCount > 1 && stonesInZoneCount == 0)
            {
                goAvoidGuardLeftCurl = true;
                MonoBehaviour.print("go for left curl");
            }
            if (AI_stonesInZoneCount == 0 && stonesInZoneCount != 0)
            {
                // The closest stone's kinematic state decides between a double-button draw and a
                // takeout.
                if (closest.rigidbody.isKinematic == true)
                {
                    goForDoubleButton = true;
                    MonoBehaviour.print("go for double button");
                }
                else
                {
                    goForTakeout = true;
                    MonoBehaviour.print("go for takeout");
                }
            }
            if (AI_stonesInZoneCount != 0 && stonesInZoneCount != 0)
            {
                goAvoidGuardLeftCurl = true;
                MonoBehaviour.print("go for left curl");
            }
            if (AI_stonesInZoneCount == 0 && stonesInZoneCount == 0)
            {
                goForDoubleButton = true;
                MonoBehaviour.print("go for double button");
            }
        }
        if ((bool)closest && !AI_closest)
        {
            if (AI_stonesInZoneCount == 0 && stonesInZoneCount != 0)
            {
                if (closest.rigidbody.isKinematic == true)
                {
                    goForDoubleButton = true;
                    MonoBehaviour.print("go for double button");
                }
                else
                {
                    goForDoubleTakeout = true;
                    // The double takeout aims at the closest stone itself rather than the last
                    // opponent stone found in the zone.
                    takeoutTargetPosition = closest.transform.localPosition;
                    MonoBehaviour.print("go for double takeout");
                }
            }
            if (AI_stonesInZoneCount != 0 && stonesInZoneCount == 0)
            {
                goForButton = true;
                MonoBehaviour.print("go for button");
            }
            if (AI_stonesInZoneCount != 0 && stonesInZoneCount != 0)
            {
                goAvoidGuardRightCurl = true;
                MonoBehaviour.print("go for right curl");
            }
            if (AI_stonesInZoneCount == 0 && stonesInZoneCount == 0)
            {
                // This bound uses z below 84, which is looser than the 83 used for counting, and
                // it also requires a non-kinematic stone.
                if (!(closest.transform.localPosition.x >= 1f) && !(closest.transform.localPosition.x <= -1f) && !(closest.transform.localPosition.z >= 84f) && !closest.rigidbody.isKinematic)
                {
                    goForTakeout = true;
                    takeoutTargetPosition = closest.transform.localPosition;
                    MonoBehaviour.print("go for takeout");
                }
                else
                {
                    goForButton = true;
                    MonoBehaviour.print("go for button");
                }
            }
        }
        // Chains the shot directly after the analysis, so the flags are fresh when ShootStoneAI
        // reads them.
        StartCoroutine_Auto(ShootStoneAI());
    }

    public virtual System.Collections.IEnumerator ShootStoneAI()
    {
        if (GLOBAL.arcadeModus == true)
        {
            if (GLOBAL.scoreBonusAI >= 30)
            {
                // This check runs first, so at 30 or more points the weight power-up takes
                // priority. The remaining points then go to the checks below.
                GLOBAL.scoreBonusAI -= 30;
                GLOBAL.extraSizeWeight = true;
            }
            // The 5–9 and 10–29 ranges do not overlap, and each is tested once, in this order. For
            // example, 42 points buys the weight (leaving 12), then the hatch lock (leaving 2).
            // With 15 points, the hatch lock leaves 5, but the 5–9 check has already passed.
            if (GLOBAL.scoreBonusAI >= 5 && GLOBAL.scoreBonusAI < 10)
            {
                GLOBAL.scoreBonusAI -= 5;
                GLOBAL.safeRailGuards = true;
            }
            if (GLOBAL.scoreBonusAI >= 10 && GLOBAL.scoreBonusAI < 30)
            {
                GLOBAL.scoreBonusAI -= 10;
                GLOBAL.lockFloorHatch = true;
            }
        }
        GamePlayRUNWAY gamePlayScript = GetComponent("GamePlayRUNWAY") as GamePlayRUNWAY;
        // In arcade mode the first turn throws a wall stone and marks the special stone as used.
        if (GLOBAL.turns == 0 && GLOBAL.arcadeModus == true)
        {
            specialStatus = "wall";
            gamePlayScript.NewStone("wall");
            specialStoneUsed = true;
        }
        else if (GLOBAL.turns == GLOBAL.stonesPerEnd * 2 - 1 && !specialStoneUsed && GLOBAL.arcadeModus == true)
        {
            roundEnd = true;
            int randomSpecialStone = UnityEngine.Random.Range(0, 2);
            MonoBehaviour.print("special: " + randomSpecialStone);
            if (randomSpecialStone == 0)
            {
                specialStatus = "explosive";
                gamePlayScript.NewStone("explosive");
            }
            if (randomSpecialStone == 1)
            {
                specialStatus = "love";
                gamePlayScript.NewStone("love");
            }
        }
        else
        {
            gamePlayScript.NewStone("standard");
        }
        // This clears the used mark on the final turn, so a later turn can throw a special stone
        // again.
        if (GLOBAL.turns == GLOBAL.stonesPerEnd * 2 - 1 && specialStoneUsed == true)
        {
            specialStoneUsed = false;
        }
        yield return new WaitForSeconds(2f);
        if (GLOBAL.easyAI == true)
        {
            // This gives a spread of plus or minus 20 percent. For example, 1.1 raises
            // FixedUpdate's strength from 1.32 to 1.452.
            aiLevel = UnityEngine.Random.Range(0.8f, 1.2f);
        }
        else
        {
            aiLevel = 1f;
        }
        if (specialStatus == "none")
        {
            // A right-curl shot first slides the stone left for 0.55 s. Drag 2 then brakes the
            // sideways drift for one second before being reset to zero.
            if (goAvoidGuardRightCurl == true)
            {
                AImoveLeft = true;
                yield return new WaitForSeconds(0.55f);
                AImoveLeft = false;
                GLOBAL.activeStone.rigidbody.drag = 2f;
                yield return new WaitForSeconds(1f);
                GLOBAL.activeStone.rigidbody.drag = 0f;
            }
            if (goAvoidGuardLeftCurl == true)
            {
                AImoveRight = true;
                yield return new WaitForSeconds(0.55f);
                AImoveRight = false;
                GLOBAL.activeStone.rigidbody.drag = 2f;
                yield return new WaitForSeconds(1f);
                GLOBAL.activeStone.rigidbody.drag = 0f;
            }
            // These are the defaults. Each later matching block overwrites them, so the last true
            // flag decides, and takeout forces replace the always-on button values.
            randomForce = 0.5f;
            throwForce = 3.2f;
            if (goForButton == true)
            {
                randomForce = 0f;
                throwForce = 3.4f;
            }
            if (goForDoubleButton == true)
            {
                randomForce = 0f;
                throwForce = 3.37f;
            }
            if (goForTakeout == true)
            {
                // For one second FixedUpdate slides the stone sideways toward
                // takeoutTargetPosition before the force is chosen.
                positionForTakeout = true;
                yield return new WaitForSeconds(1f);
                positionForTakeout = false;
                randomForce = 0f;
                throwForce = 3.8f;
            }
            if (goForDoubleTakeout == true)
            {
                positionForTakeout = true;
                yield return new WaitForSeconds(1f);
                positionForTakeout = false;
                randomForce = 0f;
                throwForce = 4.3f;
            }
            if (goMakeGuard == true)
            {
                randomForce = 0f;
                throwForce = 3.32f;
            }
        }
        if (specialStatus == "explosive")
        {
            // When the opponent holds the closest stone, the explosive is thrown hard and its
            // function is triggered at once; otherwise it is drawn in gently.
            if (!AI_closest)
            {
                randomForce = 0f;
                throwForce = 7f;
                gamePlayScript.ActivateStoneFunctionAI();
            }
            else
            {
                randomForce = 0f;
                throwForce = 3.37f;
            }
        }
        if (specialStatus == "love" || specialStatus == "wall")
        {
            randomForce = 0f;
            throwForce = 3.4f;
        }
        // FixedUpdate applies the forward force every physics step while AIshoot is set, 3 seconds
        // in total. The curl is set partway through.
        AIshoot = true;
        yield return new WaitForSeconds(2.5f);
        if (goAvoidGuardLeftCurl == true)
        {
            gamePlayScript.curlRotation = -2.5f;
        }
        else if (goAvoidGuardRightCurl == true)
        {
            gamePlayScript.curlRotation = 2.5f;
        }
        else if (goForTakeout == true || goForDoubleTakeout == true)
        {
            gamePlayScript.curlRotation = 0.25f;
        }
        else
        {
            gamePlayScript.curlRotation = -0.4f;
        }
        yield return new WaitForSeconds(0.5f);
        AIshoot = false;
        yield return new WaitForSeconds(2.5f);
        // If after the push the stone has still not reached z 0.5 and the AI is still the active
        // team, it is pushed again for three seconds.
        if ((bool)GLOBAL.activeStone && (!(GLOBAL.activeStone.transform.position.z >= 0.5f) && GLOBAL.activeTeam == "AI"))
        {
            AIshoot = true;
            yield return new WaitForSeconds(3f);
            AIshoot = false;
        }
    }

    public virtual void FixedUpdate()
    {
        // Nothing is applied unless the active stone still carries the ActiveStone tag.
        if ((bool)GLOBAL.activeStone && GLOBAL.activeStone.tag == "ActiveStone")
        {
            float strength = 1.32f * aiLevel;
            if (positionForTakeout == true)
            {
                // The stone moves at one unit per second in world space until its local x reaches
                // target x times aiLevel. For example, a target of -0.6 with aiLevel 1.2 stops at
                // -0.72.
                if (!(takeoutTargetPosition.x >= 0f))
                {
                    if (!(GLOBAL.activeStone.transform.localPosition.x <= takeoutTargetPosition.x * aiLevel))
                    {
                        GLOBAL.activeStone.transform.Translate(Vector3.left * Time.deltaTime, Space.World);
                    }
                }
                else if (!(GLOBAL.activeStone.transform.localPosition.x >= takeoutTargetPosition.x * aiLevel))
                {
                    GLOBAL.activeStone.transform.Translate(Vector3.right * Time.deltaTime, Space.World);
                }
            }
            if (AImoveLeft == true)
            {
                // The integer Random.Range excludes its upper bound, so the jitter is -1 or 0,
                // giving a force of 6 or 7 times strength.
                int leftJitter = UnityEngine.Random.Range(-1, 1);
                GLOBAL.activeStone.rigidbody.AddForce((-6 + leftJitter) * strength, 0f, 0f);
            }
            if (AImoveRight == true)
            {
                int rightJitter = UnityEngine.Random.Range(-1, 1);
                GLOBAL.activeStone.rigidbody.AddForce((6 + rightJitter) * strength, 0f, 0f);
            }
            if (AIshoot == true)
            {
                GLOBAL.activeStone.rigidbody.drag = 0f;
                if (GLOBAL.extraSizeWeight == true)
                {
                    // With extraSizeWeight the fixed factor 4 replaces strength, so aiLevel has no
                    // effect. A button shot gives 3.4 × 4 = 13.6 instead of 3.4 × 1.32 ≈ 4.49.
                    GLOBAL.activeStone.rigidbody.AddForce(0f, 0f, (throwForce + randomForce) * 4f);
                }
                else
                {
                    GLOBAL.activeStone.rigidbody.AddForce(0f, 0f, (throwForce + randomForce) * strength);
                }
            }
            // Once a love or wall stone is past z 40 and slower than 2 forward, its function
            // fires. Resetting specialStatus stops it from firing again on later steps.
            if ((specialStatus == "love" || specialStatus == "wall") && (bool)GLOBAL.activeStone && !(GLOBAL.activeStone.transform.position.z <= 40f) && !(GLOBAL.activeStone.rigidbody.velocity.z >= 2f))
            {
                GamePlayRUNWAY gamePlayScript = GetComponent("GamePlayRUNWAY") as GamePlayRUNWAY;
                gamePlayScript.ActivateStoneFunctionAI();
                specialStatus = "none";
            }
        }
    }
}
