using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PuzzleTests : GameTest
{
	// The AMIND04_MG01 prefab as the minigame scene holds it: the driver, a 6x6 grid of tiles named Tile[r,c] on the MG layer, the liquid.
	static void MatchThreePrefab()
	{
		Scene.Prefab("Prefabs/Particles/ParticleAMIND04_MG01", p => p.AddComponent<ParticleSystem>());
		Scene.Prefab("Prefabs/Minigames/AMIND04_MG01", root =>
		{
			root.AddComponent<AMIND04_MG01>().board = new AMIND04_MG01Board();
			for (int r = 0; r < 6; r++)
				for (int c = 0; c < 6; c++)
					Scene.Clickable(root, "Tile[" + r + "," + c + "]", "MG", new Vector3(c - 2.5f, 2.5f - r, 0), 0.1f);
			Scene.Child(root, "Liquid", typeof(tk2dSprite)).transform.localPosition = new Vector3(0, 1, 0);
		});
	}

	static AMIND04_MG01 OpenMatchThree()
	{
		Scene.Location();
		MatchThreePrefab();
		GameObject minigame = Scene.OpenMinigame("AMIND04_MG01", null);
		Frames(18);
		return minigame.GetComponent<AMIND04_MG01>();
	}

	static int[,] Tiles(AMIND04_MG01Board board)
	{
		int[,] t = new int[6, 6];
		for (int r = 0; r < 6; r++) for (int c = 0; c < 6; c++) t[r, c] = board.GetTile(r, c);
		return t;
	}

	// Swaps two tiles by clicking them, then lets the swap and any cascade play out.
	static void Swap(int ar, int ac, int br, int bc)
	{
		Click(GameObject.Find("Tile[" + ar + "," + ac + "]"));
		Click(GameObject.Find("Tile[" + br + "," + bc + "]"));
		Seconds(3f);
	}

	[Fact]
	public void MatchThree_WrongSwapIsUndone_RightSwapsFillTheLiquidToSuccess()
	{
		AMIND04_MG01 game = OpenMatchThree();
		Assert.NotNull(game);
		Assert.IsType<AMIND04_MG01_State_SELECTA>(game.currentState);

		// (0,0)=1 with (0,1)=5 makes no run: the swap is put back.
		int[,] before = Tiles(game.board);
		Assert.False(game.board.CheckSwap(0, 0, 0, 1));
		Swap(0, 0, 0, 1);
		Assert.Equal(before, Tiles(game.board));
		Assert.IsType<AMIND04_MG01_State_SELECTA>(game.currentState);

		// Play right moves until the liquid is full: success reaches the logic, which closes the minigame.
		LogicElement element = LogicManager.currentActiveLogicElement;
		for (int moves = 0; moves < 200 && game; moves++)
		{
			bool moved = false;
			for (int r = 0; r < 6 && !moved; r++)
				for (int c = 0; c < 5 && !moved; c++)
					if (game.board.CheckSwap(r, c, r, c + 1)) { Swap(r, c, r, c + 1); moved = true; }
			for (int r = 0; r < 5 && !moved; r++)
				for (int c = 0; c < 6 && !moved; c++)
					if (game.board.CheckSwap(r, c, r + 1, c)) { Swap(r, c, r + 1, c); moved = true; }
			Assert.True(moved || !game, "the board has no move left");
		}
		Assert.True(element.done);
		Assert.False(game);
		Assert.Contains("SUCCESS", Debug.logs);
	}

	[Fact]
	public void MatchThree_RunsClearOnceEach_AndAnLShapeKeepsBothArms()
	{
		AMIND04_MG01Board board = new AMIND04_MG01Board();
		board.Initialize();
		int[,] grid = { { 1, 1, 1, 2, 3, 4 }, { 1, 5, 6, 3, 4, 5 }, { 1, 6, 2, 4, 5, 6 }, { 2, 3, 4, 5, 6, 2 }, { 3, 4, 5, 6, 2, 3 }, { 4, 5, 6, 2, 3, 4 } };
		for (int r = 0; r < 6; r++) for (int c = 0; c < 6; c++) board.SetTile(r, c, grid[r, c]);

		Assert.True(board.Check());
		// The row (0,0..2) and the column (0..2,0) both clear; the corner belongs to both runs.
		Assert.Equal(6, board.lastExploded.Count);
		foreach (int[] cell in new[] { new[] { 0, 0 }, new[] { 0, 1 }, new[] { 0, 2 }, new[] { 1, 0 }, new[] { 2, 0 } })
			Assert.Equal(0, board.GetTile(cell[0], cell[1]));
		Assert.Equal(5, board.GetTile(1, 1));

		// A run of four counts four tiles, not five.
		board.lastExploded.Clear();
		int[] row = { 3, 3, 3, 3, 1, 2 };
		for (int c = 0; c < 6; c++) board.SetTile(5, c, row[c]);
		for (int r = 0; r < 5; r++) for (int c = 0; c < 6; c++) board.SetTile(r, c, (r + c) % 2 == 0 ? 4 : 5 + (r % 2));
		board.Check();
		List<AMIND04_MG01Tile> rowCells = board.lastExploded.FindAll(t => t.r == 5);
		Assert.Equal(4, rowCells.Count);
	}
}
