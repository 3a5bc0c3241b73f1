/*
 * Reveals drawn balls one at a time during a draw, then re-sorts the main balls. Each show call
 * picks a sprite from the ball number and GameManager's current draw mode. In golden-balls mode it
 * uses a golden sprite when GoldenBallsFortunePreferenceManager's table marks that number golden.
 * Each show call then fires the Appear animator trigger. Sorting runs a coroutine that hides every
 * main ball, reassigns the sprites in ascending order and shows them again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DrawnBallsPanel : MonoBehaviour
{
    public Image[] DrawnMainBallImages;

    public Image DrawnPowerballImage;

    public Sprite[] MainBallSprites;

    public Sprite[] PowerballSprites;

    public Sprite[] GoldenBallSprites;

    public GoldenBallsFortunePreferenceManager GoldenBallsFortunePreferenceManager;

    public void ShowDrawnMainBall(int drawnBallIndex, int drawnBallNumber)
    {
        var gameManager = GameManager.Instance;

        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
        {
            // The golden tables are indexed by the ball number itself, while the sprite arrays use
            // number minus one.
            DrawnMainBallImages[drawnBallIndex].sprite = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[drawnBallNumber] ? GoldenBallSprites[drawnBallNumber - 1] : MainBallSprites[drawnBallNumber - 1];
        }
        else if (gameManager.DrawMode == DrawMode.LuckyNumbers)
        {
            // In any other mode the sprite is left unchanged, but the Appear trigger below still
            // fires.
            DrawnMainBallImages[drawnBallIndex].sprite = MainBallSprites[drawnBallNumber - 1];
        }

        DrawnMainBallImages[drawnBallIndex].GetComponent<Animator>().SetTrigger("Appear");
    }

    public void ShowDrawnThunderball(int drawnBallNumber)
    {
        var gameManager = GameManager.Instance;

        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
        {
            DrawnPowerballImage.sprite = GoldenBallsFortunePreferenceManager.PowerballIsGoldenBallTable[drawnBallNumber] ? GoldenBallSprites[drawnBallNumber - 1] : PowerballSprites[drawnBallNumber - 1];
        }
        else if (gameManager.DrawMode == DrawMode.LuckyNumbers)
        {
            DrawnPowerballImage.sprite = PowerballSprites[drawnBallNumber - 1];
        }

        DrawnPowerballImage.GetComponent<Animator>().SetTrigger("Appear");
    }

    /// <summary>
    /// Returns at once; the sorting runs over later frames on this MonoBehaviour.
    /// </summary>
    public void SortDrawnMainBallsInAscendingOrder(List<int> drawnMainBallNumbers)
    {
        StartCoroutine(SortDrawnMainBallsInAscendingOrderSequence(drawnMainBallNumbers));
    }

    private IEnumerator SortDrawnMainBallsInAscendingOrderSequence(List<int> drawnMainBallNumbers)
    {
        // Hides the balls one by one, 0.05 s apart, then waits 0.5 s before swapping the sprites.
        foreach (var drawnMainBallImage in DrawnMainBallImages)
        {
            drawnMainBallImage.GetComponent<Animator>().SetTrigger("Disappear");

            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.5f);

        var index = 0;

        var gameManager = GameManager.Instance;

        // Puts the sorted numbers on the images from first to last, so 23, 5, 41 become 5, 23, 41.
        // The list must not hold more numbers than there are images.
        foreach (var drawnMainBallNumber in drawnMainBallNumbers.OrderBy(x => x))
        {
            if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
            {
                DrawnMainBallImages[index].sprite = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[drawnMainBallNumber] ? GoldenBallSprites[drawnMainBallNumber - 1] : MainBallSprites[drawnMainBallNumber - 1];
            }
            else if (gameManager.DrawMode == DrawMode.LuckyNumbers)
            {
                DrawnMainBallImages[index].sprite = MainBallSprites[drawnMainBallNumber - 1];
            }

            index++;
        }

        foreach (var drawnMainBallImage in DrawnMainBallImages)
        {
            drawnMainBallImage.GetComponent<Animator>().SetTrigger("Appear");

            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.5f);
    }
}
