/*
 * Holds a list of entries; copying builds a new list, or leaves it null when the source or its
 * list is null.
 */
using System.Collections.Generic;

public class DataMoreGame
{
	public List<ModelMoreGame> data;

	public DataMoreGame()
	{
		
	}

	public DataMoreGame(DataMoreGame copy)
	{
		if (copy == null || copy.data == null)
			return;

		data = new List<ModelMoreGame>();
		foreach (var g in copy.data) {
			data.Add(g);
		}
	}
}
