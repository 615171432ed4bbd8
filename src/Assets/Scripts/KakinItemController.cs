/*
 * Keeps the clothes and hairstyle catalogues in GameData current from two server CSV files. Start
 * copies the cached lists out of GameData and then launches both downloads at the same time. When
 * a download succeeds, its coroutine rebuilds its lists, writes them back to GameData and saves.
 * On an error or blank text, the coroutine logs and leaves the cached lists in place.
 * CreateGirlStepClothesList later filters the full clothes list for one growth step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 課金用アイテム（洋服、髪型）のコントローラークラス
/// </summary>
public class KakinItemController : MonoBehaviour
{
	private GameData gameData;		//ゲームデータ

	// 衣装データ全てのリスト
	public ArrayList clothesDataList;
	// 髪型データ全てのリスト
	public ArrayList reformDataList;

	// 衣装クリスタルでの解禁アイテムリスト
	public ArrayList crystalClothesDataList;
	// 髪型クリスタルでの解禁アイテムリスト
	public ArrayList crystalReformDataList;

	// 衣装ガチャの3種類のリスト
	public ArrayList gachaClothesDataList;

	// 女の子の成長段階で出現する衣装リスト
	public ArrayList girlStepClothesDataList;

	// 衣装ガチャの種類の数
	public int gachaClothesNum;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}
	
	void Start ()
	{
		// These are the same list objects that GameData holds, so calling Clear or Add on them, as
		// CreateGirlStepClothesList does, also changes GameData's lists.
		clothesDataList = gameData.clothesDataList;
		reformDataList = gameData.reformDataList;
		crystalClothesDataList = gameData.crystalClothesDataList;
		crystalReformDataList = gameData.crystalReformDataList;
		gachaClothesDataList = gameData.gachaClothesDataList;
		girlStepClothesDataList = gameData.girlStepClothesDataList;
		gachaClothesNum = gameData.gachaClothesNum;

		StartCoroutine ( GetClothesData() );
		StartCoroutine(GetReformData());
	}

	void Update()
	{
	}

	/// <summary>
	/// サーバーから洋服データをもらってくる
	/// </summary>
	/// <returns>The new info.</returns>
	private IEnumerator GetClothesData()
	{
		//ファイル読込
		WWW www = new WWW (Constant.CLOTHES_DATA_FILE);
		yield return www;
		// エラーチェック
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("何らかのエラー");
			yield break;
		}
		//商品情報ファイル取得前
		if (www.text == null || www.text.Trim () == string.Empty) {
			Debug.Log ("テキストが空");
			yield break;
		}

		clothesDataList = new ArrayList();
		crystalClothesDataList = new ArrayList();
		gachaClothesDataList = new ArrayList();
		gachaClothesNum = 0;
			

		string fileStr = www.text;
		//1行を配列に格納
		string[] data = fileStr.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		//列を配列に格納
		for (int i = 0; i<data.Length; i++) {
			// The lines come from a newline split that drops empty entries, such as the one after
			// a trailing newline, so each remaining line becomes one record.
			string[] file = data[i].Split(',');
			KakinClothesItemData getData = new KakinClothesItemData (file);
		
			clothesDataList.Add (getData);

			// Column 0 is the numeric id and column 1 the category. A 0 adds the item to the
			// crystal list unless costumeList already has its id, a 1 adds it to the gacha list,
			// and any other value leaves it only in the full list. A column that int.Parse cannot
			// read throws and ends the coroutine before GameData is updated.
			if (int.Parse (file [1]) == 0 && !gameData.costumeList.Contains (int.Parse (file [0]))) {
				crystalClothesDataList.Add (getData);
			}else if(int.Parse (file[1]) == 1)
			{
				gachaClothesDataList.Add(getData);
				//一番でかい数字を探す
				if (gachaClothesNum < getData.gachaClothType){
					gachaClothesNum =  getData.gachaClothType;
				}
			}
		}

		gameData.clothesDataList = clothesDataList;
		gameData.crystalClothesDataList = crystalClothesDataList;
		gameData.gachaClothesDataList = gachaClothesDataList;
		gameData.gachaClothesNum = gachaClothesNum;
		
		//ここで、データ保存
		gameData.Save();
	}
	
	/// <summary>
	/// サーバーから髪型データをもらってくる
	/// </summary>
	/// <returns>The new info.</returns>
	private IEnumerator GetReformData()
	{
		//ファイル読込
		WWW www = new WWW (Constant.REFORM_DATA_FILE);
		yield return www;
		// エラーチェック
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("何らかのエラー");
			yield break;
		}
		//商品情報ファイル取得前
		if (www.text == null || www.text.Trim () == string.Empty) {
			Debug.Log ("テキストが空");
			yield break;
		}
		
		reformDataList = new ArrayList();
		crystalReformDataList = new ArrayList();

		string fileStr = www.text;
		//1行を配列に格納
		string[] data = fileStr.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		//列を配列に格納
		for (int i = 0; i<data.Length; i++) {
			string[] file = data[i].Split(',');
			KakinReformItemData getData = new KakinReformItemData (file);
			
			reformDataList.Add (getData);
			
			// Hairstyles whose id is not yet in reformList go into the crystal list.
			if (!gameData.reformList.Contains (int.Parse (file [0]))) {
				crystalReformDataList.Add (getData);
			}
		}
		gameData.reformDataList = reformDataList;
		gameData.crystalReformDataList = crystalReformDataList;

		//ここで、データ保存
		gameData.Save();
	}

	/// <summary>
	/// 女の子の成長段階に応じての衣装リストを作る
	/// </summary>
	/// <param name="girlStep">Girl step.</param>
	public void CreateGirlStepClothesList(int girlStep){
		girlStepClothesDataList.Clear();
		foreach( KakinClothesItemData info in clothesDataList ) 
		{
			// 99 matches every step. The foreach casts each entry to KakinClothesItemData, so the
			// list must hold only that type and Start must already have filled it.
			if(info.girlStep == 99 || info.girlStep == girlStep)
			{
				girlStepClothesDataList.Add(info);
			}
		}
	}
}
