/*
 * Keeps one golden-or-not flag per main ball number (1 to 69) and per powerball number (1 to 26).
 * It saves these flags to a small binary file and derives the counts, the cost and the start check
 * from them. Awake builds both tables with every flag false, then loads the saved file and writes
 * it back. Later callers change flags directly through the dictionaries and call Save. CostPanel
 * and MainSceneManager read the counts and cost through the getter methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Linq.Expressions;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

/// <summary>
/// 金运球玩法下玩家关于金色号码球的喜好信息
/// </summary>
public class GoldenBallsFortunePreferenceManager : MonoBehaviour
{
    private const int MainBallCount = 69;
    private const int PowerballCount = 26;

    private const int MinGoldenMainBallCount = 5;
    private const int MinGoldenPowerballCount = 1;

    /// <summary>
    /// 保存的文件名
    /// </summary>
    public string SaveFileName
    {
        get
        {
            // The file lives under the platform's persistent data folder, so it survives restarts
            // of the app.
            return Path.Combine(Application.persistentDataPath, "GoldenBallsFortunePreferenceManager.bin");
        }
    }

    /// <summary>
    /// 主球是否是金色号码球表格，Key是主球号码，Value是该号码球是否是金色
    /// </summary>
    public Dictionary<int, bool> MainBallIsGoldenBallTable { get; private set; }

    /// <summary>
    /// 强力球是否是金色号码球表格
    /// Key是强力球号码，Value是该号码球是否是金色
    /// </summary>
    public Dictionary<int, bool> PowerballIsGoldenBallTable { get; private set; }

    private void Awake()
    {
        //初始化MainBallIsGoldenBallTable，所有球都非金色
        MainBallIsGoldenBallTable = new Dictionary<int, bool>();
        // Ball numbers start at 1, so key n is ball n, and the keys run 1 to 69.
        for (int mainBallNumber = 1; mainBallNumber <= MainBallCount; ++mainBallNumber)
        {
            MainBallIsGoldenBallTable.Add(mainBallNumber, false);
        }

        //初始化PowerballIsGoldenBallTable，所有球都非金色
        PowerballIsGoldenBallTable = new Dictionary<int, bool>();
        for (int powerballNumber = 1; powerballNumber <= PowerballCount; ++powerballNumber)
        {
            PowerballIsGoldenBallTable.Add(powerballNumber, false);
        }

        // Load only sets saved numbers to true, so it must run after both tables are filled.
        // Saving right after loading creates the file on a first run and rewrites it in the
        // current layout.
        Load();
        Save();
    }

    /// <summary>
    /// 保存到档案
    /// </summary>
    public void Save()
    {
        // FileMode.Create truncates any existing file, so the file holds only what this call
        // writes.
        using (BinaryWriter writer = new BinaryWriter(File.Open(SaveFileName, FileMode.Create)))
        {
            try
            {
                //当前版本号
                const int VersionNumber = 1;
                // The layout is int32 version, int32 count of golden main balls, their numbers,
                // then int32 count of golden powerballs and their numbers. For golden main balls 3
                // and 17 and no powerballs, that is 1, 2, 3, 17, 0.
                writer.Write(VersionNumber);

                //保存MainBallIsGoldenBallTable信息
                IOrderedEnumerable<int> goldenMainBallNumbers = MainBallIsGoldenBallTable.Where((x) => x.Value).Select((x) => x.Key).OrderBy((x) => x);
                // Count() and the foreach each run the query, so both see the same flags because
                // nothing changes them in between.
                writer.Write(goldenMainBallNumbers.Count());
                foreach (var goldenMainBallNumber in goldenMainBallNumbers)
                {
                    writer.Write(goldenMainBallNumber);
                }

                //保存PowerballIsGoldenBallTable信息
                IOrderedEnumerable<int> goldenPowerballNumbers = PowerballIsGoldenBallTable.Where((x) => x.Value).Select((x) => x.Key).OrderBy((x) => x);
                writer.Write(goldenPowerballNumbers.Count());
                foreach (var goldenPowerballNumber in goldenPowerballNumbers)
                {
                    writer.Write(goldenPowerballNumber);
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
                Debug.Log("Save " + SaveFileName + " failed.");
            }
        }
    }

    /// <summary>
    /// 读取档案
    /// </summary>
    public void Load()
    {
        if (!File.Exists(SaveFileName))
        {
            return;
        }

        // Load only sets flags to true and never clears them, so flags already true before the
        // call stay true.
        using (BinaryReader reader = new BinaryReader(File.Open(SaveFileName, FileMode.Open)))
        {
            try
            {
                int versionNumber = reader.ReadInt32();

                // A file with any other version number is ignored, and the tables keep their
                // current flags.
                if (versionNumber == 1)
                {
                    //读取MainBallIsGoldenBallTable信息
                    int goldenMainBallNumberCount = reader.ReadInt32();
                    for (int i = 0; i < goldenMainBallNumberCount; ++i)
                    {
                        int goldenMainBallNumber = reader.ReadInt32();
                        MainBallIsGoldenBallTable[goldenMainBallNumber] = true;
                    }

                    //读取PowerballIsGoldenBallTable信息
                    int goldenPowerballNumberCount = reader.ReadInt32();
                    for (int i = 0; i < goldenPowerballNumberCount; ++i)
                    {
                        int goldenPowerballNumber = reader.ReadInt32();
                        PowerballIsGoldenBallTable[goldenPowerballNumber] = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
                // If reading stops partway, the flags read before the error stay set.
                Debug.Log("Load " + SaveFileName + " failed.");
            }
        }
    }

    /// <summary>
    /// 返回标记为金色的主球数量
    /// </summary>
    public int GetGoldenMainBallCount()
    {
        // Each call scans every entry, so the count always reflects the current flags.
        return MainBallIsGoldenBallTable.Where((x) => x.Value).Count();
    }

    /// <summary>
    /// 返回标记为金色的强力球数量
    /// </summary>
    public int GetGoldenPowerballCount()
    {
        return PowerballIsGoldenBallTable.Where((x) => x.Value).Count();
    }

    /// <summary>
    /// 计算本次金运球玩法中，玩家应付的费用（金币）
    /// </summary>
    /// <returns>本次玩法应付的费用（金币）</returns>
    public long GetCost()
    {
        // The cost is MathHelper.nCr of the golden main ball count with 5, times MathHelper.nCr of
        // the golden powerball count with 1, times 2, so it is always a multiple of two.
        return MathHelper.nCr(GetGoldenMainBallCount(), MinGoldenMainBallCount) * MathHelper.nCr(GetGoldenPowerballCount(), MinGoldenPowerballCount) * 2L;
    }

    /// <summary>
    /// 检查足够的金色主球及强力球数量
    /// </summary>
    /// <returns>返回是否有足够的金色主球及强力球数量</returns>
    public bool IsEnoughGoldenBalls()
    {
        // Both minimums must be met, so 5 golden main balls are still refused when no powerball is
        // golden.
        return GetGoldenMainBallCount() >= MinGoldenMainBallCount && GetGoldenPowerballCount() >= MinGoldenPowerballCount;
    }
}
