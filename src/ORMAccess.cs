/*
 * Keeps a list of items, each keyed by category, no and identityNo; UpdateName renames every item
 * matching all three and does nothing when none match.
 */
using System.Collections.Generic;

/// <summary>
/// The owned items, saved and loaded with SaveData.
/// </summary>
public class ORMAccess
{
	public enum CategoryType
	{
		Cat,
	}

	public class Item
	{
		public CategoryType category;
		public int no;
		public int identityNo;
		public string name;
	}

	public List<Item> items = new List<Item>();

	public void UpdateName(CategoryType category, int no, int identityNo, string name)
	{
		foreach (Item item in items)
		{
			if (item.category == category && item.no == no && item.identityNo == identityNo)
			{
				item.name = name;
			}
		}
	}
}
