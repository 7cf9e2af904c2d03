// Stand-in for UnityEngine.Events: not Unity's code. Listeners run in order on Invoke: first the
// calls wired in a prefab (a method of a script, found by name), then those added by code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		internal List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke()
		{
			foreach (var p in persistent.ToArray()) if (p.Key is MonoBehaviour m && m) Engine.Call(m, p.Value, null);
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}
}
