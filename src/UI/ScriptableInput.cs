/*
 * Attribute holding a label and a group name, both fixed at construction.
 */
using System;
using UnityEngine;

namespace UI
{
	public class ScriptableInput : Attribute
	{
		public string Label { get; }
		public string Group { get; }

		public ScriptableInput(string label, string group)
		{
			Label = label;
			Group = group;
		}
	}
}
