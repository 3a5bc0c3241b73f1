using System;
using System.Collections;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 显示玩家拥有的金币数量的组件
/// </summary>
public class CoinsHud : MonoBehaviour
{
    /// <summary>
    /// 显示玩家拥有的金币数量的UI文本
    /// </summary>
    public Text CoinsText;

    /// <summary>
    /// 提供玩家拥有的金币数量
    /// </summary>
    public CoinsManager CoinsManager;

    private void Start()
    {
        CoinsText.text = string.Format("{0:#,0}", CoinsManager.Coins);
    }

    /// <summary>
    /// 更新CoinsText的内容
    /// </summary>
    public void UpdateTexts()
    {
        // A running count-up is stopped first so two animations never write the text at once; the
        // new one starts from whatever value is shown.
        if (updateCoinsTextSequence != null)
        {
            StopCoroutine(updateCoinsTextSequence);
        }

        updateCoinsTextSequence = StartCoroutine(UpdateCoinsTextSequence());
    }

    private Coroutine updateCoinsTextSequence;

    /// <summary>
    /// 实现CoinsText从一个值逐渐变化到另一个值
    /// </summary>
    private IEnumerator UpdateCoinsTextSequence()
    {
        // The start value is parsed back from the shown text with the culture's thousands separator,
        // so the text must always hold a number in the {0:#,0} format.
        long startCoins = long.Parse(CoinsText.text, NumberStyles.AllowThousands);
        long coins = CoinsManager.Coins;

        float elapsedDuration = 0.0f;
        float animationDuration = 0.5f;

        while (elapsedDuration < animationDuration)
        {
            // A linear step from start to target; for example, 1,000 to 2,000 at 0.25s of 0.5s
            // shows 1,500.
            long currentCoins = (long)(startCoins + ((coins - startCoins) * (elapsedDuration / animationDuration)));

            CoinsText.text = string.Format("{0:#,0}", currentCoins);

            yield return new WaitForEndOfFrame();

            elapsedDuration += Time.deltaTime;
        }

        // The exact final value is written at the end, because the loop stops before reaching the
        // full duration.
        CoinsText.text = string.Format("{0:#,0}", coins);
    }

    /// <summary>
    /// 显示哪项数值有误，对当前玩法来说可能是金币数量方面
    /// 
    /// 碰撞UI动作
    /// </summary>
    public void ShowWarning()
    {
        CoinsText.GetComponent<Animator>().SetTrigger("Warning"); //触发CoinText的Warning动画
    }
}
