using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 押しっぱなし判定（押している間 isPressed が true）
/// </summary>
public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	public bool isPressed { get; private set; }

	public void OnPointerDown(PointerEventData eventData)
	{
		isPressed = true;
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
