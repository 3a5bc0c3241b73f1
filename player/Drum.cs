// Stands in for Unity's physics inside one machine's drum: it decides which ball rolls into the
// machine's BallDetector and when the pusher takes it out.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While the rod is retracted to the bottom, the stirrer turns at low speed and the detector holds
/// no ball, one ball picked at random among this machine's active balls still in the drum rolls
/// into the detector. When the pusher pushes with a ball in the detector, that ball leaves it for
/// the exit, and stays out of the drum until BallsManager puts it back in its rack.
/// </summary>
public class Drum : MonoBehaviour
{
    public Machine Machine;

    /// <summary>
    /// This machine's balls, the usual ones and the daily-reward ones.
    /// </summary>
    public Ball[] Balls;

    public Vector3 ExitPosition;

    private float rodBottom;

    private void Awake()
    {
        rodBottom = Machine.Rod.transform.position.y;
    }

    private void FixedUpdate()
    {
        var detector = Machine.BallDetector;
        if (detector.Balls.Count > 0)
        {
            if (Machine.Pusher.Mode == PusherMode.Push)
            {
                var ball = detector.Balls[0];
                ball.transform.position = ExitPosition;
                detector.gameObject.SendMessage("OnTriggerExit", ball.GetComponent<Collider>());
            }
        }
        else if (Machine.Rod.Mode == RodMode.Retract && Machine.Rod.transform.position.y == rodBottom && Machine.Stirrer.Mode == StirrerMode.LowSpeed)
        {
            var ballsInDrum = new List<Ball>();
            foreach (var ball in Balls)
            {
                if (ball.gameObject.activeInHierarchy && !IsOut(ball))
                {
                    ballsInDrum.Add(ball);
                }
            }

            if (ballsInDrum.Count > 0)
            {
                var ball = ballsInDrum[UnityEngine.Random.Range(0, ballsInDrum.Count)];
                detector.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
            }
        }
    }

    private bool IsOut(Ball ball)
    {
        var position = ball.transform.position;
        return position.x == ExitPosition.x && position.y == ExitPosition.y && position.z == ExitPosition.z;
    }
}
