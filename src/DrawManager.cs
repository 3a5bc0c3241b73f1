/*
 * Runs one draw from start to end. StartDraw clears earlier results and starts a coroutine that
 * mixes both machines, moves the camera and then draws from the main machine. The machines report
 * back through OnMachineBallDrawn and OnMachineDrawEnded. The end of the main machine's draw
 * starts the powerball machine, and the end of that draw clears IsDrawing and passes control to
 * GameManager. In the golden and lucky modes each drawn ball also appears on the panel after a
 * short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawManager : MonoBehaviour
{
    private const float MainBallsStirrerSpeed = 2500f;
    private const float PowerballsStirrerSpeed = 2000f;

    public ManualCamera ManualCamera;
    public Machine MainBallsMachine;
    public Machine PowerballsMachine;
    public DrawnBallsPanel DrawnBallsPanel;

    public bool IsDrawing { get; private set; }
    public List<int> DrawnMainBallNumbers { get; private set; }
    public List<int> DrawnPowerballNumbers { get; private set; }

    private void Awake () {
        IsDrawing = false;
        DrawnMainBallNumbers = new List<int>();
        DrawnPowerballNumbers = new List<int>();
    }

    public void StartDraw () {
        // The flag blocks a second draw until the powerball machine reports its end.
        if (!IsDrawing) {
            DrawnMainBallNumbers.Clear();
            DrawnPowerballNumbers.Clear();
            StartCoroutine(DrawSequence());
            IsDrawing = true;
        }
    }

    private IEnumerator DrawSequence () {
        var gameManager = GameManager.Instance;

        ManualCamera.Target = ManualCameraTarget.Center;

        // In daily reward mode the main machine mixes at the slower powerball speed, and any other
        // mode leaves it still.
        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
            MainBallsMachine.StartMix(MainBallsStirrerSpeed);
        else if (gameManager.DrawMode == DrawMode.DailyReward)
            MainBallsMachine.StartMix(PowerballsStirrerSpeed);

        // The powerball machine mixes in every mode.
        PowerballsMachine.StartMix(PowerballsStirrerSpeed);

        // 8 s of mixing on the centre view and then 5 s on the main machine, so the first ball is
        // drawn 13 s after StartDraw.
        yield return new WaitForSeconds(8f);

        ManualCamera.Target = ManualCameraTarget.MainBallsMachine;

        yield return new WaitForSeconds(5f);

        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
            MainBallsMachine.StartDraw(5, MainBallsStirrerSpeed);
        else if (gameManager.DrawMode == DrawMode.DailyReward)
            MainBallsMachine.StartDraw(1, PowerballsStirrerSpeed);
    }

    public void OnMachineBallDrawn (Machine machine, Ball drawnBall) {
        if (machine == MainBallsMachine)
            DrawnMainBallNumbers.Add(drawnBall.Number);
        else if (machine == PowerballsMachine)
            DrawnPowerballNumbers.Add(drawnBall.Number);

        var gameManager = GameManager.Instance;
        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
            StartCoroutine(ShowDrawnBallUISequence(machine, drawnBall));
    }

    private IEnumerator ShowDrawnBallUISequence (Machine machine, Ball drawnBall) {
        yield return new WaitForSeconds(0.5f);

        DrawnBallsPanel.gameObject.SetActive(true);

        if (machine == MainBallsMachine)
            DrawnBallsPanel.ShowDrawnMainBall(DrawnMainBallNumbers.Count - 1, drawnBall.Number);
        else if (machine == PowerballsMachine)
            DrawnBallsPanel.ShowDrawnThunderball(drawnBall.Number);
    }

    public void OnMachineDrawEnded (Machine machine) {
        var gameManager = GameManager.Instance;
        if (machine == MainBallsMachine)
            StartCoroutine(SwitchToThunderballsMachineSequence());
        else if (machine == PowerballsMachine) {
            IsDrawing = false;
            gameManager.OnDrawEnded();
        }
    }

    private IEnumerator SwitchToThunderballsMachineSequence () {
        ManualCamera.Target = ManualCameraTarget.ThunderballMachine;
        // Gives the camera 5 s to reach the powerball machine before one ball is drawn.
        yield return new WaitForSeconds(5f);
        PowerballsMachine.StartDraw(1, PowerballsStirrerSpeed);
    }
}
