/*
 * Waits one second after Start, counted in scaled game time, then asks the GameManager singleton
 * to load the main scene. Nothing else happens in this scene.
 */
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 启动界面场景的GameObject管理器
/// </summary>
public class SplashScreenSceneManager : MonoBehaviour
{
    private void Awake()
    {
        var gameManager = GameManager.Instance;
    }

    private void Start()
    {
        StartCoroutine(SequenceCoroutine());
    }

    private IEnumerator SequenceCoroutine()
    {
        yield return new WaitForSeconds(1.0f);

        GameManager.Instance.LoadMainScene();
    }
}
