/*
 * Exercises save and load, undo and redo, hints, restart and solve on the static Puzzle board.
 * Each test first builds a SudokuGUI, then enters digits through the same Enter and KeyUp handlers
 * the boxes use. Boards are read back through Puzzle.get, which takes the column before the row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Sudoku.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// Calls Enter on the box before KeyUp, the order a keystroke into a newly focused box
        /// produces.
        /// </summary>
        static void type(Cell cell, Keys key)
        {
            Puzzle.Enter(cell.getTextBox(), EventArgs.Empty);
            Puzzle.KeyUp(cell.getTextBox(), new KeyEventArgs(key));
        }

        [Fact]
        public void SaveThenLoadGivesBackTheBoard()
        {
            // A level other than the default is set here so that the later reset to 0 shows
            // whether load brings it back.
            Puzzle.Level = 1;
            SudokuGUI gui = new SudokuGUI();
            type(Board.cells(false)[0], Keys.D5);
            // Backdates the start by five minutes; after load the elapsed time must again lie
            // between five and six minutes.
            gui.startTime = DateTime.Now - TimeSpan.FromMinutes(5);
            string[,] saved = new string[9, 9];
            for (int r = 0; r < 9; ++r)
                for (int c = 0; c < 9; ++c)
                {
                    Cell cell = Puzzle.get(c, r);
                    // Value, fixed flag and shown text are joined into one string so that a single
                    // comparison after load covers all three.
                    saved[r, c] = cell.Value + " " + cell.Fixed + " " + cell.Widget;
                }
            string file = Path.GetTempFileName();
            Puzzle.thePuzzle.save(file);

            // Switching to a 2x2 board at level 0 first means a load that kept the current state
            // would fail the size, label and level checks.
            Puzzle.Level = 0;
            gui.PuzzleSize = 2;
            gui.newPuzzle();
            Puzzle.thePuzzle.load(file);
            File.Delete(file);

            Assert.Equal(3, gui.PuzzleSize);
            Assert.Equal("3x3", gui.toolStripDropDownButtonGridSize.Text);
            Assert.Equal(1, Puzzle.Level);
            Assert.InRange((DateTime.Now - gui.startTime).TotalMinutes, 5, 6);
            for (int r = 0; r < 9; ++r)
                for (int c = 0; c < 9; ++c)
                {
                    Cell cell = Puzzle.get(c, r);
                    Assert.Equal(saved[r, c], cell.Value + " " + cell.Fixed + " " + cell.Widget);
                    // The box's Tag must be the very cell object that Puzzle.get returns after
                    // load.
                    Assert.Same(cell, cell.getTextBox().Tag);
                }
        }

        [Fact]
        public void UndoThenRedoOfTwoEntries()
        {
            new SudokuGUI();
            Cell first = Board.cells(false)[0];
            Cell second = Board.cells(false)[1];
            type(first, Keys.D1);
            type(second, Keys.D2);

            // Undo removes entries newest first, one per call, and two redos then replay both in
            // their original order.
            Puzzle.thePuzzle.undo();
            Assert.Equal(new[] { "1", "" }, new[] { first.Widget, second.Widget });
            Puzzle.thePuzzle.undo();
            Assert.Equal(new[] { "", "" }, new[] { first.Widget, second.Widget });
            Puzzle.thePuzzle.redo();
            Puzzle.thePuzzle.redo();
            Assert.Equal(new[] { "1", "2" }, new[] { first.Widget, second.Widget });
        }

        [Fact]
        public void HintGivesAnEmptyFreeCellAndItsMirror()
        {
            new SudokuGUI();
            List<Cell> free = Board.cells(false);

            // Passes GridSize squared times 20, which is 1620 on a 9x9 board, and requires the
            // call to report true.
            Assert.True(Puzzle.thePuzzle.exposeRandomCell(Puzzle.GridSize * Puzzle.GridSize * 20));

            // One or two cells may be hinted, because the centre cell (4,4) mirrors onto itself (8
            // - 4 = 4).
            List<Cell> hinted = free.FindAll(cell => cell.Fixed);
            Assert.InRange(hinted.Count, 1, 2);
            foreach (Cell cell in hinted)
            {
                Assert.Equal(cell.Value.ToString(), cell.Widget);
                Assert.True(cell.getTextBox().ReadOnly);
                // The mirror is the point reflection through the centre: column 1, row 2 maps to
                // column 7, row 6.
                Assert.True(Puzzle.get(Puzzle.GridSize - 1 - cell.Col, Puzzle.GridSize - 1 - cell.Row).Fixed);
            }
        }

        [Fact]
        public void RestartKeepsOnlyTheGivenNumbers()
        {
            new SudokuGUI();
            Cell free = Board.cells(false)[0];
            type(free, Keys.D4);
            // A shifted digit sets a pencil mark, so restart is checked against both an entry and
            // a mark.
            type(Board.cells(false)[1], Keys.D2 | Keys.Shift);

            Puzzle.thePuzzle.restartPuzzle();

            foreach (Cell cell in Board.cells(false))
                Assert.Equal("/", cell.Widget + "/" + cell.getTextBox().Alt);
            foreach (Cell cell in Board.cells(true))
                Assert.Equal(cell.Value.ToString(), cell.Widget);
        }

        [Fact]
        public void SolveFillsEveryBoxWithItsCellsValue()
        {
            // a Puzzle of its own: its boxes have no handlers, so no win MessageBox waits
            Puzzle puzzle = new Puzzle(3, new SudokuGUI());

            // Puzzle.get is static, so this check reads the board the new Puzzle works on, not a
            // separate copy held by the window.
            puzzle.solveForUser();

            for (int r = 0; r < Puzzle.GridSize; ++r)
                for (int c = 0; c < Puzzle.GridSize; ++c)
                    Assert.Equal(Puzzle.get(c, r).Value.ToString(), Puzzle.get(c, r).Widget);
        }
    }
}
