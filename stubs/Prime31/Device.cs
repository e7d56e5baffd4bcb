// Stand-in for the Prime31 Android plug-ins (not their code), written from how the game's scripts
// call them: the device's side. Answers asked for now come a frame later, run by a hidden object
// kept across scenes; after UnityEngine.Engine.Reset() a new one is made on the next call, with
// nothing pending and nothing bought.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Prime31
{
	class PluginDevice : MonoBehaviour
	{
		static PluginDevice current;
		readonly List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();
		// The billing account: products bought and not yet consumed.
		internal readonly List<string> owned = new List<string>();

		internal static PluginDevice Get()
		{
			if (current == null)
			{
				GameObject go = new GameObject("Prime31Manager");
				DontDestroyOnLoad(go);
				current = go.AddComponent<PluginDevice>();
			}
			return current;
		}

		// Runs in the first frame after this one.
		internal static void Later(Action answer)
		{
			Get().pending.Add(new KeyValuePair<float, Action>(Time.time, answer));
		}

		void Update()
		{
			foreach (KeyValuePair<float, Action> p in pending.ToArray())
			{
				if (p.Key >= Time.time)
				{
					continue;
				}
				pending.Remove(p);
				try
				{
					p.Value();
				}
				catch (Exception e)
				{
					if (e is TargetInvocationException)
					{
						e = e.InnerException;
					}
					Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				}
			}
		}

		// Raises an event; handlers of destroyed objects (left by an engine reset) are skipped.
		internal static void Raise(Delegate handlers, params object[] args)
		{
			if (handlers == null)
			{
				return;
			}
			foreach (Delegate d in handlers.GetInvocationList())
			{
				UnityEngine.Object o = d.Target as UnityEngine.Object;
				if (!ReferenceEquals(o, null) && o == null)
				{
					continue;
				}
				d.DynamicInvoke(args);
			}
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(Describe(obj));
		}

		static string Describe(object obj)
		{
			if (obj == null)
			{
				return "null";
			}
			if (obj is string)
			{
				return (string)obj;
			}
			List<string> parts = new List<string>();
			if (obj is IDictionary)
			{
				foreach (DictionaryEntry e in (IDictionary)obj)
				{
					parts.Add(e.Key + ": " + Describe(e.Value));
				}
				return "{ " + string.Join(", ", parts) + " }";
			}
			if (obj is IEnumerable)
			{
				foreach (object o in (IEnumerable)obj)
				{
					parts.Add(Describe(o));
				}
				return "[ " + string.Join(", ", parts) + " ]";
			}
			return obj.ToString();
		}
	}
}

// Named by the scripts' using directives.
namespace P31
{
}

namespace P31.ImageLoader
{
}
