/*
 * Holds one reform shop entry, parsed from six strings in a fixed order: number, name, crystal
 * price, shop icon, icon and sale flag. int.Parse throws on a non-numeric number, price or flag,
 * and an array with fewer than six fields throws an index exception.
 */
using UnityEngine;
using UnityEngine.UI;
 
// ボタン1個に入る情報
[System.Serializable]
public class KakinReformItemData
{
		public int itemNo;
		public string itemName;
        public int buyCrystalNum;
        public string iconName_shop;
        public string iconName;
        public int saleFlg;	
		
        public KakinReformItemData (string[] reformItem)
		{
			    this.itemNo = int.Parse(reformItem[0]);
		    this.itemName = reformItem[1];
			this.buyCrystalNum = int.Parse(reformItem[2]);
                this.iconName_shop = reformItem[3];
                this.iconName = reformItem[4];
                this.saleFlg = int.Parse(reformItem[5]);
		}
}
