// Stand-in for the touch handling of Unity's input module (StandaloneInputModule), driven by the host instead of a
// raycast: the host says which object the finger is on. It sends the pointer events in the module's order and feeds
// Input's mouse (Unity simulates the mouse with touches), so scripts reading Input see the same touch.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class PointerInput
	{
		static PointerEventData s_Data;

		/// <summary>The press in progress (between Down and Up), or null.</summary>
		public static PointerEventData current { get { return s_Data; } }
		public static bool isPressed { get { return s_Data != null; } }

		/// <summary>A tap: Down then Up on the same object (a Button's onClick runs).</summary>
		public static void Click(GameObject target) { Down(target); Up(); }
		public static void Click(GameObject target, Vector2 position) { Down(target, position); Up(); }

		/// <summary>The finger touches target where the main camera shows it: enter, down (up the hierarchy), then the drag candidate is set up.</summary>
		public static PointerEventData Down(GameObject target) { return Down(target, target == null ? Vector2.zero : (Vector2)Camera.main.WorldToScreenPoint(target.transform.position)); }
		public static PointerEventData Down(GameObject target, Vector2 position)
		{
			if (s_Data != null) Up();
			Input.MoveMouse(position);
			Input.SetMouseButton(true);
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = position;
			data.pressPosition = position;
			data.eligibleForClick = true;
			s_Data = data;
			if (target == null) return data;

			Enter(data, target);
			GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
			if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			data.pointerPress = pressed;
			data.rawPointerPress = target;
			data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
			return data;
		}

		/// <summary>The pressed finger moves: past the drag threshold the drag begins (the press is then cancelled: no click), then each move drags.</summary>
		public static void Move(Vector2 position)
		{
			Input.MoveMouse(position);
			PointerEventData data = s_Data;
			if (data == null) return;
			data.delta = position - data.position;
			data.position = position;
			if (data.pointerDrag == null) return;
			if (!data.dragging)
			{
				if ((position - data.pressPosition).magnitude < 10) return;   // the drag threshold, in pixels
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
				data.dragging = true;
			}
			if (data.pointerPress != data.pointerDrag)
			{
				ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
				data.eligibleForClick = false;
				data.pointerPress = null;
				data.rawPointerPress = null;
			}
			ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
		}

		/// <summary>The finger leaves the screen over the object it pressed.</summary>
		public static void Up()
		{
			GameObject over = null;
			if (s_Data != null) over = s_Data.rawPointerPress != null ? s_Data.rawPointerPress : s_Data.pointerEnter;
			Up(over);
		}
		/// <summary>The finger leaves the screen over releasedOver: up to the pressed object, the click when released over
		/// the object that handles it, the end of a drag, then exit (a touch stops hovering when it ends).</summary>
		public static void Up(GameObject releasedOver)
		{
			Input.SetMouseButton(false);
			PointerEventData data = s_Data;
			if (data == null) return;
			s_Data = null;
			data.delta = Vector2.zero;
			ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
			GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(releasedOver);
			if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
				ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
			data.eligibleForClick = false;
			data.pointerPress = null;
			data.rawPointerPress = null;
			if (data.pointerDrag != null && data.dragging)
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
			data.dragging = false;
			data.pointerDrag = null;
			Exit(data);
		}

		static void Enter(PointerEventData data, GameObject target)
		{
			data.pointerEnter = target;
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				data.hovered.Add(t.gameObject);
				ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
			}
		}

		static void Exit(PointerEventData data)
		{
			foreach (GameObject go in new List<GameObject>(data.hovered))
				ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
			data.hovered.Clear();
			data.pointerEnter = null;
		}
	}
}
