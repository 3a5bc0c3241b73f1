/*
 * Shows the golden-ball counts and the cost of a golden balls round, both read from
 * GoldenBallsFortunePreferenceManager. Start fills both texts once, and UpdateTexts repeats the
 * same two assignments, so it has to be called after the preferences change. The warning methods
 * only fire an animation.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 显示玩家本次玩法中投注金额的组件
/// </summary>
public class CostPanel : MonoBehaviour
{
    /// <summary>
    /// 显示主球中的金色号码球数量及强力球中的金色号码球数量的UI文本
    /// </summary>
    public Text GoldenBallCountText;

    /// <summary>
    /// 显示玩法投注金额的UI文本
    /// </summary>
    public Text CostText;

    /// <summary>
    /// 提供需要显示的内容
    /// </summary>
    public GoldenBallsFortunePreferenceManager GoldenBallsFortunePreferenceManager;

    private void Start()
    {
        // The counts are joined with a plus sign, so 6 golden main balls and 2 golden powerballs
        // show as "6+2".
        GoldenBallCountText.text = GoldenBallsFortunePreferenceManager.GetGoldenMainBallCount() + "+" + GoldenBallsFortunePreferenceManager.GetGoldenPowerballCount();
        // The "#,0" format groups thousands with the current culture's separator and prints a cost
        // of zero as "0".
        CostText.text = string.Format("{0:#,0}", GoldenBallsFortunePreferenceManager.GetCost());
    }

    /// <summary>
    /// 更新GoldenBallCountText和CostText的内容
    /// </summary>
    public void UpdateTexts()
    {
        GoldenBallCountText.text = GoldenBallsFortunePreferenceManager.GetGoldenMainBallCount() + "+" + GoldenBallsFortunePreferenceManager.GetGoldenPowerballCount();
        CostText.text = string.Format("{0:#,0}", GoldenBallsFortunePreferenceManager.GetCost());
    }

    /// <summary>
    /// 显示哪项数值有误，对当前玩法来说可能是幸运球数量方面
    /// 
    /// 碰撞UI动作
    /// </summary>
    public void ShowGoldenBallCountWarning()
    {
        // GetComponent returns null when no Animator is attached to the text, so each warning text
        // needs an Animator with a "Warning" trigger.
        GoldenBallCountText.GetComponent<Animator>().SetTrigger("Warning"); //触发GoldenBallCountText的Warning动画
    }

    /// <summary>
    /// 显示哪项数值有误，对当前玩法来说可能是金币数量方面
    /// 
    /// 碰撞UI动作
    /// </summary>
    public void ShowCostWarning()
    {
        CostText.GetComponent<Animator>().SetTrigger("Warning"); //触发CostText的Warning动画
    }
}
