/*
 * Keeps the coin balance, which Awake loads from a binary file in persistent data and writes
 * straight back, so the file exists after the first run. Pay and Deposit change only the in-memory
 * value, and Save must be called for the change to persist.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CoinsManager : MonoBehaviour
{
    public GoldenBallsFortunePreferenceManager GoldenBallsFortunePreferenceManager;

    public long Coins { get; private set; }

    public string SaveFileName {
        get { return Path.Combine(Application.persistentDataPath, "CoinsManager.bin"); }
    }

    private void Awake () {
        // Starting balance used when there is no save file or when the read fails before the
        // balance is reached.
        Coins = 10000;
        Load();
        Save();
    }

    public void Save () {
        using (BinaryWriter writer = new BinaryWriter(File.Open(SaveFileName, FileMode.Create))) {
            try {
                int version = 1;
                // File layout is an Int32 version of 1 followed by the balance as Int64, and Load
                // reads them back in that order.
                writer.Write(version);
                writer.Write(Coins);
            } catch(System.Exception exception) {
                Debug.Log(exception.ToString());
                Debug.Log("Save " + SaveFileName + " failed.");
            }
        }
    }

    public void Load () {
        if (!File.Exists(SaveFileName))
            return;

        using (BinaryReader reader = new BinaryReader(File.Open(SaveFileName, FileMode.Open))) {
            try {
                int version = reader.ReadInt32();
                // A file with any other version leaves Coins at its current value.
                if (version == 1)
                    Coins = reader.ReadInt64();
            } catch (System.Exception exception) {
                Debug.Log(exception.ToString());
                Debug.Log("Load " + SaveFileName + " failed.");
            }
        }
    }

    public bool IsEnoughCoinsToPayForGoldenBallsFortune () {
        long cost = GoldenBallsFortunePreferenceManager.GetCost();
        return Coins >= cost;
    }

    public void PayForGoldenBallsFortune () {
        long cost = GoldenBallsFortunePreferenceManager.GetCost();
        // When the balance is too low, Coins is left unchanged and nothing signals the failure.
        if (Coins >= cost)
            Coins -= cost;
    }

    public void Deposit (long amount) {
        Coins += amount;
    }
}
