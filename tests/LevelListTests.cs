/*
 * Checks LevelList for each of the four modes, chosen by the mode pref. Every mode must give 400
 * layouts. For modes 1 and 2, every label's cell count must lie within that mode's bounds, and a
 * flood fill must reach all of those cells.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelListTests : GameTest {

	[Fact]
	public void eachModeHolds400LayoutsAndMediumAndHardAreSplitIntoConnectedShapesOfTheirSizes() {
		// Sizes are indexed by mode. Null skips the shape check for modes 0 and 3, mode 1 allows 4
		// to 7 cells, and mode 2 allows 3 to 6.
		int[][] sizes = { null, new[] { 4, 7 }, new[] { 3, 6 }, null };
		for (int mode = 0; mode < 4; mode++) {
			PlayerPrefs.SetInt("mode", mode);
			List<int[,]> levels = new LevelList().getLevelList();
			Assert.Equal(400, levels.Count);
			if (sizes[mode] != null)
				foreach (int[,] level in levels)
					foreach (int label in level.Cast<int>().Distinct()) {
						int cells = level.Cast<int>().Count(c => c == label);
						Assert.InRange(cells, sizes[mode][0], sizes[mode][1]);
						// The flood fill reaches only the label's connected piece, so it matches
						// the count only when the label forms one piece.
						Assert.Equal(cells, connected(level, label));
					}
		}
	}

	static int connected(int[,] level, int label) {
		HashSet<(int, int)> seen = new HashSet<(int, int)>();
		Stack<(int, int)> open = new Stack<(int, int)>();
		// The open.Count test stops both loops at the first cell of the label in row-major order.
		// If the label has no cells, the count is 0.
		for (int i = 0; i < level.GetLength(0) && open.Count == 0; i++)
			for (int j = 0; j < level.GetLength(1) && open.Count == 0; j++)
				if (level[i, j] == label)
					open.Push((i, j));
		while (open.Count > 0) {
			(int i, int j) = open.Pop();
			// Cells out of range, cells of another label and cells already seen are dropped when
			// popped, not before they are pushed.
			if (i < 0 || j < 0 || i >= level.GetLength(0) || j >= level.GetLength(1) || level[i, j] != label || !seen.Add((i, j)))
				continue;
			open.Push((i + 1, j));
			open.Push((i - 1, j));
			open.Push((i, j + 1));
			open.Push((i, j - 1));
		}
		return seen.Count;
	}
}
