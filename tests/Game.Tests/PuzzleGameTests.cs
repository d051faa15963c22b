/*
 * Tests Tile Puzzle, Sudoku and Necklace, each entered from its stand in the jungle with its hint
 * closed. The Tile Puzzle helpers map world positions to screen points (world origin at screen
 * (512, 384)) and to cells 0 to 8 in row order. They also read the dealt board and solve it
 * breadth first into a list of cells to click. The Sudoku and Necklace helpers turn tile indexes
 * and piece indexes into screen points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Tile Puzzle, Sudoku and Necklace, reached from their stands in the jungle.</summary>
	public class PuzzleGameTests : GameTest
	{
		/// <summary>The game of the stand, its hint closed with "x".</summary>
		void Enter (float stand_x, float stand_y)
		{
			EnterMiniGame (stand_x, stand_y, true);
			Click (792, 564);
		}

		// ---------------------------------------------------------------- Tile Puzzle

		static Vector3 ScreenOf (Vector3 world) { return new Vector3 (world.x + 512, world.y + 384, 0f); }

		/// <summary>
		/// Columns are 142 units apart starting at x -152, and rows are 140 apart starting at y 189
		/// going down; rounding absorbs small offsets. For example, (-10, 49) gives column 1 and
		/// row 1, which is cell 4.
		/// </summary>
		static int Cell (Vector3 p) { return (int)System.Math.Round ((p.x + 152) / 142) + 3 * (int)System.Math.Round ((189 - p.y) / 140); }

		/// <summary>The id on each of the nine cells as dealt (8 for the gap).</summary>
		static int[] Board ()
		{
			// Each cell starts as 8, so the cell that no PuzzleTile occupies is left as the gap.
			int[] board = Enumerable.Repeat (8, 9).ToArray ();
			foreach (PuzzleTile t in Object.FindObjectsOfType (typeof (PuzzleTile)))
				board[Cell (t.transform.position)] = t.tileID;
			return board;
		}

		/// <summary>The cells to click, in turn, to bring the board home (breadth first); null if it cannot be solved.</summary>
		static List<int> Solve (int[] board)
		{
			string goal = "012345678";
			// Each state is the nine ids as a string with '8' for the gap; the dictionary maps
			// every reached state to the one it came from, and the start state maps to null.
			Dictionary<string, string> from = new Dictionary<string, string> { { string.Concat (board), null } };
			Queue<string> queue = new Queue<string> (from.Keys);
			while (queue.Count > 0 && !from.ContainsKey (goal)) {
				string s = queue.Dequeue ();
				int gap = s.IndexOf ('8');
				// Gives the cells above, below, left and right of the gap. Left and right are set
				// to -1 at the row's edges, and those values, along with cells off the top or
				// bottom, are dropped by the range check.
				foreach (int n in new[] { gap - 3, gap + 3, gap % 3 > 0 ? gap - 1 : -1, gap % 3 < 2 ? gap + 1 : -1 }) {
					if (n < 0 || n > 8) continue;
					char[] c = s.ToCharArray ();
					// The clicked tile moves into the gap, so the gap ends up on the clicked cell.
					c[gap] = c[n];
					c[n] = '8';
					string t = new string (c);
					if (!from.ContainsKey (t)) { from[t] = s; queue.Enqueue (t); }
				}
			}
			// Half of all deals cannot reach the goal, and for those the search runs out of
			// states.
			if (!from.ContainsKey (goal)) return null;
			List<int> clicks = new List<int> ();
			// The gap's place in each state is the cell clicked to reach it. Walking back from the
			// goal and inserting at the front gives the clicks in play order; for "012345687" the
			// list is [8].
			for (string s = goal; from[s] != null; s = from[s]) clicks.Insert (0, s.IndexOf ('8'));
			return clicks;
		}

		static void ClickCell (int cell)
		{
			// Inverts Cell. For cell 7 this gives world (-10, -91), which is screen (502, 293);
			// the 0.6 s lets the slide finish.
			Vector3 p = ScreenOf (new Vector3 (cell % 3 * 142 - 152, 189 - cell / 3 * 140, 0f));
			Click (p.x, p.y);
			Host.Run (0.6f);
		}

		[Fact]
		public void TilesBesideTheGapSlideIntoItAndTheFinishedPictureWins ()
		{
			Enter (350, 368);
			// The deal leaves the gap in cell 8, so the tile in cell 7 is beside it.
			GameObject beside = Object.FindObjectsOfType (typeof (PuzzleTile)).Cast<PuzzleTile> ().Single (t => Cell (t.transform.position) == 7).gameObject;
			ClickCell (7);
			Assert.Equal (8, Cell (beside.transform.position));
			Assert.Equal (7, Cell (GameObject.Find ("tile_empty").transform.position));

			foreach (int cell in Solve (Board ())) ClickCell (cell);
			Assert.Equal ("012345678", string.Concat (Board ()));
			// The alpha of tile_9 reaching 1 marks the finished picture.
			Assert.Equal (1f, GameObject.Find ("tile_9").renderer.material.color.a);
			// The end animation covers the view and shows a frame after its first.
			GameObject end_animation = GameObject.Find ("MiniGameEndAnimation(Clone)");
			// The end animation is scaled to 1024 by 768, the whole view.
			Assert.Equal (new Vector3 (1024f, 768f, 1f), end_animation.transform.localScale);
			Host.Run (0.5f);
			Assert.NotNull (end_animation.renderer.material.mainTexture);
			AssertWonBackInTheJungle ("mg_tile_puzzle.png");
		}

		[Fact]
		public void ATileNotBesideTheGapStays ()
		{
			Enter (350, 368);
			int[] dealt = Board ();
			ClickCell (6);
			// Neither cell 6 nor cell 4 borders the gap in cell 8, whose neighbours are cells 5
			// and 7.
			ClickCell (4);
			Assert.Equal (dealt, Board ());
		}

		[Fact]
		public void EveryDealCanBeSolved ()
		{
			Enter (350, 368);
			for (int i = 0; i < 20; i++) {
				Host.LoadLevelNow ("Tile Puzzle");
				Host.Frame ();
				int[] board = Board ();
				int inversions = 0;
				for (int a = 0; a < 9; a++)
					for (int b = a + 1; b < 9; b++)
						if (board[a] != 8 && board[b] != 8 && board[a] > board[b]) inversions++;
				// On a board three wide, a deal can be solved only when the number of inverted
				// tile pairs, gap ignored, is even; 0,1,2,3,4,5,7,6 has one inversion and could
				// not be solved.
				Assert.Equal (0, inversions % 2);
			}
		}

		// ---------------------------------------------------------------- Sudoku

		static Vector2 SudokuTile (int i) { return new Vector2 (262 + 124 * (i % 4), 584 - 124 * (i / 4)); }

		/// <summary>
		/// The stage of a tile is the name of its current texture.
		/// </summary>
		static string Stage (int i) { return GameObject.Find ("tile_" + i).renderer.material.mainTexture.name; }

		[Fact]
		public void AnIconGivesItsCursorAndItsBlockStepsToTheWantedStageAndAllTilesWin ()
		{
			Enter (150, 368);
			var blocks = new[] { new { icon = 564, tiles = new[] { 0, 1, 4, 5 } }, new { icon = 444, tiles = new[] { 8, 9, 12, 13 } },
			                     new { icon = 324, tiles = new[] { 10, 11, 14, 15 } }, new { icon = 204, tiles = new[] { 2, 3, 6, 7 } } };
			Click (892, 564);
			Input.mousePosition = new Vector3 (400, 300, 0);
			Host.Frame ();
			// The cursor circle follows the mouse at the screen point minus (512, 384), here
			// (-112, -84), and the system cursor is hidden.
			Assert.Equal (new Vector3 (-112, -84, -950), GameObject.Find ("cursor_circle(Clone)").transform.position);
			Assert.False (Screen.showCursor);

			foreach (var block in blocks) {
				// Each icon selects one 2 by 2 block of tiles. In each block, one click takes a
				// tile to stage 1 and two more leave it at stage 2, the wanted stage.
				Click (892, block.icon);
				foreach (int i in block.tiles) {
					Click (SudokuTile (i).x, SudokuTile (i).y);
					Assert.Equal ("sudoku_stage_1", Stage (i));
					Click (SudokuTile (i).x, SudokuTile (i).y);
					Click (SudokuTile (i).x, SudokuTile (i).y);
					Assert.Equal ("sudoku_stage_2", Stage (i));
				}
			}
			// One more frame lets the game see that the last tile is done and start the end
			// animation.
			Host.Frame ();
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));
			AssertWonBackInTheJungle ("mg_sudoku.png");
		}

		[Fact]
		public void ATileOutsideTheCursorsBlockStays ()
		{
			Enter (150, 368);
			Click (892, 564);
			Click (SudokuTile (2).x, SudokuTile (2).y);
			// The first icon's block is tiles 0, 1, 4 and 5, so tile 2 keeps stage 0.
			Assert.Equal ("sudoku_stage_0", Stage (2));
		}

		// ---------------------------------------------------------------- Necklace

		/// <summary>Drags piece i from its place in the row to where the mouse puts it at (x, y): the piece rides 75 px above.</summary>
		static void DragPiece (int i, float x, float y) { Drag (62 + 50 * i, 664, x, y - 75); }

		[Fact]
		public void PiecesDroppedAtTheirPlacesSnapAndAll19Win ()
		{
			Enter (750, 568);
			for (int i = 0; i < 19; i++) {
				Necklace piece = GameObject.Find ("piece_" + (i + 1)).GetComponent<Necklace> ();
				Vector3 place = ScreenOf (piece._correct_pos);
				// Dropped 20 px right of and below its place, the piece snaps onto it and loses
				// its collider, so it can no longer be picked.
				DragPiece (i, place.x + 20, place.y - 20);
				Assert.Equal (piece._correct_pos, piece.transform.position);
				Assert.Null (piece.collider);
			}
			Host.Frame ();
			Assert.NotNull (GameObject.Find ("MiniGameEndAnimation(Clone)"));
			AssertWonBackInTheJungle ("mg_necklace.png");
		}

		[Fact]
		public void APieceDroppedFarFromItsPlaceGoesBack ()
		{
			Enter (750, 568);
			GameObject piece = GameObject.Find ("piece_1");
			Vector3 start = piece.transform.position;
			Vector3 place = ScreenOf (piece.GetComponent<Necklace> ()._correct_pos);
			// At 25 px off in both directions the piece returns to its start and keeps its
			// collider, so the snap distance lies between these two offsets.
			DragPiece (0, place.x + 25, place.y - 25);
			Assert.Equal (start, piece.transform.position);
			Assert.NotNull (piece.collider);
		}
	}
}
