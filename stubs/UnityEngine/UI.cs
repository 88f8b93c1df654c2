// Stand-in for the game engine: the interface components, their click events and the pointer handler.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Button : Component {
		/// <summary>
		/// Nothing in this stub reads interactable, unlike Unity, where a button that is not
		/// interactable ignores pointer clicks.
		/// </summary>
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls) call(); }
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }

	public interface IPointerEnterHandler {
		void OnPointerEnter(PointerEventData eventData);
	}
}
