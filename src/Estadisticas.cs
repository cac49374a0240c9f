/*
 * Measures slot odds offline. Five seconds after Start it runs SlotGame's result and win check a
 * million times inside one method, then writes the tallies to SlotGame.txt. The tallies are filled
 * only through AddJugada, AddGanada and AddFiveWilds, and ChancesTable's prize combinations group
 * them into eight prize totals.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using BE;

public class Estadisticas : MonoBehaviour {


	/// <summary>
	/// Wins per symbol and match length: the row is the symbol and the column is matchCount minus
	/// 1, for up to 5 symbols and 5 matches.
	/// </summary>
	int[,] ganadas = new int[5,5];
	int jugadas;
	string path = "SlotGame.txt";
	int simulations = 1000000;

	int wilds = 0;

	protected void Start(){
		Invoke ("StartSimulation", 5f);
	}

	protected void StartSimulation(){

		// wilds is not cleared here, so it counts from the object's creation.
		jugadas = 0;
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				this.ganadas [i, j] = 0;
			}
		}

		SlotGame sg = FindObjectOfType<SlotGame> ();

		for (int i = 0; i < simulations; i++) {
			sg.ApplyResult ();
			sg.CheckWin ();
		}


		// CreateText overwrites any earlier report at this relative path.
		StreamWriter writer = File.CreateText (path);

		writer.WriteLine ("Cantidad de juegos = {0}:", this.jugadas);
		writer.WriteLine (" ");
		writer.WriteLine ("Las combinaciones deben ser consecutivas e iniciadas por el primer simbolo a la izquierda");
		writer.WriteLine (" ");

		int prize15 = 0;
		int prize40 = 0;
		int prize50 = 0;
		int prize90 = 0;
		int prize160 = 0;
		int prize240 = 0;
		int prize400 = 0;
		int prize1600 = 0;

		for (int i = 0; i < 5; i++) {
			writer.WriteLine ("Simbol {0}:", (i + 1));
			writer.WriteLine (" ");
			for (int j = 0; j < 5; j++) {
				// Rates divide by simulations, not jugadas, so 25,000 wins out of a million print
				// as 2.50000%.
				writer.WriteLine ("{0} Combinaciones =  {1}. Success Rate: " + ((100.0f * ganadas [i, j] / simulations)).ToString ("f5") + "%", j+1, ganadas [i, j]);
			}
			writer.WriteLine (" ");
			writer.WriteLine (" ");
		}

		Dictionary<PrizeType, List<int[]>> prizeCombination = ChancesTable.instance.prizesCombination;

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_A]) {
			// Each combination holds a symbol index and a 1-based match count, so {2,3} adds
			// ganadas[2,2].
			prize15 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_B]) {
			prize40 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_C]) {
			prize50 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_D]) {
			prize90 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_E]) {
			prize160 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_F]) {
			prize240 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_G]) {
			prize400 += ganadas [combination [0], combination [1]-1];
		}

		foreach (int[] combination in prizeCombination[PrizeType.PRIZE_H]) {
			prize1600 += ganadas [combination [0], combination [1]-1];
		}



		writer.WriteLine (" ");
		// Prize lines use the same base, so 1,200 hits print as 0.12.
		writer.WriteLine ("prize15: " + 100.0f * prize15 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize40: " + 100.0f * prize40 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize50: " + 100.0f * prize50 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize90: " + 100.0f * prize90 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize160: " + 100.0f * prize160 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize240: " + 100.0f * prize240 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize400: " + 100.0f * prize400 / simulations);
		writer.WriteLine (" ");
		writer.WriteLine ("prize1600: " + 100.0f * prize1600 / simulations);

		if (wilds > 0) {
			writer.WriteLine (" ");
			writer.WriteLine (" ");
			writer.WriteLine ("Five in a Row Wilds: " + wilds);
			writer.WriteLine (" ");
		}

		writer.Close ();

		print ("FINISH!!!!");

	}

	public void AddJugada(){
		this.jugadas++;
	}

	public void AddFiveWilds(){
		this.wilds++;
	}

	/// <summary>
	/// matchCount is 1-based; a value of 0 or above 5, or a symbol outside 0 to 4, throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void AddGanada(int symbol, int matchCount){
		this.ganadas [symbol, matchCount-1]++;
	}

}
