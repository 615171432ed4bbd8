/*
 * Holds one clothes item parsed from a row of eleven string fields in fixed column order.
 */
using UnityEngine;

[System.Serializable]
public class KakinClothesItemData{
    public int itemNo;
    public int itemType;
    public string itemName;
    public int buyCrystalNum;
    public int girlStep;
    public string iconName;
    public int saleFlg;
    public string gachaTextAge;
    public string gachaTextLine;
    public int gachaClothType;
    public string paneName;

    /// <summary>
    /// Columns 0 to 10 map in order. int.Parse throws FormatException on a non-numeric value, and a
    /// row shorter than 11 throws IndexOutOfRangeException.
    /// </summary>
    public KakinClothesItemData(string[] clothesItem) {
        itemNo = int.Parse(clothesItem[0]);
        itemType = int.Parse(clothesItem[1]);
        itemName = clothesItem[2];
        buyCrystalNum = int.Parse(clothesItem[3]);
        girlStep = int.Parse(clothesItem[4]);
        iconName = clothesItem[5];
        // A saleFlg of 1 shows the sale badge in KakinClothesButton; any other value hides it.
        saleFlg = int.Parse(clothesItem[6]);
        gachaTextAge = clothesItem[7];
        gachaTextLine = clothesItem[8];
        gachaClothType = int.Parse(clothesItem[9]);
        paneName = clothesItem[10];
    }
}
