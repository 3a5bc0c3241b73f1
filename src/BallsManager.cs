/*
 * Keeps three groups of balls (main, powerball and daily reward), records where each ball starts
 * during Awake, and later puts balls back there with no rotation or motion. It also picks
 * materials for main balls and powerballs from the golden-ball tables and switches which groups
 * are active. The reset methods index the position lists by ball index, so they rely on Awake
 * having run on the same arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallsManager : MonoBehaviour
{
    public GameObject MainBallsGameObject;
    public Ball[] MainBalls;

    public GameObject PowerballsGameObject;
    public Ball[] Powerballs;

    public GameObject DailyRewardBallsGameObject;
    public Ball[] DailyRewardBalls;

    public Material[] MainBallMaterials;
    public Material[] PowerballMaterials;
    public Material[] GoldenBallMaterials;

    public GoldenBallsFortunePreferenceManager GoldenBallsFortunePreferenceManager;

    /// <summary>
    /// Filled in Awake in the same order as MainBalls, so entry i is ball i's start position; the
    /// other two lists follow their own arrays the same way.
    /// </summary>
    private List<Vector3> mainBallOrigPositions = new List<Vector3>();
    private List<Vector3> powerballOrigPositions = new List<Vector3>();
    private List<Vector3> dailyRewardBallOrigPositions = new List<Vector3>();

    private void Awake () {
        foreach (Ball mainBall in MainBalls)
            mainBallOrigPositions.Add(mainBall.transform.position);

        foreach (Ball powerball in Powerballs)
            powerballOrigPositions.Add(powerball.transform.position);

        foreach (Ball dailyRewardBall in DailyRewardBalls)
            dailyRewardBallOrigPositions.Add(dailyRewardBall.transform.position);
    }

    public void ResetMainBallsAndThunderballsBackToRack () {
        for (int i = 0; i < MainBalls.Length; i++) {
            Ball mainBall = MainBalls[i];
            // Uses the position captured in Awake, so MainBalls must not have changed length since
            // then.
            mainBall.transform.position = mainBallOrigPositions[i];
            mainBall.transform.rotation = Quaternion.identity;
            Rigidbody body = mainBall.GetComponent<Rigidbody>();
            // Zeroing both velocities stops a ball from carrying momentum from the previous draw
            // back into the rack.
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
        }

        for (int i = 0; i < Powerballs.Length; i++) {
            Ball powerball = Powerballs[i];
            powerball.transform.position = powerballOrigPositions[i];
            powerball.transform.rotation = Quaternion.identity;
            Rigidbody body = powerball.GetComponent<Rigidbody>();
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
        }
    }

    public void ResetDailyRewardBallsBackToRack () {
        for (int i = 0; i < DailyRewardBalls.Length; i++) {
            Ball dailyRewardBall = DailyRewardBalls[i];
            dailyRewardBall.transform.position = dailyRewardBallOrigPositions[i];
            dailyRewardBall.transform.rotation = Quaternion.identity;
            Rigidbody body = dailyRewardBall.GetComponent<Rigidbody>();
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
        }
    }

    public void SetMainBallAndThunderballMaterialsForGoldenBallsFortune () {
        for (int i = 0; i < MainBalls.Length; i++)
            MainBalls[i].GetComponent<MeshRenderer>().material = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[i + 1] ? GoldenBallMaterials[i] : MainBallMaterials[i];

        for (int i = 0; i < Powerballs.Length; i++)
            Powerballs[i].GetComponent<MeshRenderer>().material = GoldenBallsFortunePreferenceManager.PowerballIsGoldenBallTable[i + 1] ? GoldenBallMaterials[i] : PowerballMaterials[i];
    }

    public void ResetMainBallAndThunderballMaterials () {
        for (int i = 0; i < MainBalls.Length; i++)
            MainBalls[i].GetComponent<MeshRenderer>().material = MainBallMaterials[i];

        for (int i = 0; i < Powerballs.Length; i++)
            Powerballs[i].GetComponent<MeshRenderer>().material = PowerballMaterials[i];
    }

    public void EnableMainBallsAndThunderballs () {
        MainBallsGameObject.SetActive(true);
        PowerballsGameObject.SetActive(true);
        // Turning on the main balls and powerballs always turns the daily reward balls off, and
        // EnableDailyRewardBalls does the reverse.
        DailyRewardBallsGameObject.SetActive(false);
    }

    public void EnableDailyRewardBalls () {
        MainBallsGameObject.SetActive(false);
        PowerballsGameObject.SetActive(false);
        DailyRewardBallsGameObject.SetActive(true);
    }
}
