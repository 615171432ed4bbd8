/*
 * Tracks whether the pointer is held on this object and fires onLongPress once per press after
 * durationThreshold seconds. Pointer down resets the timer, Update adds each frame's time while
 * held, and releasing or leaving the object ends the press.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 押しっぱなし判定（押している間 isPressed が true、durationThreshold 秒を過ぎたら onLongPress を一度呼ぶ）
/// </summary>
public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	public float durationThreshold = 0.5f;
	public UnityEvent onLongPress = new UnityEvent();

	public bool isPressed { get; private set; }
	private float pressTime;
	private bool longPressTriggered;

	public void OnPointerDown(PointerEventData eventData)
	{
		isPressed = true;
		pressTime = 0f;
		longPressTriggered = false;
	}

	void Update()
	{
		// Once the event has fired, counting stops until the next pointer down clears
		// longPressTriggered, so one press never fires twice.
		if (!isPressed || longPressTriggered)
		{
			return;
		}

		pressTime += Time.deltaTime;
		if (pressTime >= durationThreshold)
		{
			longPressTriggered = true;
			onLongPress.Invoke();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		EndPress();
	}

	// 指がボタンから外れたら押下終了
	public void OnPointerExit(PointerEventData eventData)
	{
		EndPress();
	}

	// 押下終了
	public void EndPress()
	{
		isPressed = false;
	}
}
