using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the ranking reply: one row a player, email and points, highest first.
/// </summary>
public class RankingManager : MonoBehaviour {

	public Text[] rows;

	public void SetRanking(JSONObject data){
		JSONObject ranking = data["ranking"];
		for(int i=0;i<rows.Length;i++){
			if(i < ranking.Count){
				rows[i].text = (i + 1) + ". " + ranking[i]["email"].str + "  " + ranking[i]["points"].n.ToString("#,##0");
			}else{
				rows[i].text = string.Empty;
			}
		}
	}
}
