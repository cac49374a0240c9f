using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The prizes of the Spin table, by value id: PRIZE_A is id 1 (15 points) … PRIZE_H is id 8 (1600).
/// </summary>
public enum PrizeType {
	PRIZE_A,
	PRIZE_B,
	PRIZE_C,
	PRIZE_D,
	PRIZE_E,
	PRIZE_F,
	PRIZE_G,
	PRIZE_H
}

/// <summary>
/// Keeps every table of the game (Spin, Double, Meteorite, Hit, Meteorite Event, Missile Event) by
/// name and value id, draws a value by its "p", and knows which reels show each prize.
/// </summary>
public class ChancesTable {

	public class DoubleResult {
		public bool win;
		public int multiplier;
	}

	private static ChancesTable _instance;

	public MultiKeyDictionary<string, int, JSONObject> table;

	/// <summary>
	/// Each combination is {symbol, matchCount}: a run of that symbol from the leftmost reel. Every
	/// run belongs to exactly one prize; symbol 4 is the wild.
	/// </summary>
	public Dictionary<PrizeType, List<int[]>> prizesCombination;

	public static ChancesTable instance{
		get{
			if(_instance == null){
				_instance = new ChancesTable();
			}
			return _instance;
		}
	}

	public void Init(){
		table = new MultiKeyDictionary<string, int, JSONObject>();
		prizesCombination = new Dictionary<PrizeType, List<int[]>>();
		prizesCombination[PrizeType.PRIZE_A] = Combinations(0,1, 1,1, 2,1, 3,1, 4,1);
		prizesCombination[PrizeType.PRIZE_B] = Combinations(0,2, 1,2, 2,2);
		prizesCombination[PrizeType.PRIZE_C] = Combinations(3,2, 4,2, 0,3);
		prizesCombination[PrizeType.PRIZE_D] = Combinations(1,3, 2,3, 3,3);
		prizesCombination[PrizeType.PRIZE_E] = Combinations(4,3, 0,4, 1,4);
		prizesCombination[PrizeType.PRIZE_F] = Combinations(2,4, 3,4, 4,4);
		prizesCombination[PrizeType.PRIZE_G] = Combinations(0,5, 1,5, 2,5, 3,5);
		prizesCombination[PrizeType.PRIZE_H] = Combinations(4,5);
	}

	private static List<int[]> Combinations(params int[] pairs){
		List<int[]> list = new List<int[]>();
		for(int i=0;i<pairs.Length;i+=2){
			list.Add(new int[]{pairs[i], pairs[i+1]});
		}
		return list;
	}

	public void SetTable(JSONObject data){
		for(int i=0;i<data.Count;i++){
			JSONObject values = data[i]["values"];
			for(int j=0;j<values.Count;j++){
				table[data[i]["name"].str][(int)values[j]["id"].n] = values[j];
			}
		}
	}

	/// <summary>
	/// Picks one value of the named table; each value comes with the chance its "p" gives.
	/// </summary>
	public JSONObject Draw(string tableName){
		float r = Random.value;
		JSONObject value = null;
		foreach(JSONObject candidate in table[tableName].Values){
			value = candidate;
			if(r < candidate["p"].n){
				break;
			}
			r -= candidate["p"].n;
		}
		return value;
	}

	public DoubleResult CalculateDoubleChance(){
		DoubleResult result = new DoubleResult();
		result.multiplier = (int)Draw("Double")["r"].n;
		result.win = result.multiplier != 0;
		return result;
	}
}
