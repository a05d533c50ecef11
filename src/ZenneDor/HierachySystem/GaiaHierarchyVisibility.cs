/*
 * Serializable pair of a name and whether it is visible.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.SceneManagement;

namespace ZenneDor.HierachySystem
{
	[Serializable]
	public class GaiaHierarchyVisibility
	{
		public string m_name;
		public bool m_isVisible;
	}
}
