/*
 * Holds the level grids for the mode stored under the PlayerPrefs key "mode", rebuilding them on
 * construction and on each adjustLevel call.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LevelList {
    private List<int [,]> levelList;

    public LevelList() {
        adjustLevel();
    }

    public void adjustLevel() {
        // A fresh list keeps levels from a previously selected mode from piling up.
        levelList = new List<int [,]>();
        Debug.Log(PlayerPrefs.GetInt("mode"));
        // A stored value matching no case leaves the list empty.
        switch(PlayerPrefs.GetInt("mode")) {
            case (int)Mode.easy:
                addEasyLevels();
                break;
            case (int)Mode.medium:
                addMediumLevels();
                break;
            case (int)Mode.hard:
                addHardLevels();
                break;
            case (int)Mode.bonus:
                addBonusLevels();
                break;
        }
    }

	public List<int[,]> getLevelList()
	{
		// Returns the list itself, so callers see later changes.
		return levelList;
	}
}
