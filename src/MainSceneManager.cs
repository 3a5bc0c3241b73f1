/*
 * Drives the main scene from GameManager's state machine. Button handlers play a sound and forward
 * the click to GameManager.Instance. GameManager then reports through events. OnGameStateChanged
 * first tears down the previous state's menus, balls and machines, then sets up the new state's
 * menus, cameras, draw and ad. Entering DrawResult starts DrawResultSequence, which pays prizes,
 * stores the draw record, shows the loaded interstitial and finally calls OnDrawResultEnded to
 * move on. A golden balls start request is answered through the Rejected event (warnings) or the
 * Accepted event (payment).
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// 主场景的GameObject管理器
/// 管理主场景中游戏物件及UI
/// </summary>
public class MainSceneManager : MonoBehaviour
{
    /// <summary>
    /// Each menu object is shown on entering its state and hidden on leaving it in
    /// OnGameStateChanged.
    /// </summary>
    public GameObject MainMenu;
    public GameObject GoldenBallsFortuneMenu;
    public GameObject DrawResultMenu;
    public GameObject DailyRewardDrawResultMenu;

    /// <summary>
    /// In MainMenu, Draw, DrawResult and DrawResultMenu, exactly one of these three cameras is left
    /// active.
    /// </summary>
    public GameObject IntroCamera;
    public ManualCamera ManualCamera;
    public GameObject DrawResultCamera;

    public DrawManager DrawManager;
    public BallsManager BallsManager;
    public Machine MainBallsMachine;
    public Machine PowerballsMachine;
    public GoldenBallsFortunePreferenceManager GoldenBallsFortunePreferenceManager;
    public DrawnBallsPanel DrawnBallsPanel;
    public CostPanel CostPanel;
    public CoinsHud CoinsHud;
    public CoinsManager CoinsManager;
    public DailyRewardAccessControlManager DailyRewardAccessControlManager;

    public GameObject DrawRecordsMenu;
    public DrawRecordsManager DrawRecordsManager;

    /// <summary>
    /// Indexed by the same position i as the prize type in the Enum.GetValues array, and used only
    /// for prize types that pay out.
    /// </summary>
    public GameObject[] GoldenBallsFortunePrizeEffecs;
    public GameObject GoldenBallsFortunePrizeTicketCountText;
    public GameObject GoldenBallsFortunePayoutText;

    /// <summary>
    /// Indexed by ball number minus one, so ball 1 uses element 0.
    /// </summary>
    public GameObject[] DailyRewardPrizeEffecs;
    public GameObject DailyRewardPayoutText;

    public FadableAudioSource BgmAudioSource;
    public AudioSource RewardAudioSource;
    public AudioSource CoinsGainAudioSource;
    public AudioSource ButtonBackAudioSource;
    public AudioSource ButtonConfirmAudioSource;
    public AudioSource ButtonDenyAudioSource;

    /// <summary>
    /// Replaced on every entry to the Draw state and shown at the end of DrawResultSequence.
    /// </summary>
    private InterstitialAd interstitial;

    private void Awake()
    {
        var gameManager = GameManager.Instance;
    }

    /// <summary>
    /// The handlers are attached in Start, so state changes raised before this point are not seen
    /// by this component.
    /// </summary>
    private void Start()
    {
        GameManager gameManager = GameManager.Instance;

        //订阅GameManager的事件
        gameManager.GameStateChanged += OnGameStateChanged;
        gameManager.GoldenBallsFortuneDrawRejected += OnGoldenBallsFortuneDrawRejected;
        gameManager.GoldenBallsFortuneDrawAccepted += OnGoldenBallsFortuneDrawAccepted;
        BgmAudioSource.FadeIn(1.0f);
    }

    /// <summary>
    /// 主菜单中的评分按钮点击事件
    /// </summary>
    public void OnMainMenuRateThisGameButtonClicked()
    {
        Application.OpenURL("market://details?id=com.CalleTec.GoldenLottery3DUSPowerball");
    }

    /// <summary>
    /// 主菜单中的金运球按钮点击事件
    /// </summary>
    public void OnMainMenuGoldenBallsFortuneButtonClicked()
    {
        // Plays the sound before notifying GameManager, so the click is heard even if the state
        // change hides this menu at once.
        ButtonConfirmAudioSource.Play();

        var game = GameManager.Instance;
        game.OnMainMenuGoldenBallsFortuneButtonClicked();
    }

    /// <summary>
    /// 主菜单中的每日奖励按钮点击事件
    /// </summary>
    public void OnMainMenuDailyRewardButtonClicked()
    {
        // Stores and saves the access date before the state change, so RefreshButton, called when
        // MainMenu is entered again, sees the new date.
        DailyRewardAccessControlManager.UpdateLastAccessDate();
        DailyRewardAccessControlManager.Save();

        ButtonConfirmAudioSource.Play();

        //通知GameManager
        GameManager game = GameManager.Instance;
        game.OnMainMenuDailyRewardButtonClicked();
    }

    /// <summary>
    /// 主菜单中的幸运数字按钮被点击事件
    /// 
    /// 产生一个幸运数字给玩家选择
    /// </summary>
    public void OnMainMenuLuckyNumbersButtonClicked()
    {
        ButtonConfirmAudioSource.Play();

        var game = GameManager.Instance;
        game.OnMainMenuLuckyNumbersButtonClicked();
    }

    /// <summary>
    /// 主菜单中的紀錄按鈕被點擊事件
    /// </summary>
    public void OnMainMenuRecordsButtonClicked()
    {
        ButtonConfirmAudioSource.Play();

        var game = GameManager.Instance;
        game.OnMainMenuRecordsButtonClicked();
    }

    /// <summary>
    /// 金运球菜单中的返回按钮点击事件
    /// </summary>
    public void OnGoldenBallsFortuneMenuBackButtonClicked()
    {
        // Saves the golden flags the player toggled in this menu before leaving it.
        GoldenBallsFortunePreferenceManager.Save();

        ButtonBackAudioSource.Play();

        GameManager gameManager = GameManager.Instance;
        gameManager.OnGoldenBallsFortuneMenuBackButtonClicked();
    }

    /// <summary>
    /// 金运球菜单中的金运球开始玩法按钮点击事件
    /// </summary>
    public void OnGoldenBallsFortuneMenuStartDrawButtonClicked()
    {
        // Saves first, then passes both checks to GameManager. The result comes back as
        // OnGoldenBallsFortuneDrawRejected or OnGoldenBallsFortuneDrawAccepted, which play the
        // deny or confirm sound, so no sound is played here.
        GoldenBallsFortunePreferenceManager.Save();

        bool isEnoughGoldenBalls = GoldenBallsFortunePreferenceManager.IsEnoughGoldenBalls();
        bool isEnoughCoins = CoinsManager.IsEnoughCoinsToPayForGoldenBallsFortune();

        //通知GameManager
        GameManager gameManager = GameManager.Instance;
        gameManager.OnGoldenBallsFortuneMenuStartDrawButtonClicked(isEnoughGoldenBalls, isEnoughCoins);
    }

    /// <summary>
    /// 中奖菜单中的返回按钮的点击事件
    /// </summary>
    public void OnDrawResultMenuBackButtonClicked()
    {
        ButtonBackAudioSource.Play();

        //通知GameManager
        GameManager gameManager = GameManager.Instance;
        gameManager.OnDrawResultMenuBackButtonClicked();
    }

    /// <summary>
    /// 中奖菜单中的再试一次按钮的点击事件
    /// </summary>
    public void OnDrawResultMenuTryAgainButtonClicked()
    {
        GameManager gameManager = GameManager.Instance;

        // Only golden balls mode checks coins here, and its sound is left to the accept or reject
        // handler. Other modes play the confirm sound directly and pass false.
        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
        {
            bool isEnoughCoins = CoinsManager.IsEnoughCoinsToPayForGoldenBallsFortune();
            gameManager.OnDrawResultMenuTryAgainButtonClicked(isEnoughCoins); //通知GameManager
        }
        else
        {
            ButtonConfirmAudioSource.Play();
            gameManager.OnDrawResultMenuTryAgainButtonClicked(false);
        }
    }

    /// <summary>
    /// 纪录菜单中的返回按钮被点击事件
    /// </summary>
    public void OnDrawRecordsMenuBackButtonClicked()
    {
        ButtonBackAudioSource.Play();

        //通知GameManager
        GameManager gameManager = GameManager.Instance;
        gameManager.OnDrawRecordsMenuBackButtonClicked();
    }

    /// <summary>
    /// GameManager的GameStateChanged事件的观察方法
    /// 监听GameManager的状态
    /// </summary>
    private void OnGameStateChanged(GameState prevGameState, GameState currentGameState)
    {
        // The exit switch runs before the entry switch. For example, going from DrawResultMenu to
        // Draw on "try again" first hides the result menus and resets the balls and both machines,
        // then starts the new draw.
        GameManager gameManager = GameManager.Instance;

        //状态结束时调用代码
        switch (prevGameState)
        {
            case GameState.MainMenu:
                {
                    MainMenu.SetActive(false);
                    break;
                }

            case GameState.GoldenBallsFortuneMenu:
                {
                    GoldenBallsFortuneMenu.SetActive(false);
                    // The cost panel is hidden on leaving both GoldenBallsFortuneMenu and
                    // DrawResultMenu. It is shown again only on entering GoldenBallsFortuneMenu,
                    // or DrawResultMenu in golden balls mode.
                    CostPanel.gameObject.SetActive(false);
                    break;
                }

            case GameState.Draw:
                {
                    // Daily reward draws skip the sort, because their result uses only the first
                    // main ball and the first powerball.
                    if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
                    {
                        //排序开出的主球
                        DrawnBallsPanel.SortDrawnMainBallsInAscendingOrder(DrawManager.DrawnMainBallNumbers);
                    }
                    break;
                }

            case GameState.DrawResult:
                {
                    break;
                }

            case GameState.DrawResultMenu:
                {
                    DrawResultMenu.SetActive(false);
                    DailyRewardDrawResultMenu.SetActive(false);
                    DrawnBallsPanel.gameObject.SetActive(false);
                    CostPanel.gameObject.SetActive(false);

                    if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
                    {
                        BallsManager.ResetMainBallsAndThunderballsBackToRack();
                    }
                    else if (gameManager.DrawMode == DrawMode.DailyReward)
                    {
                        // Undoes EnableDailyRewardBalls from the Draw entry and brings the normal
                        // balls back for the next draw.
                        BallsManager.ResetDailyRewardBallsBackToRack();
                        BallsManager.EnableMainBallsAndThunderballs();
                    }

                    MainBallsMachine.Reset();
                    PowerballsMachine.Reset();

                    break;
                }

            case GameState.DrawRecordsMenu:
                {
                    DrawRecordsMenu.SetActive(false);
                    break;
                }
        }

        //状态一开始时调用代码
        switch (currentGameState)
        {
            case GameState.MainMenu:
                {
                    MainMenu.SetActive(true);
                    DailyRewardAccessControlManager.RefreshButton();

                    IntroCamera.SetActive(true);
                    ManualCamera.gameObject.SetActive(false);
                    DrawResultCamera.SetActive(false);

                    // Restores the materials that
                    // SetMainBallAndThunderballMaterialsForGoldenBallsFortune may have changed
                    // when a golden balls draw began.
                    BallsManager.ResetMainBallAndThunderballMaterials();

                    //播放背景音乐
                    BgmAudioSource.FadeIn(1.0f);
                    break;
                }

            case GameState.GoldenBallsFortuneMenu:
                {
                    GoldenBallsFortuneMenu.SetActive(true);
                    CostPanel.gameObject.SetActive(true);
                    break;
                }

            case GameState.Draw:
                {
                    IntroCamera.SetActive(false);

                    // Resets the manual camera before enabling it, so each draw starts from the
                    // same view.
                    ManualCamera.Reset();
                    ManualCamera.gameObject.SetActive(true);

                    DrawResultCamera.SetActive(false);

                    if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
                    {
                        BallsManager.SetMainBallAndThunderballMaterialsForGoldenBallsFortune();
                    }
                    else if (gameManager.DrawMode == DrawMode.DailyReward)
                    {
                        BallsManager.EnableDailyRewardBalls();
                    }

                    //开始抽奖
                    DrawManager.StartDraw();

                    //淡出背景音乐
                    BgmAudioSource.FadeOut(1.0f);

                    #region Ads

                    //抽奖开始加載廣告 確保顯示得出來
                    string adUnitId = "YOUR_AD_UNIT_ID";

                    //消毀舊的Ad
                    if (interstitial != null)
                    {
                        // The previous ad is destroyed before a new one is made, so only one
                        // interstitial is held.
                        interstitial.Destroy();
                    }

                    //創建Ad
                    interstitial = new InterstitialAd(adUnitId);
                    // The request names two test devices. Loading at draw start leaves the whole
                    // draw as time to load before DrawResultSequence checks IsLoaded.
                    AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID_1").AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();

                    //開始加載Ad
                    interstitial.LoadAd(request);
                    #endregion

                    break;
                }

            case GameState.DrawResult:
                {
                    IntroCamera.SetActive(false);
                    ManualCamera.gameObject.SetActive(false);
                    DrawResultCamera.SetActive(true);
                    //播放BGM
                    BgmAudioSource.FadeIn(1.0f);

                    // The sequence runs as a coroutine on this component, so disabling this
                    // GameObject would stop it before OnDrawResultEnded is reached.
                    StartCoroutine(DrawResultSequence());

                    break;
                }

            case GameState.DrawResultMenu:
                {
                    if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
                    {
                        DrawResultMenu.SetActive(true);
                    }
                    else if (gameManager.DrawMode == DrawMode.DailyReward)
                    {
                        DailyRewardDrawResultMenu.SetActive(true);
                    }

                    // Only golden balls mode has a cost to show on the result screen.
                    if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
                    {
                        CostPanel.gameObject.SetActive(true);
                    }

                    IntroCamera.SetActive(false);
                    ManualCamera.gameObject.SetActive(false);
                    DrawResultCamera.SetActive(true);

                    break;
                }

            case GameState.DrawRecordsMenu:
                {
                    DrawRecordsMenu.SetActive(true);
                    break;
                }
        }
    }

    /// <summary>
    /// 中奖处理流程
    /// </summary>
    private IEnumerator DrawResultSequence()
    {
        // Golden balls mode pays every winning prize type and records the draw. Lucky numbers mode
        // only records the draw. Daily reward mode pays for two drawn balls. All three modes then
        // stop the music, show the ad if it is loaded, and hand control back to GameManager.
        GameManager gameManager = GameManager.Instance;

        //先延迟数秒给玩家认识抽中的彩球
        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune || gameManager.DrawMode == DrawMode.LuckyNumbers)
        {
            // Daily reward goes straight to its payout without this pause.
            yield return new WaitForSeconds(2.0f);
        }

        if (gameManager.DrawMode == DrawMode.GoldenBallsFortune)
        {
            //主球中的金色号码球数量
            int pickedGoldenMainBallCount = GoldenBallsFortunePreferenceManager.GetGoldenMainBallCount();

            //强力球中的金色号码球数量
            int pickedGoldenThunderballCount = GoldenBallsFortunePreferenceManager.GetGoldenPowerballCount();

            //开出的主球中的金色号码球数量
            int matchedGoldenMainBallCount = DrawManager.DrawnMainBallNumbers.Count((x) =>
            {
                // The dictionary indexer throws for a number outside 1 to 69, so drawn numbers
                // must stay in that range.
                return GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[x];
            });

            //开出的强力球中的金色号码球数量
            int matchedGoldenThunderballCount = DrawManager.DrawnPowerballNumbers.Count((x) =>
            {
                return GoldenBallsFortunePreferenceManager.PowerballIsGoldenBallTable[x];
            });

            //计算总奖金收益
            long totalPrizePayout = 0L;

            // Enum.GetValues returns the values in ascending order of their underlying numbers, so
            // the reverse loop visits the highest-valued prize type first.
            GoldenBallsFortunePrizeType[] prizeTypes = Enum.GetValues(typeof(GoldenBallsFortunePrizeType)) as GoldenBallsFortunePrizeType[];

            //从DoubleZeroPrize开始检查
            for (int i = prizeTypes.Length - 1; i >= 0; --i)
            {
                GoldenBallsFortunePrizeType prizeType = prizeTypes[i];

                long payoutPerTicket;
                long prizeTicketCount;

                //计算奖金收益
                long prizePayout = GoldenBallsFortunePayoutHelper.GetPrizePayout(
                    prizeType,
                    pickedGoldenMainBallCount,
                    pickedGoldenThunderballCount,
                    matchedGoldenMainBallCount,
                    matchedGoldenThunderballCount,
                    out payoutPerTicket,
                    out prizeTicketCount
                    );

                // Each paying prize type plays for 1 + 0.75 + 0.75 + 1.5 + 1 = 5 seconds, so two
                // winning types add 10 seconds before the ad.
                if (prizePayout > 0L)
                {
                    //播放特效
                    GoldenBallsFortunePrizeEffecs[i].SetActive(true);

                    //SFX
                    RewardAudioSource.Play();

                    yield return new WaitForSeconds(1.0f);

                    //奖金注数，单注奖金金额及总奖金金额
                    GoldenBallsFortunePrizeTicketCountText.GetComponent<Text>().text = string.Format("{0} x {1}", string.Format("{0:#,0}", payoutPerTicket), prizeTicketCount); //金额显示单位
                    GoldenBallsFortunePrizeTicketCountText.SetActive(true);

                    yield return new WaitForSeconds(0.75f);

                    GoldenBallsFortunePayoutText.GetComponent<Text>().text = string.Format("{0:#,0}", prizePayout); //金额显示单位
                    GoldenBallsFortunePayoutText.SetActive(true);

                    yield return new WaitForSeconds(0.75f);

                    //增加奖金金额
                    CoinsManager.Deposit(prizePayout);
                    // The HUD animates from the number it currently shows to the new balance,
                    // which Deposit has just updated.
                    CoinsHud.UpdateTexts();
                    CoinsGainAudioSource.Play();

                    yield return new WaitForSeconds(1.5f);

                    //关闭特效
                    GoldenBallsFortunePrizeEffecs[i].GetComponent<Animator>().SetTrigger("Disappear");
                    GoldenBallsFortunePrizeTicketCountText.GetComponent<Animator>().SetTrigger("Disappear");
                    GoldenBallsFortunePayoutText.GetComponent<Animator>().SetTrigger("Disappear");

                    yield return new WaitForSeconds(1.0f);

                    GoldenBallsFortunePrizeEffecs[i].SetActive(false);
                    GoldenBallsFortunePrizeTicketCountText.SetActive(false);
                    GoldenBallsFortunePayoutText.SetActive(false);

                    //累加到总奖金收益
                    totalPrizePayout += prizePayout;
                }
            }

            // Coins are saved once after all prizes are paid, not after each deposit.
            CoinsManager.Save();

            //计算玩家在金运球玩法中投注的金币
            long cost = GoldenBallsFortunePreferenceManager.GetCost();

            //计算玩家在该次玩法的纯收益
            long netGain = totalPrizePayout - cost;

            //加入新的抽奖记录
            {
                DrawRecordsManager.DrawRecord drawRecord = new DrawRecordsManager.DrawRecord();

                // A sorted copy is used, so DrawManager's own list keeps its order. The record
                // reads five main numbers and one powerball, so both lists must have at least that
                // many.
                int[] sortedDrawnMainBallNumbers = DrawManager.DrawnMainBallNumbers.OrderBy((x) => x).ToArray();

                //主球按升序排列
                drawRecord.DrawnMainBalls = new DrawRecordsManager.DrawnBall[]
                {
                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[0],
                        IsGolden = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[sortedDrawnMainBallNumbers[0]]
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[1],
                        IsGolden = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[sortedDrawnMainBallNumbers[1]]
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[2],
                        IsGolden = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[sortedDrawnMainBallNumbers[2]]
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[3],
                        IsGolden = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[sortedDrawnMainBallNumbers[3]]
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[4],
                        IsGolden = GoldenBallsFortunePreferenceManager.MainBallIsGoldenBallTable[sortedDrawnMainBallNumbers[4]]
                    },
                };

                //強力球
                drawRecord.DrawnPowerballs = new DrawRecordsManager.DrawnBall[]
                {
                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = DrawManager.DrawnPowerballNumbers[0],
                        IsGolden = GoldenBallsFortunePreferenceManager.PowerballIsGoldenBallTable[DrawManager.DrawnPowerballNumbers[0]]
                    }
                };

                //玩法類別
                drawRecord.IsGoldenBallsFortuneDraw = true;

                //幸运球數量
                drawRecord.PickedGoldenMainBallCount = GoldenBallsFortunePreferenceManager.GetGoldenMainBallCount();
                // Recomputed from the tables, so these are the counts at the moment the draw ends.
                drawRecord.PickedGoldenPowerballCount = GoldenBallsFortunePreferenceManager.GetGoldenPowerballCount();

                //玩家在该次玩法的总纯收益
                drawRecord.NetCoinsGain = netGain;

                // The record is appended and saved right away.
                DrawRecordsManager.DrawRecords.Add(drawRecord);

                //保存变更
                DrawRecordsManager.Save();
            }
        }
        else if (gameManager.DrawMode == DrawMode.LuckyNumbers)
        {
            //加入新的抽奖记录
            {
                // Lucky numbers records leave IsGolden, the counts and the net gain unset, because
                // no coins are involved.
                DrawRecordsManager.DrawRecord drawRecord = new DrawRecordsManager.DrawRecord();

                int[] sortedDrawnMainBallNumbers = DrawManager.DrawnMainBallNumbers.OrderBy((x) => x).ToArray();

                //主球按升序排列
                drawRecord.DrawnMainBalls = new DrawRecordsManager.DrawnBall[]
                {
                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[0],
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[1],
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[2],
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[3],
                    },

                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = sortedDrawnMainBallNumbers[4],
                    },
                };

                //強力球
                drawRecord.DrawnPowerballs = new DrawRecordsManager.DrawnBall[]
                {
                    new DrawRecordsManager.DrawnBall()
                    {
                        Number = DrawManager.DrawnPowerballNumbers[0],
                    }
                };

                //玩法類別
                drawRecord.IsGoldenBallsFortuneDraw = false;

                DrawRecordsManager.DrawRecords.Add(drawRecord);

                //保存变更
                DrawRecordsManager.Save();
            }
        }
        else if (gameManager.DrawMode == DrawMode.DailyReward)
        {
            // Only the first main ball and the first powerball count for the daily reward, and
            // each one is paid in turn.
            int[] drawnDailyRewardBallNumbers = new int[]
            {
                DrawManager.DrawnMainBallNumbers[0],
                DrawManager.DrawnPowerballNumbers[0]
            };

            foreach (int ballNumber in drawnDailyRewardBallNumbers)
            {
                long prizePayout = 0L;

                // Ball 1 pays 1000, ball 2 pays 500 and ball 3 pays 300. Any other number keeps a
                // payout of 0 but still plays its effect at index number minus one.
                switch (ballNumber)
                {
                    case 1:
                        {
                            prizePayout = 1000L;
                            break;
                        }
                    case 2:
                        {
                            prizePayout = 500L;
                            break;
                        }
                    case 3:
                        {
                            prizePayout = 300L;
                            break;
                        }
                }

                //播放特效
                DailyRewardPrizeEffecs[ballNumber - 1].SetActive(true);

                //SFX
                RewardAudioSource.Play();

                yield return new WaitForSeconds(1.0f);

                DailyRewardPayoutText.GetComponent<Text>().text = string.Format("{0:#,0}", prizePayout); //金额显示单位
                DailyRewardPayoutText.SetActive(true);

                // Each daily reward ball takes 1 + 1.5 + 1.5 + 1 = 5 seconds, or 10 seconds for
                // both.
                yield return new WaitForSeconds(1.5f);

                //增加奖金金额
                CoinsManager.Deposit(prizePayout);
                CoinsHud.UpdateTexts();
                CoinsGainAudioSource.Play();

                yield return new WaitForSeconds(1.5f);

                //关闭特效
                DailyRewardPrizeEffecs[ballNumber - 1].GetComponent<Animator>().SetTrigger("Disappear");
                DailyRewardPayoutText.GetComponent<Animator>().SetTrigger("Disappear");

                yield return new WaitForSeconds(1.0f);

                DailyRewardPrizeEffecs[ballNumber - 1].SetActive(false);
                DailyRewardPayoutText.SetActive(false);
            }

            // Saved once, after both balls have been paid.
            CoinsManager.Save();
        }

        // The music is stopped before the ad is shown. Entering MainMenu fades it back in.
        BgmAudioSource.Stop();

        //展示廣告
        if (interstitial.IsLoaded())
        {
            // If the ad has not finished loading, it is skipped without waiting.
            interstitial.Show();
        }

        //通知GameManager
        gameManager.OnDrawResultEnded();
    }

    /// <summary>
    /// GameManager的GoldenBallsFortuneDrawRejected事件的观察方法
    /// 监听GameManager请求开始金运球抽奖，但是检查后不符合开始抽奖条件。
    /// </summary>
    private void OnGoldenBallsFortuneDrawRejected(bool isEnoughGoldenBalls, bool isEnoughCoins)
    {
        //显示警告
        if (!isEnoughGoldenBalls)
        {
            // Both warnings can fire on one rejection. A coin shortage animates both the HUD
            // balance and the cost text.
            CostPanel.ShowGoldenBallCountWarning();
        }

        //显示警告
        if (!isEnoughCoins)
        {
            CoinsHud.ShowWarning();
            CostPanel.ShowCostWarning();
        }

        ButtonDenyAudioSource.Play();
    }

    /// <summary>
    /// GameManager的GoldenBallsFortuneDrawAccepted事件的观察方法
    /// 监听GameManager请求开始金运球抽奖，并且检查后符合开始抽奖条件。
    /// </summary>
    private void OnGoldenBallsFortuneDrawAccepted(object sender, EventArgs e)
    {
        // The payment comes before UpdateTexts, because the HUD animation reads CoinsManager.Coins
        // when it starts and would otherwise show the old balance.
        CoinsManager.PayForGoldenBallsFortune();
        CoinsManager.Save();
        CoinsHud.UpdateTexts();
        ButtonConfirmAudioSource.Play();
    }
}
