// Stand-in for Unity's player loop (engine not available here; not Unity API): the host runs the
// frames, clicks debug buttons and sends the application's pause and quit. The object model,
// lifecycle messages, coroutines, Destroy and scene loading are driven from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class InvokeTimer
		{
			internal readonly string m_Method;
			internal readonly float m_Time;

			internal InvokeTimer(string method, float time)
			{
				m_Method = method;
				m_Time = time;
			}
		}

		// Every live GameObject and MonoBehaviour, in creation order.
		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<Object> s_Destroys = new List<Object>();
		// Clicked captions, each with which of the buttons bearing it answers (1: the first drawn).
		private static readonly List<KeyValuePair<string, int>> s_Clicks = new List<KeyValuePair<string, int>>();
		// How many buttons of each caption were drawn so far in this frame's OnGUI.
		private static readonly Dictionary<string, int> s_Drawn = new Dictionary<string, int>();
		// While a scene, clone or placeholder component is being built, Awake waits for the batch.
		private static int s_BatchDepth;
		private static readonly List<MonoBehaviour> s_Batch = new List<MonoBehaviour>();
		private static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
		private const int FILL_DEPTH = 6;
		private const int PLACEHOLDER_ARRAY_LENGTH = 10;

		// ---- host API ----

		/// <summary>The live root GameObjects, in creation order.</summary>
		public static List<GameObject> RootObjects
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in s_Objects)
				{
					if ((object)go.transform.parent == null)
					{
						roots.Add(go);
					}
				}
				return roots;
			}
		}

		/// <summary>One frame: Start, Update, coroutines and Invoke timers, LateUpdate, OnGUI,
		/// end-of-frame coroutines, then the deferred Destroys. While the application is paused no
		/// frame runs, as a phone runs none for an app in the background.</summary>
		public static void RunFrame()
		{
			if (s_Paused)
			{
				return;
			}
			Time.NextFrame();
			for (int pass = 0; pass < 10 && StartPending(); pass++)
			{
			}
			CallAll("Update");
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.IsReady())
				{
					c.Step();
				}
			}
			RunInvokes();
			CallAll("LateUpdate");
			s_Drawn.Clear();
			CallAll("OnGUI");
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Done && c.WaitsForEndOfFrame)
				{
					c.Step();
				}
			}
			for (int pass = 0; pass < 10 && RunDestroys(); pass++)
			{
			}
		}

		/// <summary>The nth button with this caption drawn in a frame answers true once: panels may
		/// share a caption, and they draw in the order their objects were made.</summary>
		public static void ClickButton(string caption, int nth)
		{
			s_Clicks.Add(new KeyValuePair<string, int>(caption, nth));
		}

		public static void ApplicationPause(bool pause)
		{
			s_Paused = pause;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_IsDestroyed && mb.m_AwakeCalled && mb.gameObject.activeInHierarchy)
				{
					CallMessage(mb, "OnApplicationPause", pause);
				}
			}
		}

		private static bool s_Paused;

		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_IsDestroyed && mb.m_AwakeCalled)
				{
					CallMessage(mb, "OnApplicationQuit", null);
				}
			}
			PlayerPrefs.Save();
		}

		// ---- frame phases ----

		private static bool StartPending()
		{
			bool any = false;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_IsDestroyed && mb.m_AwakeCalled && !mb.m_StartCalled && mb.isActiveAndEnabled)
				{
					mb.m_StartCalled = true;
					any = true;
					CallMessage(mb, "Start", null);
				}
			}
			return any;
		}

		private static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_IsDestroyed && mb.m_StartCalled && mb.isActiveAndEnabled)
				{
					CallMessage(mb, message, null);
				}
			}
		}

		private static void RunInvokes()
		{
			float now = Time.realtimeSinceStartup;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				foreach (InvokeTimer timer in mb.m_InvokeTimers.ToArray())
				{
					if (mb.m_IsDestroyed || timer.m_Time > now || !mb.m_InvokeTimers.Remove(timer))
					{
						continue;
					}
					MethodInfo method = FindMethod(mb.GetType(), timer.m_Method, 0);
					if (method == null)
					{
						Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + timer.m_Method + " couldn't be called.");
						continue;
					}
					Call(mb, method, null);
				}
			}
		}

		private static bool RunDestroys()
		{
			Object[] due = s_Destroys.ToArray();
			s_Destroys.Clear();
			foreach (Object obj in due)
			{
				DestroyNow(obj);
			}
			return due.Length > 0;
		}

		// The caption as the player reads it: blank lines around it (a taller button) don't count.
		internal static bool TakeClick(string caption)
		{
			caption = caption.Trim();
			int drawn;
			s_Drawn.TryGetValue(caption, out drawn);
			s_Drawn[caption] = ++drawn;
			return s_Clicks.Remove(new KeyValuePair<string, int>(caption, drawn));
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static GameObject FindActive(string name)
		{
			foreach (GameObject go in s_Objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		internal static IEnumerable<Object> AllObjectsOfType(Type type)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_IsDestroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.m_IsDestroyed)
					{
						yield return c;
					}
				}
			}
		}

		internal static void CollectComponents(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_IsDestroyed)
				{
					found.Add(c);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				CollectComponents(child.gameObject, type, includeInactive, found);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.Name));
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (require.m_Type0 != null && FindOwn(go, require.m_Type0) == null)
				{
					AddComponent(go, require.m_Type0);
				}
			}
			Component c = NewComponent(go, type);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (s_BatchDepth > 0)
				{
					s_Batch.Add(mb);
				}
				else if (go.activeInHierarchy)
				{
					Wake(mb);
				}
			}
			return c;
		}

		private static Component FindOwn(GameObject go, Type type)
		{
			foreach (Component c in go.m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		// The component knows its GameObject before its constructor runs, as in Unity.
		private static Component NewComponent(GameObject go, Type type)
		{
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_OwnerObject = go;
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null)
			{
				try
				{
					ctor.Invoke(c, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				s_Behaviours.Add(mb);
			}
			return c;
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (mb.m_AwakeCalled || mb.m_IsDestroyed)
			{
				return;
			}
			mb.m_AwakeCalled = true;
			CallMessage(mb, "Awake", null);
			if (mb.m_BehaviourEnabled && !mb.m_IsDestroyed && mb.gameObject.activeInHierarchy)
			{
				CallMessage(mb, "OnEnable", null);
			}
		}

		private static void BeginBatch()
		{
			s_BatchDepth++;
		}

		// Wakes what the batch added; deepest first when built from fields, so a controller's
		// Awake finds its parts already awake.
		private static void EndBatch(bool deepestFirst)
		{
			s_BatchDepth--;
			if (s_BatchDepth > 0)
			{
				return;
			}
			List<MonoBehaviour> batch = new List<MonoBehaviour>(s_Batch);
			s_Batch.Clear();
			if (deepestFirst)
			{
				batch.Reverse();
			}
			foreach (MonoBehaviour mb in batch)
			{
				if (mb.gameObject.activeInHierarchy)
				{
					Wake(mb);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			List<GameObject> changed = new List<GameObject>();
			CollectChanged(go, changed);
			foreach (GameObject o in changed)
			{
				foreach (Component c in o.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_IsDestroyed || (s_BatchDepth > 0 && s_Batch.Contains(mb)))
					{
						continue;
					}
					if (nowActive)
					{
						if (!mb.m_AwakeCalled)
						{
							Wake(mb);
						}
						else if (mb.m_BehaviourEnabled && o.activeInHierarchy)
						{
							CallMessage(mb, "OnEnable", null);
						}
					}
					else
					{
						if (mb.m_AwakeCalled && mb.m_BehaviourEnabled)
						{
							CallMessage(mb, "OnDisable", null);
						}
						// Coroutines end when their object goes inactive, as in Unity.
						mb.StopAllCoroutines();
					}
				}
			}
		}

		// The object and the descendants whose activeInHierarchy follows it.
		private static void CollectChanged(GameObject go, List<GameObject> changed)
		{
			changed.Add(go);
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.m_ActiveSelf)
				{
					CollectChanged(child.gameObject, changed);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_AwakeCalled || mb.m_IsDestroyed || !mb.gameObject.activeInHierarchy)
			{
				return;
			}
			CallMessage(mb, mb.m_BehaviourEnabled ? "OnEnable" : "OnDisable", null);
		}

		// ---- Destroy ----

		internal static void DestroyLater(Object obj)
		{
			if ((object)obj != null && !obj.m_IsDestroyed && !s_Destroys.Contains(obj))
			{
				s_Destroys.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_IsDestroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				if (go.activeInHierarchy)
				{
					foreach (GameObject o in tree)
					{
						if (o.activeInHierarchy)
						{
							foreach (Component c in o.m_Components.ToArray())
							{
								Disable(c);
							}
						}
					}
				}
				foreach (GameObject o in tree)
				{
					foreach (Component c in o.m_Components.ToArray())
					{
						Forget(c);
					}
					o.m_IsDestroyed = true;
					RemoveSame(s_Objects, o);
				}
				go.transform.SetParentQuietly(null);
			}
			else if (component != null)
			{
				if (component is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				if (component.gameObject.activeInHierarchy)
				{
					Disable(component);
				}
				Forget(component);
				RemoveSame(component.gameObject.m_Components, component);
			}
			else
			{
				obj.m_IsDestroyed = true;
			}
		}

		// Removes this very object: Unity's Equals makes destroyed objects equal to each other.
		internal static void RemoveSame<T>(List<T> list, T item) where T : class
		{
			int index = list.FindIndex(delegate(T other) { return (object)other == (object)item; });
			if (index >= 0)
			{
				list.RemoveAt(index);
			}
		}

		private static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				CollectTree(child.gameObject, tree);
			}
		}

		private static void Disable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.m_IsDestroyed && mb.m_AwakeCalled && mb.m_BehaviourEnabled)
			{
				CallMessage(mb, "OnDisable", null);
			}
		}

		private static void Forget(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.m_IsDestroyed)
			{
				mb.StopAllCoroutines();
				mb.m_InvokeTimers.Clear();
				if (mb.m_AwakeCalled)
				{
					CallMessage(mb, "OnDestroy", null);
				}
				RemoveSame(s_Behaviours, mb);
			}
			c.m_IsDestroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if ((object)original == null || original.m_IsDestroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go == null && component == null)
			{
				return original.ShallowCopy();
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			BeginBatch();
			GameObject source = go != null ? go : component.gameObject;
			GameObject clone = CopyTree(source, null, map, pairs);
			clone.name = source.name + "(Clone)";
			foreach (Component[] pair in pairs)
			{
				CopyFields(pair[0], pair[1], map);
			}
			EndBatch(false);
			return go != null ? (Object)clone : (Object)map[component];
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject clone = new GameObject(source.name);
			clone.m_ActiveSelf = source.m_ActiveSelf;
			clone.m_IsPlaceholder = source.m_IsPlaceholder;
			clone.transform.SetParentQuietly(parent);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.m_Components.ToArray())
			{
				if (c is Transform || c.m_IsDestroyed)
				{
					continue;
				}
				Component copy = NewComponent(clone, c.GetType());
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)copy).m_BehaviourEnabled = b.m_BehaviourEnabled;
				}
				if (copy is MonoBehaviour)
				{
					s_Batch.Add((MonoBehaviour)copy);
				}
			}
			foreach (Transform child in source.transform.m_Children.ToArray())
			{
				CopyTree(child.gameObject, clone.transform, map, pairs);
			}
			return clone;
		}

		private static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
		}

		// Field values are copied; references into the cloned hierarchy point to the clones.
		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			object mapped;
			if (value is Object)
			{
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					object item = copy.GetValue(i);
					if (item is Object)
					{
						copy.SetValue(Remap(item, map), i);
					}
				}
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(Remap(item, map));
				}
				return list;
			}
			return value;
		}

		// ---- messages ----

		// The method of that name with that many parameters, searched from the most derived class
		// up (private ones too), so an override is found once.
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			MethodInfo[] found = FindMethods(type, name);
			return found[parameterCount];
		}

		// [0]: the method without parameters, [1]: the one with one parameter.
		private static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (s_Methods.TryGetValue(key, out found))
			{
				return found;
			}
			found = new MethodInfo[2];
			for (Type t = type; t != null && !(t.Namespace == "UnityEngine" && t.Assembly == typeof(Engine).Assembly); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					int count = m.GetParameters().Length;
					if (count < 2 && found[count] == null)
					{
						found[count] = m;
					}
				}
			}
			s_Methods[key] = found;
			return found;
		}

		// A lifecycle message; one that returns IEnumerator runs as a coroutine, as in Unity.
		private static void CallMessage(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo method = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
			if (method != null)
			{
				Call(mb, method, arg == null ? null : new object[] { arg });
			}
		}

		private static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
		{
			object result;
			try
			{
				result = method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !mb.m_IsDestroyed)
			{
				mb.StartCoroutine(routine);
			}
			return result;
		}

		// Messages are not sent to inactive objects, as in Unity; disabled scripts do get them.
		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			Component[] components = go.activeInHierarchy ? go.m_Components.ToArray() : new Component[0];
			foreach (Component c in components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_IsDestroyed)
				{
					continue;
				}
				MethodInfo[] methods = FindMethods(mb.GetType(), name);
				MethodInfo method = value != null && methods[1] != null ? methods[1] : methods[0] != null ? methods[0] : methods[1];
				if (method == null)
				{
					continue;
				}
				received = true;
				object[] args;
				if (TryArguments(method, value, out args))
				{
					Call(mb, method, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		// The argument for a one-parameter method; a string is converted when the parameter needs
		// a number, a bool or an enum, so a typed command can carry it.
		private static bool TryArguments(MethodInfo method, object value, out object[] args)
		{
			ParameterInfo[] parameters = method.GetParameters();
			args = null;
			if (parameters.Length == 0)
			{
				return true;
			}
			Type type = parameters[0].ParameterType;
			object arg = value;
			if (arg == null)
			{
				arg = type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			else if (!type.IsInstanceOfType(arg))
			{
				try
				{
					if (type.IsEnum)
					{
						arg = Enum.Parse(type, arg.ToString(), true);
					}
					else
					{
						arg = Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
					}
				}
				catch (Exception)
				{
					Debug.LogError("Failed to call function " + method.Name + " of class " + method.DeclaringType.Name + ": the argument " + value + " does not fit " + type.Name);
					return false;
				}
			}
			args = new object[] { arg };
			return true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(mb, routine);
			mb.m_RunningCoroutines.Add(c);
			s_Coroutines.Add(c);
			c.Step();
			return c;
		}

		// ---- scene loading (Application.LoadLevelAdditive) ----

		/// <summary>The host's part of each scene file: called with the new scene's root once its
		/// placeholders are made, before any of its objects wakes.</summary>
		public static Action<GameObject> SceneLoading;

		// A root named after the scene with the scene's controller; its serialized object fields
		// get blank placeholder children, since the scene files are not here.
		internal static void LoadScene(string name)
		{
			BeginBatch();
			GameObject root = new GameObject(name);
			Type type = FindType(name + "SceneController");
			if (type == null)
			{
				type = FindType(name + "Controller");
			}
			if (type != null)
			{
				Component c = AddComponent(root, type);
				Fill(c, new List<Type>());
			}
			if (SceneLoading != null)
			{
				SceneLoading(root);
			}
			EndBatch(true);
		}

		private static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = assembly.GetType(name, false);
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract)
				{
					return t;
				}
			}
			return null;
		}

		// A concrete component asked of a placeholder: added, with its own fields filled.
		internal static Component AddFilled(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type == typeof(Transform))
			{
				return null;
			}
			BeginBatch();
			Component c = AddComponent(go, SceneType(go, type));
			if (c != null)
			{
				Fill(c, new List<Type>());
			}
			EndBatch(true);
			return c;
		}

		// The kind of component that scene content would hold where a placeholder is asked for type.
		private static Type SceneType(GameObject go, Type type)
		{
			// A prefab named after its kind (m_PrefabBack, asked for a Fever) holds that kind.
			string name = go.name.Replace("(Clone)", "");
			for (int i = name.Length - 1; i > 0; i--)
			{
				Type named = char.IsUpper(name[i]) ? FindType(name.Substring(i)) : null;
				if (named != null && type.IsAssignableFrom(named))
				{
					return named;
				}
			}
			// A scene whose controller specializes one of the game's own (GemStoreController :
			// BillingController) holds its own kind of the parts where the game has one: asked there
			// for a BillingList or a BillingItem, a placeholder gives a GemStoreList or a GemStoreItem.
			Transform root = go.transform;
			while ((object)root.parent != null)
			{
				root = root.parent;
			}
			foreach (Component c in root.gameObject.m_Components)
			{
				Type own = c.GetType();
				Type basis = own.BaseType;
				if (!(c is MonoBehaviour) || basis.Assembly == typeof(Engine).Assembly || !own.Name.EndsWith("Controller") || !basis.Name.EndsWith("Controller"))
				{
					continue;
				}
				string basisName = basis.Name.Substring(0, basis.Name.Length - "Controller".Length);
				if (basisName.Length > 0 && type.Name.StartsWith(basisName))
				{
					Type kind = FindType(own.Name.Substring(0, own.Name.Length - "Controller".Length) + type.Name.Substring(basisName.Length));
					if (kind != null && type.IsAssignableFrom(kind))
					{
						return kind;
					}
				}
			}
			return type;
		}

		private static void Fill(Component c, List<Type> filling)
		{
			filling.Add(c.GetType());
			for (Type t = c.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsInitOnly || f.GetValue(c) != null)
					{
						continue;
					}
					Type ft = f.FieldType;
					if (IsObjectField(ft))
					{
						f.SetValue(c, Placeholder(c.transform, f.Name, ft, filling));
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1 && IsObjectField(ft.GetElementType()))
					{
						Array array = Array.CreateInstance(ft.GetElementType(), PLACEHOLDER_ARRAY_LENGTH);
						for (int i = 0; i < array.Length; i++)
						{
							array.SetValue(Placeholder(c.transform, f.Name + i, ft.GetElementType(), filling), i);
						}
						f.SetValue(c, array);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsObjectField(ft.GetGenericArguments()[0]))
					{
						IList list = (IList)Activator.CreateInstance(ft);
						for (int i = 0; i < PLACEHOLDER_ARRAY_LENGTH; i++)
						{
							list.Add(Placeholder(c.transform, f.Name + i, ft.GetGenericArguments()[0], filling));
						}
						f.SetValue(c, list);
					}
				}
			}
			filling.RemoveAt(filling.Count - 1);
		}

		private static bool IsObjectField(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		private static object Placeholder(Transform parent, string name, Type type, List<Type> filling)
		{
			GameObject go = new GameObject(name);
			go.m_IsPlaceholder = true;
			go.transform.SetParentQuietly(parent);
			if (type == typeof(GameObject))
			{
				return go;
			}
			if (type == typeof(Transform))
			{
				return go.transform;
			}
			if (type.IsAbstract || type.IsInterface)
			{
				return null;
			}
			Component c = AddComponent(go, SceneType(go, type));
			// A type already being filled above (or too deep) keeps its own fields empty.
			if (c != null && !filling.Contains(type) && filling.Count < FILL_DEPTH)
			{
				Fill(c, filling);
			}
			return c;
		}
	}
}
