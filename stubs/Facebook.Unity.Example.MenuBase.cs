// Stand-in for the Facebook SDK example's menu base (Facebook.Unity.Example.MenuBase) and the
// IMGUI calls it needs: not Facebook's or Unity's code. OnGUI draws GetGui each frame; the host
// types into the next text field and presses a button by its label.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
	public abstract class MenuBase : MonoBehaviour
	{
		/// <summary>The last result handled (stand-in only).</summary>
		public IResult LastResult { get; private set; }
		protected abstract void GetGui();
		protected void OnGUI() { GetGui(); }
		protected bool Button(string label) { return GUILayout.Button(label); }
		protected void LabelAndTextField(string label, ref string text)
		{
			GUILayout.Label(label);
			text = GUILayout.TextField(text);
		}
		protected void HandleResult(IResult result) { LastResult = result; }
	}
}

namespace UnityEngine
{
	public static class GUILayout
	{
		static string typed;
		static HashSet<string> pressed = new HashSet<string>();
		/// <summary>Stand-in only: the host types into the next text field, or presses a button.</summary>
		public static void Type(string text) { typed = text; }
		public static void Press(string label) { pressed.Add(label); }

		public static void Label(string text) { }
		public static void Space(float pixels) { }
		public static string TextField(string text)
		{
			if (typed == null) return text;
			string t = typed;
			typed = null;
			return t;
		}
		public static bool Button(string label) { return pressed.Remove(label); }
		internal static void Reset() { typed = null; pressed.Clear(); }
	}
}
