/*
 * Serializable records for content pack entries, folders and terrain-to-group lists. Entries and
 * folders point to a folder by index instead of by reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenneDor.Addressables1
{
	[Serializable]
	public class PWAddressableContentPackEntry
	{
		public string m_path;
		public string m_name;

		/// <summary>
		/// Starts at -1, which is never a valid list index, until a folder is set.
		/// </summary>
		public int m_folderIndex = -1;
	}

	[Serializable]
	public class PWAddressableContentPackFolder
	{
		public bool m_unfolded;
		public string m_name;

		/// <summary>
		/// Parent links use the same index scheme, with -1 when no parent is set.
		/// </summary>
		public int m_parentIndex = -1;
	}

	[Serializable]
	public class TerrainAssetGroupAssociation
	{
		public string m_assetGroup;
		public List<string> m_terrainNames = new List<string>();
  }
}
