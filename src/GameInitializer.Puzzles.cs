using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The objects of the puzzle mini-games: Tile Puzzle, Sudoku and Necklace.
/// </summary>
public partial class GameInitializer {
	/// <summary>
	/// Tile Puzzle: eight picture tiles and "tile_empty", all tagged "Player", on the 3x3 grid of
	/// 142 by 140 that TilePuzzleManager checks, the gap at the last cell; "tile_9", the last piece
	/// of the picture, lies transparent under the gap until the puzzle is solved.
	/// </summary>
	private void createTilePuzzle () {
		GameObject end_animation = createMiniGameCommon();
		Texture[] pieces = new Texture[8];
		for (int i = 0; i < 8; i++) {
			pieces[i] = (Texture)Resources.Load("Inspector/Tile Puzzle/tile_puzzle_" + (i + 1), typeof(Texture2D));
		}
		for (int i = 0; i < 8; i++) {
			GameObject tile = createMiniGameSprite("tile_" + (i + 1), null, tilePuzzleCell(i), 140f, 138f, null, true);
			tile.tag = "Player";
			tile.AddComponent<PuzzleTile>().textureID = pieces;
		}
		GameObject tile_empty = new GameObject("tile_empty");
		tile_empty.tag = "Player";
		tile_empty.transform.position = tilePuzzleCell(8);
		GameObject tile_9 = createMiniGameSprite("tile_9", "Tile Puzzle/tile_puzzle_9", tilePuzzleCell(8), 140f, 138f, null, false);
		tile_9.renderer.material.color = new Color(1f, 1f, 1f, 0f);

		TilePuzzleManager manager = new GameObject("gameManager").AddComponent<TilePuzzleManager>();
		manager.Tiles = new List<GameObject>();
		manager.prefabEndGame = end_animation;
	}

	/// <summary>
	/// Where TilePuzzleManager wants the tile of id i (the gap's cell is 8).
	/// </summary>
	private static Vector3 tilePuzzleCell (int i) {
		return new Vector3(i % 3 * 142 - 152, 189 - i / 3 * 140, 100f);
	}

	/// <summary>
	/// Sudoku: "Tiles" holds the 16 "Player"-tagged tiles of a 4x4 grid (tilePosition 0-15, row by
	/// row from the top), each stepping through three stages to the last; the four icons stand
	/// beside the grid, and each icon's cursor prefab carries the icon's texture.
	/// </summary>
	private void createSudoku () {
		GameObject end_animation = createMiniGameCommon();
		Texture2D[] stages = new Texture2D[3];
		for (int i = 0; i < 3; i++) {
			stages[i] = (Texture2D)Resources.Load("Inspector/Sudoku/sudoku_stage_" + i, typeof(Texture2D));
		}
		GameObject tiles = new GameObject("Tiles");
		for (int i = 0; i < 16; i++) {
			GameObject tile_object = createMiniGameSprite("tile_" + i, null, new Vector3(i % 4 * 124 - 250, 200 - i / 4 * 124, 100f), 120f, 120f, null, true);
			tile_object.tag = "Player";
			tile_object.transform.parent = tiles.transform;
			tile sudoku_tile = tile_object.AddComponent<tile>();
			sudoku_tile.tilePosition = i;
			sudoku_tile.textureAvailible = stages;
			sudoku_tile.clickNumber = stages.Length - 1;
		}

		SudokuGameManager manager = new GameObject("gameManager").AddComponent<SudokuGameManager>();
		string[] icons = { "circle", "circle2", "square", "triangle" };
		GameObject[] cursors = new GameObject[4];
		manager._inv_cursors = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			string texture = "Sudoku/sudoku_icon_" + icons[i];
			manager._inv_cursors[i] = createMiniGameSprite("icon_" + icons[i], texture, new Vector3(380f, 180 - i * 120, 100f), 100f, 100f, null, true);
			cursors[i] = createMiniGameSprite("cursor_" + icons[i], texture, Vector3.zero, 80f, 80f, null, false);
			cursors[i].AddComponent<SudokuCursorManager>().type = "icon_" + icons[i];
			// The cursor is placed unturned (Quaternion.identity), so it faces the camera in its local x/y.
			cursors[i].transform.localScale = new Vector3(80f, 80f, 1f);
			cursors[i].SetActive(false);
		}
		manager.cursor_circle = cursors[0];
		manager.cursor_circle2 = cursors[1];
		manager.cursor_square = cursors[2];
		manager.cursor_triangle = cursors[3];
		manager.end_sprite = end_animation;
	}

	/// <summary>
	/// Necklace: "NecklaceManager" and the 19 pieces under "Puzzle Pieces", laid out in a row at the
	/// top; each piece's place lies on the curve of the necklace below, at the piece's own depth.
	/// </summary>
	private void createNecklace () {
		GameObject end_animation = createMiniGameCommon();
		new GameObject("NecklaceManager").AddComponent<NecklaceManager>()._mini_game_end_animation = end_animation;
		GameObject pieces = new GameObject("Puzzle Pieces");
		for (int i = 0; i < 19; i++) {
			GameObject piece = createMiniGameSprite("piece_" + (i + 1), "Necklace/necklace_piece", new Vector3(i * 50 - 450, 280f, 10f), 36f, 36f, null, true);
			piece.transform.parent = pieces.transform;
			piece.AddComponent<Necklace>()._correct_pos = new Vector3(i * 40 - 360, (i - 9) * (i - 9) * 4 - 150, 10f);
		}
	}
}
