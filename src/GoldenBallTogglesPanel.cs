/*
 * Binds the toggles to GoldenBallsFortunePreferenceManager's golden-ball tables. Start copies the
 * tables into the toggles. Any change then copies every toggle back into the tables and refreshes
 * the cost panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldenBallTogglesPanel : MonoBehaviour
{
    public Toggle[] MainBallGoldenToggles;

    public Toggle[] PowerballGoldenToggles;

    public GoldenBallsFortunePreferenceManager GoldenBallsFortunePreferenceManager;

    public CostPanel CostPanel;

    /// <summary>
    /// If the handler is wired to the toggles' value-changed events, setting isOn in Start calls
    /// it. This flag makes those calls do nothing, so half-loaded toggles never overwrite the
    /// tables.
    /// </summary>
    private bool isInitializing;

    private void Start()
    {
        isInitializing = true;

        for (var i = 0; i < MainBallGoldenToggles.Length; i++)
        {
            // Toggle i maps to ball number i + 1, because the tables are indexed by ball number.
            MainBallGoldenToggles[i].isOn = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[i + 1];
        }

        for (var i = 0; i < PowerballGoldenToggles.Length; i++)
        {
            PowerballGoldenToggles[i].isOn = GoldenBallsFortunePreferenceManager.PowerballIsGoldenBallTable[i + 1];
        }

        isInitializing = false;
    }

    public void OnBallGoldenTogglesValueChanged()
    {
        if (!isInitializing)
        {
            for (var i = 0; i < MainBallGoldenToggles.Length; i++)
            {
                GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[i + 1] = MainBallGoldenToggles[i].isOn;
            }

            for (var i = 0; i < PowerballGoldenToggles.Length; i++)
            {
                GoldenBallsFortunePreferenceManager.PowerballIsGoldenBallTable[i + 1] = PowerballGoldenToggles[i].isOn;
            }

            CostPanel.UpdateTexts();
        }
    }
}
