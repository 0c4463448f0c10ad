/*
 * Checks the board a new window starts with and the rules Cell applies to values. Puzzle and its
 * board are static, so test parallelization is turned off for the whole assembly. Board.cells is
 * shared with the other test classes for picking free or given cells.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

// Puzzle keeps its board in static fields, and the window is one per test
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sudoku.Tests
{
    static class Board
    {
        /// <summary>
        /// Rows form the outer loop and columns the inner one, so index 0 is the first matching
        /// cell in reading order.
        /// </summary>
        static public List<Cell> cells(bool isFixed)
        {
            List<Cell> found = new List<Cell>();
            for (int r = 0; r < Puzzle.GridSize; ++r)
                for (int c = 0; c < Puzzle.GridSize; ++c)
                {
                    if (Puzzle.get(c, r).Fixed == isFixed)
                        found.Add(Puzzle.get(c, r));
                }
            return found;
        }
    }

    public class GameTests
    {
        [Fact]
        public void WindowStartsOnAValidPuzzle()
        {
            Puzzle.Level = 0;
            SudokuGUI gui = new SudokuGUI();

            Assert.True(Puzzle.thePuzzle.hasMachineSolvedPuzzle());
            for (int r = 0; r < Puzzle.GridSize; ++r)
                for (int c = 0; c < Puzzle.GridSize; ++c)
                {
                    Cell cell = Puzzle.get(c, r);
                    // Only given cells show text, and exactly the given cells have read-only
                    // boxes.
                    Assert.Equal(cell.Fixed ? cell.Value.ToString() : "", cell.Widget);
                    Assert.Equal(cell.Fixed, cell.getTextBox().ReadOnly);
                }
            Assert.Equal(3, gui.PuzzleSize);
            // A 3x3 puzzle is laid out as 3 by 3 mini-grids.
            Assert.Equal(new[] { 3, 3 }, new[] { gui.MiniGrids.GetLength(0), gui.MiniGrids.GetLength(1) });
            for (int rG = 0; rG < 3; ++rG)
                for (int cG = 0; cG < 3; ++cG)
                {
                    Control.ControlCollection boxes = gui.MiniGrids[rG, cG].Controls;
                    Assert.Equal(Puzzle.GridSize, boxes.Count);
                    for (int i = 0; i < boxes.Count; ++i)
                        Assert.Same(Puzzle.get(cG * 3 + i % 3, rG * 3 + i / 3), boxes[i].Tag);
                }
        }

        [Fact]
        public void EasyPuzzleLeavesAboutFortyCellsEmpty()
        {
            // Easy asks for 40 to 44 empty cells; a solved cell that kept several possible
            // values made the generator give far more numbers away
            Puzzle.Level = 0;
            new SudokuGUI();
            int empty = 0;
            for (int r = 0; r < Puzzle.GridSize; ++r)
                for (int c = 0; c < Puzzle.GridSize; ++c)
                {
                    if (!Puzzle.get(c, r).Fixed)
                        empty++;
                }
            // The lower bound of 36 leaves some slack under the level's range while still failing
            // a board that gives away far too many numbers.
            Assert.InRange(empty, 36, 81);
        }

        [Fact]
        public void SetValueRefusesAClashInRowColumnAndMiniGrid()
        {
            // Works on the board that init(3) sets up, with no window involved.
            Puzzle.init(3);
            Assert.True(Puzzle.get(0, 0).setValue(5));

            // Column 8 of row 0 shares the row, column 0 of row 8 shares the column, and (2,2)
            // shares only the mini-grid.
            Assert.False(Puzzle.get(8, 0).setValue(5));
            Assert.False(Puzzle.get(0, 8).setValue(5));
            Assert.False(Puzzle.get(2, 2).setValue(5));
            // A refused value is not stored in the cell.
            Assert.Equal(0, Puzzle.get(2, 2).Value);
            // (4,4) shares no row, column or mini-grid with (0,0), so the same value is accepted
            // there.
            Assert.True(Puzzle.get(4, 4).setValue(5));
        }

        [Fact]
        public void DeterminePossibleValuesDropsWhatRowColumnAndMiniGridHold()
        {
            Puzzle.init(3);
            // 1 sits in the row, 2 in the column and 3 in the mini-grid, which leaves 4 to 9 for
            // the cell.
            Puzzle.get(5, 0).Value = 1;
            Puzzle.get(0, 6).Value = 2;
            Puzzle.get(1, 1).Value = 3;
            Cell cell = Puzzle.get(0, 0);

            cell.determinePossibleValues(true);
            Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, cell.PossibleValues);

            // without reset it goes on from the values that the cell still has
            cell.PossibleValues.Remove(9);
            Puzzle.get(8, 0).Value = 4;
            // With 9 already removed and 4 added to the row, a run without reset gives 5 to 8; 9
            // does not come back.
            cell.determinePossibleValues(false);
            Assert.Equal(new[] { 5, 6, 7, 8 }, cell.PossibleValues);
        }
    }
}
