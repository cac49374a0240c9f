using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace BE{
	[System.Serializable]
	public class WinPrize {
		public int amount;
	}

	/// <summary>
	/// The reels of the pay line. A spin draws its prize from the Spin table, lays the reels to show
	/// it, stops them one by one and reads them back.
	/// </summary>
	public class SlotGame : MonoBehaviour {

		public Symbol[] symbols;
		public int[] reels = new int[5];
		public float reelStopDelay = 0.4f;
		public WinPrize winPrize = new WinPrize();
		public IntEvent ReelStopCallback = new IntEvent();
		public UnityEvent SpinEndCallback = new UnityEvent();

		public int[] SplashCount = new int[5];
		public int SplashActive;
		public bool InSplashShow;

		private bool spinning;
		private Estadisticas estadisticas;

		void Awake(){
			estadisticas = FindObjectOfType<Estadisticas>();
		}

		public void Spin(){
			if(spinning){
				return;
			}
			spinning = true;
			ApplyResult();
			StartCoroutine(StopReels());
		}

		private IEnumerator StopReels(){
			for(int i=0;i<reels.Length;i++){
				yield return new WaitForSeconds(reelStopDelay);
				ReelStopCallback.Invoke(i);
			}
			CheckWin();
			spinning = false;
			SpinEndCallback.Invoke();
		}

		/// <summary>
		/// Lays one combination of the drawn prize on the reels: the run of its symbol from the left,
		/// ended by another symbol when it is shorter than the reels.
		/// </summary>
		public void ApplyResult(){
			PrizeType prize = (PrizeType)((int)ChancesTable.instance.Draw("Spin")["id"].n - 1);
			List<int[]> combinations = ChancesTable.instance.prizesCombination[prize];
			int[] combination = combinations[Random.Range(0, combinations.Count)];
			for(int i=0;i<reels.Length;i++){
				if(i < combination[1]){
					reels[i] = combination[0];
				}else if(i == combination[1]){
					reels[i] = (combination[0] + Random.Range(1, symbols.Length)) % symbols.Length;
				}else{
					reels[i] = Random.Range(0, symbols.Length);
				}
			}
		}

		public void CheckWin(){
			int matchCount = 1;
			while(matchCount < reels.Length && reels[matchCount] == reels[0]){
				matchCount++;
			}
			winPrize.amount = 0;
			foreach(KeyValuePair<PrizeType, List<int[]>> prize in ChancesTable.instance.prizesCombination){
				foreach(int[] combination in prize.Value){
					if(combination[0] == reels[0] && combination[1] == matchCount){
						winPrize.amount = (int)ChancesTable.instance.table["Spin"][(int)prize.Key + 1]["r"].n;
					}
				}
			}
			if(estadisticas != null){
				estadisticas.AddJugada();
				estadisticas.AddGanada(reels[0], matchCount);
				if(matchCount == reels.Length && symbols[reels[0]].IsWild()){
					estadisticas.AddFiveWilds();
				}
			}
		}

		/// <summary>
		/// In frenzy mode the prize is multiplied before it is paid.
		/// </summary>
		public void ClaimAmount(){
			if(GameProperties.instance.inFrenzyMode){
				winPrize.amount = winPrize.amount * FrenzyMode.FRENZY_MULTIPLIER;
			}
			ConnectionManager.instance.Pay(winPrize.amount);
		}
	}
}
