using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ТОЛЬКО ДЛЯ РЕДАКТОРА. Тут только инстумент для тестов в редакторе
/// </summary>
[ExecuteInEditMode]
public class COUNT_TEST : MonoBehaviour {
								// ТОЛЬКО ДЛЯ РЕДАКТОРА. Тут только инстумент для тестов в редакторе
	public bool test;

	[Space(10)]
	public int Gold;
	public int Crys;
	public int Star;
	[Space(10)]
	public int RequiredGold;
	public List<GameData.CoinsData> GoldOrder;
	[Space(10)]
	public int RequiredCrys;
	public List<GameData.CoinsData> CrystallOrder;

	[Space(20)]
	public GameData GD;

	void Update () {
		// ТОЛЬКО ДЛЯ РЕДАКТОРА. Тут только инстумент для тестов в редакторе
		if (!Application.isEditor) {
			enabled = false;
			Destroy (this);
			return;
		}
		if (!test)
			return;
		// Cleared at once so the calculation runs a single time per tick of the box.
		test = false;

		if (GD == null)
			return;

		// The real balances are saved and restored around the calls, so the test values never
		// remain in GameData.
		int iGold = GameData.MyGold;
		int iMadal = GameData.MyMedal;
		int iBrill = GameData.MyBrilliant;

		GameData.MyGold = Gold;
		GameData.MyMedal = Star;
		GameData.MyBrilliant = Crys;

		GoldOrder = GD.GetRequiredOrderGold (RequiredGold);
		CrystallOrder = GD.GetRequiredOrderCrystall (RequiredCrys);

		GameData.MyGold = iGold;
		GameData.MyMedal = iMadal;
		GameData.MyBrilliant = iBrill;
	}

}
