// Stand-in for Unity's UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems): only the
// members that the scripts call. The host wires each Button's handler and clicks it.
using System;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}

	public interface IBeginDragHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IDropHandler {
		void OnDrop(PointerEventData eventData);
	}
}
