// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	// Runtime listeners only; Instantiate does not copy them (as in Unity).
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal List<UnityAction> calls = new List<UnityAction>();

		public void RemoveAllListeners() => calls.Clear();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
	}
}
