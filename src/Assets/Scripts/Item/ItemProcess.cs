/*
 * Handles taps and long presses on one bag item button. A tap sends the button to
 * ItemManager.ItemProcess, and holding it for DETAIL_VIEW_TIME seconds shows the item's details
 * through ItemController. BtnDown starts a hold, and Update adds time while LongPressButton
 * reports a press, then clears the state on release.
 */
using UnityEngine;
using UnityEngine.UI;


public class ItemProcess : MonoBehaviour
{
	private const float DETAIL_VIEW_TIME = 0.1f;
	
	private ItemController itemController;
	
	private ItemManager itemManager;
	private LongPressButton longPress;
	
	
	
	private float timer;
	
	private bool longtapFlg;
	private bool detailFlg;
	
	private bool disableFlg;
	
	private int shopFlg;
	
	
	void Start()
	{
		itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		itemManager = GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).GetComponent<ItemManager>();
		longPress = this.gameObject.GetComponent< LongPressButton >();
	}
	



	public void SelectItem()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

		// While longtapFlg is set the tap is ignored; Update clears the flag only after it sees
		// the release in a frame.
		if (longtapFlg)
		{
		}
		else
		{
			itemManager.ItemProcess (this.gameObject);
		}
	}
	
	

	
	public void BtnDown()
	{
		if (disableFlg)
		{
			return;
		}
		
		longtapFlg = true;
	}
	
	
	void Update()
	{
		if (!longtapFlg)
		{
			return;
		}
		
		if (longtapFlg && longPress.isPressed && !detailFlg)
		{
			timer += Time.deltaTime;
			
			if (timer >= DETAIL_VIEW_TIME)
			{
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
				itemController.ShowItemDetail(
					this.gameObject.GetComponent<ShopItemData>().shopItem.itemDetail);
				// Stops the details from reopening every frame of the same hold until the press is
				// released.
				detailFlg = true;
			}
		}
		else if (longtapFlg && !longPress.isPressed)
		{
			longtapFlg = false;
			detailFlg = false;
			timer = 0f;
		}
	}
}
