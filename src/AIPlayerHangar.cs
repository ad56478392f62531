/*
 * Drives a computer-controlled player in a curling-style game. CheckFieldAI scans every stone
 * tagged "InactiveStone", finds the one nearest HouseCenter, counts each team's stones inside a
 * narrow zone, sets one or more shot flags, then starts ShootStoneAI. ShootStoneAI spends the AI
 * bonus in arcade mode, asks GAMEPLAY for a new stone, and picks force values and timed flags.
 * FixedUpdate reads those shared fields every physics step and applies the forces to
 * GLOBAL.activeStone. The coroutine steers the shot only by setting fields and waiting, so
 * CheckFieldAI must run first to set the flags ShootStoneAI reads.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AIPlayerHangar : MonoBehaviour
{
  public GameObject GamePlayObject;

  public GameObject HouseCenter;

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

  private float aiLevel;

  public bool roundEnd;

  public bool specialStoneUsed;

  public string specialStatus;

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

  public AIPlayerHangar()
  {
    // An aiLevel of 1 leaves the strength and target scaling unchanged, and a specialStatus of
    // "none" means no special stone is in play.
    aiLevel = 1f;
    specialStatus = "none";
  }

  public virtual IEnumerator CheckFieldAI()
  {
    int randomSpecialStoneTEST;
    GameObject[] gos;
    GameObject closest;
    float distance;
    Vector3 position;
    int candidateCount;
    GameObject[] stones;
    int index;
    int zoneStoneCount;
    Vector3 diff;
    float curDistance;
    // ShootStoneAI sets roundEnd when it throws a last-turn special stone, so the next field check
    // pauses 2 seconds before clearing it.
    if (roundEnd == true)
    {
      yield return new WaitForSeconds(2f);
      roundEnd = false;
    }
    randomSpecialStoneTEST = UnityEngine.Random.Range(0, 2);
    print("special: " + randomSpecialStoneTEST);
    gos = GameObject.FindGameObjectsWithTag("InactiveStone");
    closest = null;
    distance = float.PositiveInfinity;
    position = HouseCenter.transform.position;
    index = 0;
    candidateCount = gos.Length;
    // Keeps the smallest squared distance. Squaring does not change the order and skips a square
    // root. Because the test is strict, the earlier stone in the array wins a tie.
    while (index < candidateCount)
    {
      diff = gos[index].transform.position - position;
      curDistance = diff.sqrMagnitude;
      if (!(curDistance >= distance))
      {
        closest = gos[index];
        distance = curDistance;
      }
      index = checked(index + 1);
    }
    // Clears every flag and count so choices from the previous turn cannot carry over.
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
    // With no inactive stones, closest stays null, AI_closest stays false and neither decision
    // block below runs.
    if ((bool)closest)
    {
      print(closest.name);
      StoneOwner otherStoneOwner = closest.GetComponent("StoneOwner") as StoneOwner;
      print("Stone: " + otherStoneOwner.stoneOwnerTeam);
      if (otherStoneOwner.stoneOwnerTeam == "AI")
        AI_closest = true;
      else
        AI_closest = false;
    }
    stones = GameObject.FindGameObjectsWithTag("InactiveStone");
    index = 0;
    zoneStoneCount = stones.Length;
    while (index < zoneStoneCount)
    {
      StoneOwner otherStoneOwner2 = stones[index].GetComponent("StoneOwner") as StoneOwner;
      if (otherStoneOwner2.stoneOwnerTeam != "AI")
      {
        // The zone is local x strictly between -1 and 1 with z below 31.2. A stone at x 0.5, z 30
        // counts, and one at x 1.0 does not. takeoutTargetPosition ends as the last opposing zone
        // stone in array order.
        if (!(stones[index].transform.localPosition.x >= 1f) && !(stones[index].transform.localPosition.x <= -1f) && !(stones[index].transform.localPosition.z >= 31.2f))
        {
          stonesInZoneCount = checked(stonesInZoneCount + 1);
          takeoutTargetPosition = stones[index].transform.localPosition;
        }
      }
      else if (!(stones[index].transform.localPosition.x >= 1f) && !(stones[index].transform.localPosition.x <= -1f) && !(stones[index].transform.localPosition.z >= 31.2f))
        AI_stonesInZoneCount = checked(AI_stonesInZoneCount + 1);
      index = checked(index + 1);
    }
    // goForButton is raised before any decision, so it stays true next to any other flag.
    // ShootStoneAI checks it first, and later flags overwrite its force values.
    goForButton = true;
    // The count conditions in each of the two blocks exclude one another, so each block adds at
    // most one flag to goForButton.
    if ((bool)closest && AI_closest == true)
    {
      if (AI_stonesInZoneCount == 1 && stonesInZoneCount == 0)
      {
        goMakeGuard = true;
        print("go make guard");
      }
      if (AI_stonesInZoneCount > 1 && stonesInZoneCount == 0)
      {
        goAvoidGuardLeftCurl = true;
        print("go for left curl");
      }
      if (AI_stonesInZoneCount == 0 && stonesInZoneCount != 0)
      {
        // A kinematic nearest stone gets a draw shot rather than a hit.
        if (closest.rigidbody.isKinematic == true)
        {
          goForDoubleButton = true;
          print("go for double button");
        }
        else
        {
          goForTakeout = true;
          print("go for takeout");
        }
      }
      if (AI_stonesInZoneCount != 0 && stonesInZoneCount != 0)
      {
        goAvoidGuardLeftCurl = true;
        print("go for left curl");
      }
      if (AI_stonesInZoneCount == 0 && stonesInZoneCount == 0)
      {
        goForDoubleButton = true;
        print("go for double button");
      }
    }
    if ((bool)closest && !AI_closest)
    {
      if (AI_stonesInZoneCount == 0 && stonesInZoneCount != 0)
      {
        if (closest.rigidbody.isKinematic == true)
        {
          goForDoubleButton = true;
          print("go for double button");
        }
        else
        {
          goForDoubleTakeout = true;
          // The double takeout aims at the nearest stone, not at the last zone stone counted.
          takeoutTargetPosition = closest.transform.localPosition;
          print("go for double takeout");
        }
      }
      if (AI_stonesInZoneCount != 0 && stonesInZoneCount == 0)
      {
        goForButton = true;
        print("go for button");
      }
      if (AI_stonesInZoneCount != 0 && stonesInZoneCount != 0)
      {
        goAvoidGuardRightCurl = true;
        print("go for right curl");
      }
      if (AI_stonesInZoneCount == 0 && stonesInZoneCount == 0)
      {
        // With no zone stones at all, a takeout is tried only when the nearest opposing stone has
        // |x| below 1, z below 84 and a non-kinematic rigidbody. Otherwise the AI draws.
        if (!(closest.transform.localPosition.x >= 1f) && !(closest.transform.localPosition.x <= -1f) && !(closest.transform.localPosition.z >= 84) && !closest.rigidbody.isKinematic)
        {
          goForTakeout = true;
          takeoutTargetPosition = closest.transform.localPosition;
          print("go for takeout");
        }
        else
        {
          goForButton = true;
          print("go for button");
        }
      }
    }
    // The shot runs as its own coroutine, and CheckFieldAI ends here.
    StartCoroutine_Auto(ShootStoneAI());
  }

  public virtual IEnumerator ShootStoneAI()
  {
    GAMEPLAY gamePlayScript;
    if (GLOBAL.arcadeModus == true)
    {
      // Spending order matters. With a bonus of 35, the first check leaves 5, safeRailGuards takes
      // it to 0, and lockFloorHatch does not fire. A bonus of 5 to 9 buys the rail guards, one of
      // 10 to 29 the hatch lock.
      if (GLOBAL.scoreBonusAI >= 30)
      {
        GLOBAL.scoreBonusAI = checked(GLOBAL.scoreBonusAI - 30);
        GLOBAL.extraSizeWeight = true;
      }
      if (GLOBAL.scoreBonusAI >= 5 && GLOBAL.scoreBonusAI < 10)
      {
        GLOBAL.scoreBonusAI = checked(GLOBAL.scoreBonusAI - 5);
        GLOBAL.safeRailGuards = true;
      }
      if (GLOBAL.scoreBonusAI >= 10 && GLOBAL.scoreBonusAI < 30)
      {
        GLOBAL.scoreBonusAI = checked(GLOBAL.scoreBonusAI - 10);
        GLOBAL.lockFloorHatch = true;
      }
    }
    gamePlayScript = GetComponent("GAMEPLAY") as GAMEPLAY;
    int randomSpecialStone;
    // Turn 0 in arcade mode throws a wall stone. The last turn of an end, for example turn 15 when
    // stonesPerEnd is 8, throws a random explosive or love stone if no special was used.
    if (GLOBAL.turns == 0 && GLOBAL.arcadeModus == true)
    {
      specialStatus = "wall";
      gamePlayScript.NewStone("wall");
      specialStoneUsed = true;
    }
    else if (GLOBAL.turns == checked(GLOBAL.stonesPerEnd * 2 - 1) && !specialStoneUsed && GLOBAL.arcadeModus == true)
    {
      roundEnd = true;
      randomSpecialStone = UnityEngine.Random.Range(0, 2);
      print("special: " + randomSpecialStone);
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
      gamePlayScript.NewStone("standard");
    // When the wall stone set specialStoneUsed, the last-turn branch above is skipped, a standard
    // stone is thrown, and the flag clears here.
    if (GLOBAL.turns == checked(GLOBAL.stonesPerEnd * 2 - 1) && specialStoneUsed == true)
      specialStoneUsed = false;
    yield return new WaitForSeconds(2f);
    // With easyAI, a random aiLevel between 0.9 and 1.1 scales both the push strength and the
    // takeout target x in FixedUpdate.
    if (GLOBAL.easyAI == true)
      aiLevel = UnityEngine.Random.Range(0.9f, 1.1f);
    else
      aiLevel = 1f;
    if (specialStatus == "none")
    {
      if (goAvoidGuardRightCurl == true)
      {
        // For 0.55 s FixedUpdate pushes the stone toward -x. Drag 2 then bleeds off the sideways
        // speed for 1 s before it returns to 0. The left-curl case below mirrors this toward +x.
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
      // Each later flag assigns both values, so the last true flag wins. With goForButton and
      // goForTakeout both true, the force is 3.8 plus 0.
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
        // For 1 s FixedUpdate slides the stone sideways toward the takeout target before the
        // throw.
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
      // When the opponent holds the nearest stone, the explosive stone is thrown hard at 7 and
      // armed. Otherwise it is drawn at 3.37.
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
    // AIshoot stays true for 3 s (2.5 s plus 0.5 s), and FixedUpdate adds forward force on every
    // physics step in that time. The curl is set 2.5 s in.
    AIshoot = true;
    yield return new WaitForSeconds(2.5f);
    if (goAvoidGuardLeftCurl == true)
      gamePlayScript.curlRotation = -1.5f;
    else if (goAvoidGuardRightCurl == true)
      gamePlayScript.curlRotation = 1.5f;
    else if (goForTakeout == true || goForDoubleTakeout == true)
      gamePlayScript.curlRotation = 0.25f;
    else
      gamePlayScript.curlRotation = -0.4f;
    yield return new WaitForSeconds(0.5f);
    AIshoot = false;
    yield return new WaitForSeconds(2.5f);
    // If, after 2.5 s, the stone still sits below z 0.5 and it is still the AI's turn, the forward
    // push repeats for 3 s.
    if ((bool)GLOBAL.activeStone && GLOBAL.activeStone.transform.position.z < 0.5f && GLOBAL.activeTeam == "AI")
    {
      AIshoot = true;
      yield return new WaitForSeconds(3f);
      AIshoot = false;
    }
  }

  public virtual void FixedUpdate()
  {
    int leftJitter;
    int rightJitter;
    // Forces apply only while a stone exists and carries the "ActiveStone" tag.
    if ((bool)GLOBAL.activeStone && GLOBAL.activeStone.tag == "ActiveStone")
    {
      // For example, an aiLevel of 1.1 gives a strength of 1.034.
      float strength = 0.94f * aiLevel;
      // Moves the stone 1 unit per second toward takeoutTargetPosition.x times aiLevel and stops
      // once it reaches that value. A target of x -0.6 at aiLevel 1 moves it left until x is -0.6
      // or less.
      if (positionForTakeout == true)
        if (!(takeoutTargetPosition.x >= 0f))
        {
          if (!(GLOBAL.activeStone.transform.localPosition.x <= takeoutTargetPosition.x * aiLevel))
            GLOBAL.activeStone.transform.Translate(Vector3.left * Time.deltaTime);
        }
        else if (!(GLOBAL.activeStone.transform.localPosition.x >= takeoutTargetPosition.x * aiLevel))
          GLOBAL.activeStone.transform.Translate(Vector3.right * Time.deltaTime);
      if (AImoveLeft == true)
      {
        // The integer Random.Range returns -1 or 0, so the push is -7 or -6 times strength. It is
        // never weaker than 6.
        leftJitter = UnityEngine.Random.Range(-1, 1);
        GLOBAL.activeStone.rigidbody.AddForce((-6 + leftJitter) * strength, 0f, 0f);
      }
      if (AImoveRight == true)
      {
        // Random.Range returns -1 or 0 here, so the push is 5 or 6 times strength.
        rightJitter = UnityEngine.Random.Range(-1, 1);
        GLOBAL.activeStone.rigidbody.AddForce((6 + rightJitter) * strength, 0f, 0f);
      }
      if (AIshoot == true)
      {
        GLOBAL.activeStone.rigidbody.drag = 0f;
        // extraSizeWeight triples the force and ignores aiLevel. A force of 3.4 becomes 10.2
        // instead of 3.196.
        if (GLOBAL.extraSizeWeight == true)
          GLOBAL.activeStone.rigidbody.AddForce(0f, 0f, (throwForce + randomForce) * 3f);
        else
          GLOBAL.activeStone.rigidbody.AddForce(0f, 0f, (throwForce + randomForce) * strength);
      }
      if (specialStatus == "love" || specialStatus == "wall")
      {
        if ((bool)GLOBAL.activeStone)
        {
          // The love or wall stone is triggered once it passes z 20 with forward speed below 2.
          // Resetting specialStatus to "none" keeps it from triggering again on later steps.
          if (!(GLOBAL.activeStone.transform.position.z <= 20f) && !(GLOBAL.activeStone.rigidbody.velocity.z >= 2f))
          {
            GAMEPLAY gamePlay = GetComponent("GAMEPLAY") as GAMEPLAY;
            gamePlay.ActivateStoneFunctionAI();
            specialStatus = "none";
          }
        }
      }
    }
  }

  public virtual void Main()
  {
  }
}
