using UnityEngine;
using System.Collections.Generic;

public class LevelList{

	/// <summary>
	/// The getter hands out this list itself, so callers share and can change it.
	/// </summary>
	private List<int[,]> levelList;

	public List<int[,]> getLevelList()
	{
		return levelList;
	}


}
