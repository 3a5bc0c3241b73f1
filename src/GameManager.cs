using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using System;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public static GameManager Instance {
        get {
            // Create the instance if it is null.
            if (instance == null) {
                var go = new GameObject();
                go.name = "GameManager";
                instance = go.AddComponent<GameManager>();
                DontDestroyOnLoad(instance);
            }
            return instance;
        }
    }

    private GameState gameState;
    public GameState GameState {
        get {
            return gameState;
        }
        set {
            var prevGameState = gameState;
            gameState = value;
            if (prevGameState != gameState && GameStateChanged != null)
                GameStateChanged(prevGameState, gameState);
        }
    }

    public DrawMode DrawMode { get; private set; }

    public delegate void GameStateChangedEventHandler (GameState prevGameState, GameState currentGameState);
    public event GameStateChangedEventHandler GameStateChanged;
    
    public delegate void GoldenBallsFortuneDrawRejectedEventHandler (bool isEnoughGoldenBalls, bool isEnoughCoins);
    public event GoldenBallsFortuneDrawRejectedEventHandler GoldenBallsFortuneDrawRejected;

    public event EventHandler GoldenBallsFortuneDrawAccepted;

    private void Awake () {
        instance = this;
        DontDestroyOnLoad(this);

        #if UNITY_ANDROID || UNITY_IOS
        Application.targetFrameRate = 60;
        #elif UNITY_EDITOR || UNITY_STANDALONE
        Application.targetFrameRate = 60;
        #endif

        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);

        GameState = GameState.MainMenu;

        #if UNITY_ANDROID
        string appId = "YOUR_ADMOB_APP_ID";
        #elif UNITY_IPHONE
        string appId = "unexpected_platform";
        #else
        string appId = "unexpected_platform";
        #endif

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
    }

    private void Update () {
    }

    public void LoadMainScene () {
        SceneManager.LoadScene("Main");
    }

    public void OnMainMenuGoldenBallsFortuneButtonClicked () {
        GameState = GameState.GoldenBallsFortuneMenu;
    }

    public void OnMainMenuDailyRewardButtonClicked () {
        DrawMode = DrawMode.DailyReward;
        GameState = GameState.Draw;
    }

    public void OnMainMenuLuckyNumbersButtonClicked () {
        DrawMode = DrawMode.LuckyNumbers;
        GameState = GameState.Draw;
    }

    public void OnMainMenuRecordsButtonClicked () {
        GameState = GameState.DrawRecordsMenu;
    }

    public void OnGoldenBallsFortuneMenuBackButtonClicked () {
        GameState = GameState.MainMenu;
    }

    public void OnGoldenBallsFortuneMenuStartDrawButtonClicked (bool isEnoughGoldenBalls, bool isEnoughCoins) {
        if (isEnoughGoldenBalls && isEnoughCoins) {
            DrawMode = DrawMode.GoldenBallsFortune;

            if (GoldenBallsFortuneDrawAccepted != null)
                GoldenBallsFortuneDrawAccepted(this, EventArgs.Empty);

            GameState = GameState.Draw;
        } else {
            if (GoldenBallsFortuneDrawRejected != null)
                GoldenBallsFortuneDrawRejected(isEnoughGoldenBalls, isEnoughCoins);
        }
    }

    public void OnDrawEnded () {
        GameState = GameState.DrawResult;
    }

    public void OnDrawResultEnded () {
        GameState = GameState.DrawResultMenu;
    }

    public void OnDrawResultMenuBackButtonClicked () {
        GameState = GameState.MainMenu;
    }

    public void OnDrawResultMenuTryAgainButtonClicked (bool isEnoughCoins = false) {
        if (DrawMode == DrawMode.GoldenBallsFortune) {
            if (isEnoughCoins) {
                if (GoldenBallsFortuneDrawAccepted != null)
                    GoldenBallsFortuneDrawAccepted(this, EventArgs.Empty);

                GameState = GameState.Draw;
            } else {
                if (GoldenBallsFortuneDrawRejected != null)
                    GoldenBallsFortuneDrawRejected(true, isEnoughCoins);
            }
        } else if (DrawMode == DrawMode.LuckyNumbers)
            GameState = GameState.Draw;
    }

    public void OnDrawRecordsMenuBackButtonClicked () {
        GameState = GameState.MainMenu;
    }
}
