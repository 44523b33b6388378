// Stand-in for the Unity engine's player loop: the one scene, its frames, coroutines, message
// calls and deferred destruction. The console host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		private static readonly List<GameObject> roots = new List<GameObject>();

		private static readonly List<Coroutine> coroutines = new List<Coroutine>();

		private static readonly List<KeyValuePair<Object, float>> destroying = new List<KeyValuePair<Object, float>>();

		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		private static int frameCount;

		internal static void AddRoot(GameObject go)
		{
			go.isSceneRoot = true;
			roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			if (go.isSceneRoot)
			{
				go.isSceneRoot = false;
				roots.Remove(go);
			}
		}

		/// <summary>
		/// One frame of dt seconds: Start for the components that have not started, Update for
		/// all, then the coroutines, then the destruction that is due. Only active objects and
		/// enabled components take part.
		/// </summary>
		public static void Frame(float dt)
		{
			frameCount++;
			Time.deltaTime = dt;
			Time.realtimeSinceStartup += dt;
			List<Behaviour> behaviours = new List<Behaviour>();
			foreach (GameObject root in roots.ToArray())
			{
				foreach (Behaviour b in root.GetComponentsInChildren<Behaviour>())
				{
					if (b.enabled)
					{
						behaviours.Add(b);
					}
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (!b.started && b)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (b && b.gameObject.activeInHierarchy)
				{
					Send(b, "Update");
				}
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
			foreach (KeyValuePair<Object, float> due in destroying.ToArray())
			{
				if (due.Value <= Time.realtimeSinceStartup)
				{
					destroying.Remove(due);
					DestroyNow(due.Key);
				}
			}
		}

		/// <summary>
		/// Empties the scene at once: every object, coroutine and pending destruction goes.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject root in roots.ToArray())
			{
				DestroyNow(root);
			}
			coroutines.Clear();
			destroying.Clear();
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj)
			{
				destroying.Add(new KeyValuePair<Object, float>(obj, Time.realtimeSinceStartup + delay));
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					DestroyNow(c);
				}
				go.transform.SetParent(null);
				RemoveRoot(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour)
				{
					Send(c, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Calls the parameterless method of that name that the component's class, or the nearest
		/// base class, declares; an exception is logged, as Unity does, and the frame goes on.
		/// </summary>
		internal static void Send(Component target, string methodName)
		{
			MethodInfo method = FindMethod(target.GetType(), methodName);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		private static MethodInfo FindMethod(Type type, string methodName)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, methodName);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = method;
			}
			return method;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner)
				{
					co.done = true;
				}
			}
		}

		/// <summary>
		/// A coroutine goes on once what it waits for is over; one whose owner is gone or inactive
		/// ends, as in Unity. A web request is waited for within the frame.
		/// </summary>
		private static void Step(Coroutine co)
		{
			if (co.done)
			{
				return;
			}
			if (!co.owner || !co.owner.gameObject.activeInHierarchy)
			{
				co.done = true;
				return;
			}
			if (co.yieldFrame == frameCount || co.resumeAt > Time.realtimeSinceStartup)
			{
				return;
			}
			if (co.waitFor != null)
			{
				co.waitFor.Wait();
				co.waitFor = null;
			}
			Advance(co);
		}

		private static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.yieldFrame = frameCount;
				co.resumeAt = current is WaitForSeconds wait ? Time.realtimeSinceStartup + wait.seconds : 0f;
				co.waitFor = current as AsyncOperation;
				return;
			}
		}
	}
}
