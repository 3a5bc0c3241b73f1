/*
 * Holds the list of past draws and stores it in a versioned binary file; Awake loads any existing
 * file and then saves straight back. Each record holds the drawn main balls and powerballs with
 * their golden flags, whether it was a golden fortune draw, the picked golden counts and the net
 * coin change. Save and Load must keep exactly the same field order, because the file has no field
 * markers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class DrawRecordsManager : MonoBehaviour
{
    /// <summary>
    /// A value type, so Load writes fields straight into array elements, which changes the stored
    /// element itself and not a copy.
    /// </summary>
    public struct DrawnBall
    {
        public int Number;
        public bool IsGolden;
    }

    public struct DrawRecord
    {
        public DrawnBall[] DrawnMainBalls;
        public DrawnBall[] DrawnPowerballs;
        public bool IsGoldenBallsFortuneDraw;
        public int PickedGoldenMainBallCount;
        public int PickedGoldenPowerballCount;
        public long NetCoinsGain;
    }

    public List<DrawRecord> DrawRecords { get; private set; }

    public string SaveFileName {
        get { return Path.Combine(Application.persistentDataPath, "RecordsManager.bin"); }
    }

	private void Awake () {
        // Created before Load, so a missing or unreadable file leaves an empty list, which Save
        // then writes out.
        DrawRecords = new List<DrawRecord>();
        Load();
        Save();
    }

    public void Save () {
        using (BinaryWriter writer = new BinaryWriter(File.Open(SaveFileName, FileMode.Create))) {
            try {
                int version = 1;
                writer.Write(version);
                // Layout after the version and record count: for each record, the main ball count
                // and each ball as Int32 number plus bool flag, the same for powerballs, then the
                // fortune flag, two Int32 counts and an Int64 net gain.
                writer.Write(DrawRecords.Count);
                foreach (var record in DrawRecords) {
                    // Both ball arrays must be set before Save; a null array throws here and the
                    // catch only logs it.
                    writer.Write(record.DrawnMainBalls.Length);
                    foreach (var mainBall in record.DrawnMainBalls) {
                        writer.Write(mainBall.Number);
                        writer.Write(mainBall.IsGolden);
                    }
                    writer.Write(record.DrawnPowerballs.Length);
                    foreach (var powerball in record.DrawnPowerballs) {
                        writer.Write(powerball.Number);
                        writer.Write(powerball.IsGolden);
                    }
                    writer.Write(record.IsGoldenBallsFortuneDraw);
                    writer.Write(record.PickedGoldenMainBallCount);
                    writer.Write(record.PickedGoldenPowerballCount);
                    writer.Write(record.NetCoinsGain);
                }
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
                    int recordCount = reader.ReadInt32();
                    // Cleared only after the version matches, so an unknown version keeps the
                    // current list; a read failure part way through keeps the records already
                    // added.
                    DrawRecords.Clear();
                    for (int i = 0; i < recordCount; i++) {
                        DrawRecord record = new DrawRecord();
                        int mainBallCount = reader.ReadInt32();
                        // Counts come from the file, and a count of 0 gives an empty array.
                        record.DrawnMainBalls = new DrawnBall[mainBallCount];
                        for (int j = 0; j < mainBallCount; j++) {
                            record.DrawnMainBalls[j].Number = reader.ReadInt32();
                            record.DrawnMainBalls[j].IsGolden = reader.ReadBoolean();
                        }
                        int powerballCount = reader.ReadInt32();
                        record.DrawnPowerballs = new DrawnBall[powerballCount];
                        for (int j = 0; j < powerballCount; j++) {
                            record.DrawnPowerballs[j].Number = reader.ReadInt32();
                            record.DrawnPowerballs[j].IsGolden = reader.ReadBoolean();
                        }
                        record.IsGoldenBallsFortuneDraw = reader.ReadBoolean();
                        record.PickedGoldenMainBallCount = reader.ReadInt32();
                        record.PickedGoldenPowerballCount = reader.ReadInt32();
                        record.NetCoinsGain = reader.ReadInt64();
                        DrawRecords.Add(record);
                    }
                }
            } catch (Exception exception) {
                Debug.Log(exception.ToString());
                Debug.Log("Load " + SaveFileName + " failed.");
            }
        }
    }
}
