// Stand-in for the Android plug-ins' shared base: events with and without a CEvent, and
// SA_Singleton<T>, a kept object made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

public class CEvent
{
	public string name;
	public object data;
	public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class EventDispatcher : MonoBehaviour
{
	Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	List<Delegate> For(string name)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(name, out list)) listeners[name] = list = new List<Delegate>();
		return list;
	}

	public void addEventListener(string name, EventHandlerFunction handler) { For(name).Add(handler); }
	public void addEventListener(string name, DataEventHandlerFunction handler) { For(name).Add(handler); }
	public void removeEventListener(string name, EventHandlerFunction handler) { For(name).Remove(handler); }
	public void removeEventListener(string name, DataEventHandlerFunction handler) { For(name).Remove(handler); }

	public void dispatch(string name, object data = null)
	{
		foreach (Delegate d in For(name).ToArray())
		{
			if (d is EventHandlerFunction) ((EventHandlerFunction)d)();
			else ((DataEventHandlerFunction)d)(new CEvent(name, data));
		}
	}
}

public class SA_Singleton<T> : EventDispatcher where T : MonoBehaviour
{
	static T _instance;
	static bool wasDestroyed;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = (T)go.AddComponent(typeof(T));
				}
				wasDestroyed = false;
			}
			return _instance;
		}
	}

	public static bool IsDestroyed { get { return wasDestroyed || _instance == null; } }

	protected virtual void OnDestroy() { wasDestroyed = true; }
}
