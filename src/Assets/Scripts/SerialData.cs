/*
 * Builds in its constructor the table of serial codes, each pairing a key with a reward type
 * stored as an int from REWARD_TYPE, an amount and a message. The constants are the replies for
 * unknown and already used codes.
 */
using UnityEngine;
using System.Collections;

public class SerialData
{
	public class SerialDataBase
	{
		public string key;
		public int rewardType;
		public int rewardItemNo;
		public int rewardItems;
		public string rewardMessage;
	}
	public ArrayList serialCode;
	public SerialData()
	{
		serialCode = new ArrayList();
		
		SerialDataBase data;
		
		data = new SerialDataBase();
		data.key = "ポケガはじめました";
		data.rewardType = (int)REWARD_TYPE.Crystal;
		data.rewardItems = 10;
		data.rewardMessage = "事前予約ありがとうございます！\r\n\r\nクリスタルの原石を10個手に入れました！";
		serialCode.Add(data);
	}
	
	public enum REWARD_TYPE{
		Crystal,    //クリスタル
		Money,    //お金
		Item,     //アイテム
	}
	
	public const string BADCODE_MESSAGE = "\r\nそのシリアルコードは存在しません。";
	public const string GOTCODE_MESSAGE = "\r\nそのシリアルコードは使用済です。";
}
