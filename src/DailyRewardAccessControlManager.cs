/*
 * Remembers the last day the daily reward was taken and enables its button only once at least one
 * whole day has passed since then. Awake loads the saved date and writes it straight back, then
 * Start sets the button from it. UpdateLastAccessDate stores today's date and saves it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class DailyRewardAccessControlManager : MonoBehaviour
{
    public Button DailyRewardButton;
    public CoinsManager CoinsManager;

    public DateTime LastAccessDate { get; private set; }

    public string SaveFileName {
        get { return Path.Combine(Application.persistentDataPath, "DailyRewardAccessControlManager.bin"); }
    }

    private void Awake () {
        // A date far in the past, so a first run with no save file makes the button interactable.
        LastAccessDate = new DateTime(1987, 2, 28);
        Load();
        Save();
    }

    private void Start () {
        RefreshButton();
    }

    public void Save () {
        using (BinaryWriter writer = new BinaryWriter(File.Open(SaveFileName, FileMode.Create))) {
            try {
                int version = 1;
                writer.Write(version);
                // Only year, month and day are stored, so the time of day is lost, and Load reads
                // the three values back in this order after the version.
                writer.Write(LastAccessDate.Year);
                writer.Write(LastAccessDate.Month);
                writer.Write(LastAccessDate.Day);
            } catch (Exception exception) {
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

                if (version == 1) {
                    int year = reader.ReadInt32();
                    int month = reader.ReadInt32();
                    int day = reader.ReadInt32();
                    // An impossible stored date makes this constructor throw, and the catch below
                    // then keeps the default date.
                    LastAccessDate = new DateTime(year, month, day);
                }
            } catch (Exception exception) {
                Debug.Log(exception.ToString());
                Debug.Log("Load " + SaveFileName + " failed.");
            }
        }
    }

    public void RefreshButton () {
        // LastAccessDate is midnight, so the span is measured from the start of that day: if it
        // was saved today, the span at 00:00 tomorrow is exactly one day, Days is 1, and the
        // button turns on.
        TimeSpan lastAccessTimeSpan = DateTime.Now - LastAccessDate;
        DailyRewardButton.interactable = lastAccessTimeSpan.Days >= 1;
    }

    public void UpdateLastAccessDate () {
        // Keeping only the date means the reward opens again at the next midnight, not 24 hours
        // after it was taken.
        LastAccessDate = DateTime.Now.Date;
        Save();
    }
}
