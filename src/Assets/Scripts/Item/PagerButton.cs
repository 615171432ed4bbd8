/*
 * Eight handlers for the next and previous pages of the all, equip, use and other lists; each one
 * plays the select sound and changes nothing else. Start looks up ItemManager on an object named
 * ItemWindow and throws if that object is missing.
 */
using UnityEngine;

public class PagerButton : MonoBehaviour
{
	private ItemManager itemManager;
	private int nowPage;
	
	
	void Start()
	{
		itemManager = GameObject.Find("ItemWindow").GetComponent<ItemManager>();
	}
	
	
	public void NextAllItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}

	
	public void NextEquipItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
	
	
	public void NextUseItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
	
	
	public void NextOthreItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
	
	
	public void PreviousAllItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
	
	
	public void PreviousEquipItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
	
	
	public void PreviousUseItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
	
	
	public void PreviousOthreItemPage()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
}
