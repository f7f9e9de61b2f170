// A small replacement of the UGUI TableView the game's lists use (not the real library): only the members
// the game's scripts call. The real one is a ScrollRect; here the view is this object's rect and the scroll
// position is content's y. ReloadData asks delegateNumberOfCells and delegateSizeOfIndex again, lays the rows
// out top-down in content, and asks delegateTransformOfIndex only for the rows in view; a row that leaves
// the view is deactivated and handed back by DequeueReusabelCell. clearAllCell (also done by ReloadData)
// destroys every cell, so a reload can switch to another cell prefab.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TableView : UIBehaviour
{
	public delegate int NumberOfCells(TableView table);
	public delegate float SizeOfIndex(TableView table, int index);
	public delegate RectTransform TransformOfIndex(TableView table, int index);

	public RectTransform content;
	public NumberOfCells delegateNumberOfCells;
	public SizeOfIndex delegateSizeOfIndex;
	public TransformOfIndex delegateTransformOfIndex;

	readonly Dictionary<int, RectTransform> shown = new Dictionary<int, RectTransform>();
	readonly Queue<RectTransform> reusable = new Queue<RectTransform>();
	float[] tops = new float[1];	// tops[i]: the top of row i; tops[count]: the content height
	float lastScroll;

	float ViewHeight { get { return ((RectTransform)transform).rect.height; } }

	public RectTransform DequeueReusabelCell()
	{
		while (reusable.Count > 0)
		{
			RectTransform cell = reusable.Dequeue();
			if (cell != null) return cell;
		}
		return null;
	}

	// startIndex: -1 the first row, -2 the rows in view stay in view, otherwise the top row.
	public void ReloadData(int startIndex = -1)
	{
		float scroll = startIndex == -2 ? content.anchoredPosition.y : 0f;
		clearAllCell();
		int count = delegateNumberOfCells(this);
		tops = new float[count + 1];
		for (int i = 0; i < count; i++) tops[i + 1] = tops[i] + delegateSizeOfIndex(this, i);
		if (startIndex >= 0 && startIndex < count) scroll = tops[startIndex];
		content.sizeDelta = new Vector2(content.sizeDelta.x, tops[count]);
		scroll = Math.Max(0f, Math.Min(scroll, tops[count] - ViewHeight));
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, scroll);
		Refresh();
	}

	public void clearAllCell()
	{
		foreach (RectTransform cell in shown.Values) if (cell != null) Destroy(cell.gameObject);
		foreach (RectTransform cell in reusable) if (cell != null) Destroy(cell.gameObject);
		shown.Clear();
		reusable.Clear();
		tops = new float[1];
		content.sizeDelta = new Vector2(content.sizeDelta.x, 0f);
	}

	void LateUpdate()
	{
		if (content != null && content.anchoredPosition.y != lastScroll) Refresh();
	}

	// Recycles the rows that left the view and asks for the rows that came into it.
	void Refresh()
	{
		float top = lastScroll = content.anchoredPosition.y, bottom = top + ViewHeight;
		int count = tops.Length - 1;
		foreach (int i in new List<int>(shown.Keys))
		{
			if (i < count && tops[i + 1] > top && tops[i] < bottom) continue;
			RectTransform cell = shown[i];
			shown.Remove(i);
			if (cell == null) continue;
			cell.gameObject.SetActive(false);
			reusable.Enqueue(cell);
		}
		for (int i = 0; i < count; i++)
		{
			if (tops[i + 1] <= top || tops[i] >= bottom || shown.ContainsKey(i)) continue;
			RectTransform cell = delegateTransformOfIndex(this, i);
			if (cell == null) continue;
			cell.SetParent(content, false);
			cell.anchorMin = cell.anchorMax = cell.pivot = new Vector2(0.5f, 1f);
			cell.anchoredPosition = new Vector2(0f, -tops[i]);
			cell.gameObject.SetActive(true);
			shown[i] = cell;
		}
	}
}
