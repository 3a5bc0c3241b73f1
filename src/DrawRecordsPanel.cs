/*
 * Shows the draw history as a scrolling list that only builds the rows in view. The content is
 * sized for every record, but only rows inside the viewport exist as DrawRecordEntry objects,
 * keyed by row index. UpdateDrawRecordEntries runs on Start, on enable and whenever the scroll
 * moves far enough. It destroys rows that have left the visible range and creates rows that have
 * entered it. Row 0 is at the top and shows the newest record, and OnDisable destroys every row so
 * the next enable rebuilds from the top.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DrawRecordsPanel : MonoBehaviour
{
    public ScrollRect ScrollRect;

    public DrawRecordEntry DrawRecordEntryPrefab;

    public GameObject ViewPort;

    public GameObject Content;

    public DrawRecordsManager DrawRecordsManager;

    /// <summary>
    /// Maps a row index (0 is the top and newest record) to its live entry. It holds only the rows
    /// in the last computed visible range.
    /// </summary>
    private Dictionary<int, DrawRecordEntry> drawRecordEntries = new Dictionary<int, DrawRecordEntry>();

    /// <summary>
    /// Scroll position at the last rebuild. In ScrollRect's vertical normalized position, 1 is the
    /// top.
    /// </summary>
    private float prevScrollRectVerticalNormalizedPosition = 1.0f;

    private void Start()
    {
        UpdateDrawRecordEntries();
    }

    private void OnEnable()
    {
        // Resets to the top before rebuilding, so the visible range is computed from row 0.
        ScrollRect.verticalNormalizedPosition = 1.0f;

        UpdateDrawRecordEntries();
    }

    private void OnDisable()
    {
        foreach (var drawRecordEntry in drawRecordEntries.Values)
        {
            Destroy(drawRecordEntry.gameObject);
        }

        drawRecordEntries.Clear();
    }

    /// <summary>
    /// Rebuilds only after the scroll has moved at least half of one row's share of the range. With
    /// 40 records the threshold is 1/40*0.5 = 0.0125. With no records the threshold is infinite, so
    /// no rebuild happens.
    /// </summary>
    public void OnScrollRectValueChanged(Vector2 value)
    {
        var verticalNormalizedPositionDelta = ScrollRect.verticalNormalizedPosition - prevScrollRectVerticalNormalizedPosition;

        var scrollRectVerticalNormalizedPositionDeltaToUpdateEntries = 1.0f / DrawRecordsManager.DrawRecords.Count * 0.5f;

        if (Mathf.Abs(verticalNormalizedPositionDelta) >= scrollRectVerticalNormalizedPositionDeltaToUpdateEntries)
        {
            UpdateDrawRecordEntries();

            prevScrollRectVerticalNormalizedPosition = ScrollRect.verticalNormalizedPosition;
        }
    }

    private void UpdateDrawRecordEntries()
    {
        var drawRecordEntryPrefabRectTransform = DrawRecordEntryPrefab.GetComponent<RectTransform>();
        var viewPortRectTransform = ViewPort.GetComponent<RectTransform>();
        var contentRectTransform = Content.GetComponent<RectTransform>();

        // The content is one row height per record, so 100-unit rows with 40 records give a height
        // of 4000.
        var contentHeight = drawRecordEntryPrefabRectTransform.rect.height * DrawRecordsManager.DrawRecords.Count;

        contentRectTransform.sizeDelta = new Vector2(0, contentHeight);

        var viewPortEntryCount = viewPortRectTransform.rect.height / drawRecordEntryPrefabRectTransform.rect.height; // Can be a decimal e.g. 5.675.
        // Gives the normalized distance per row over the scrollable span. With 40 records and
        // 5.675 visible rows, this is 1/34.325 ≈ 0.0291.
        var normalizedPositionPerEntry = 1.0f / (DrawRecordsManager.DrawRecords.Count - viewPortEntryCount);

        // The number of rows scrolled past the top: a position of 0.5 with the step above gives
        // floor(0.5/0.0291) = 17.
        var topMostEntryIndex = Mathf.Max(Mathf.FloorToInt((1.0f - ScrollRect.verticalNormalizedPosition) / normalizedPositionPerEntry), 0);
        // Adds the viewport height in rows to the top offset and clamps the result to the last
        // record. Continuing the example, floor(17.16 + 5.675) = 22, so rows 17 to 22 exist.
        var bottomMostEntryIndex = Mathf.Min(Mathf.FloorToInt((1.0f - ScrollRect.verticalNormalizedPosition + normalizedPositionPerEntry * viewPortEntryCount) / normalizedPositionPerEntry), DrawRecordsManager.DrawRecords.Count - 1);

        // Loops over a copy of the keys, because entries are removed from the dictionary inside
        // the loop.
        foreach (var drawRecordEntryIndex in drawRecordEntries.Keys.ToList())
        {
            if (drawRecordEntryIndex < topMostEntryIndex || drawRecordEntryIndex > bottomMostEntryIndex)
            {
                var drawRecordEntry = drawRecordEntries[drawRecordEntryIndex];
                Destroy(drawRecordEntry.gameObject);
                drawRecordEntries.Remove(drawRecordEntryIndex);
            }
        }

        for (var drawRecordEntryIndex = topMostEntryIndex; drawRecordEntryIndex <= bottomMostEntryIndex; drawRecordEntryIndex++)
        {
            // Creates only the missing rows; rows already on screen are kept as they are.
            if (!drawRecordEntries.ContainsKey(drawRecordEntryIndex))
            {
                // Instantiate a DrawRecordEntry prefab.

                var drawRecordEntry = Instantiate(DrawRecordEntryPrefab, Content.transform);

                var drawRecordEntryRectTransform = drawRecordEntry.GetComponent<RectTransform>();

                // Offsets the row by half a row plus one full row per index. Row 2 of 100-unit
                // rows sits at -250.
                drawRecordEntryRectTransform.anchoredPosition = new Vector2(0, -drawRecordEntryPrefabRectTransform.rect.height * 0.5f - drawRecordEntryPrefabRectTransform.rect.height * drawRecordEntryIndex);

                // Assign DrawRecord data.

                var drawRecordNumber = DrawRecordsManager.DrawRecords.Count - drawRecordEntryIndex;
                // Rows run newest first: with 40 records, row 0 shows number 40, which is the last
                // element of the list.
                var reversedIndexedDrawRecord = DrawRecordsManager.DrawRecords[DrawRecordsManager.DrawRecords.Count - 1 - drawRecordEntryIndex];
                
                drawRecordEntry.ApplyDrawRecord(drawRecordNumber, reversedIndexedDrawRecord);

                drawRecordEntries.Add(drawRecordEntryIndex, drawRecordEntry);
            }
        }
    }
}
