/*
 * Fills one row of the draw history list from a DrawRecordsManager.DrawRecord. It sets the row
 * number and the drawn main balls and powerball. For golden-ball draws only, it also shows a panel
 * with the golden ball counts and the net coin gain. DrawRecordsPanel creates each row and calls
 * ApplyDrawRecord on it.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class DrawRecordEntry : MonoBehaviour
{
    public Text DrawRecordNumberText;

    public GameObject GoldenBallsFortuneInfoPanel;

    public Text GoldenBallsFortuneInfoPanelGoldenBallCountText;

    public Text GoldenBallsFortuneInfoPanelNetGainText;

    public Image[] DrawnMainBallImages;

    public Image DrawnPowerballImage;

    /// <summary>
    /// Each sprite array is indexed by ball number minus one, so ball 1 uses element 0.
    /// </summary>
    public Sprite[] MainBallSprites;

    public Sprite[] PowerballSprites;

    public Sprite[] GoldenBallSprites;

    public void ApplyDrawRecord(int drawRecordNumber, DrawRecordsManager.DrawRecord drawRecord)
    {
        DrawRecordNumberText.text = "#" + drawRecordNumber;

        if (drawRecord.IsGoldenBallsFortuneDraw)
        {
            GoldenBallsFortuneInfoPanel.SetActive(true);

            // Shows text such as "3+1": the golden main balls picked, then the golden powerballs
            // picked.
            GoldenBallsFortuneInfoPanelGoldenBallCountText.text = drawRecord.PickedGoldenMainBallCount + "+" + drawRecord.PickedGoldenPowerballCount;
            // Adds a plus only to positive gains and groups thousands, so 1500 shows as +1,500.
            // Negative values keep their own minus sign, and zero shows as 0.
            GoldenBallsFortuneInfoPanelNetGainText.text = (drawRecord.NetCoinsGain > 0 ? "+" : string.Empty) + string.Format("{0:#,0}", drawRecord.NetCoinsGain);

            // DrawnMainBallImages needs at least as many images as there are drawn main balls, or
            // this indexing fails.
            for (var drawnMainBallIndex = 0; drawnMainBallIndex < drawRecord.DrawnMainBalls.Length; drawnMainBallIndex++)
            {
                var drawnMainBall = drawRecord.DrawnMainBalls[drawnMainBallIndex];
                DrawnMainBallImages[drawnMainBallIndex].sprite = drawnMainBall.IsGolden ? GoldenBallSprites[drawnMainBall.Number - 1] : MainBallSprites[drawnMainBall.Number - 1];
            }

            // Only the first drawn powerball is shown.
            var drawnPowerball = drawRecord.DrawnPowerballs[0];
            DrawnPowerballImage.sprite = drawnPowerball.IsGolden ? GoldenBallSprites[drawnPowerball.Number - 1] : PowerballSprites[drawnPowerball.Number - 1];          
        }
        else
        {
            GoldenBallsFortuneInfoPanel.SetActive(false);

            for (var drawnMainBallIndex = 0; drawnMainBallIndex < drawRecord.DrawnMainBalls.Length; drawnMainBallIndex++)
            {
                var drawnMainBall = drawRecord.DrawnMainBalls[drawnMainBallIndex];
                DrawnMainBallImages[drawnMainBallIndex].sprite = MainBallSprites[drawnMainBall.Number - 1];
            }

            var drawnPowerball = drawRecord.DrawnPowerballs[0];
            DrawnPowerballImage.sprite = PowerballSprites[drawnPowerball.Number - 1];
        }
    }
}
