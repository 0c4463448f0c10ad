/*
 * Sends keys into the boxes through Puzzle.KeyUp to test arrow navigation, digit entry, two-digit
 * numbers on the 4x4 size and pencil marks with their drawing. It also checks clash highlighting
 * and the user-solved test. The Window subclass reaches focusedBox and the protected
 * ProcessDialogKey so that arrow keys travel the way Windows Forms routes them.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Sudoku.Tests
{
    public class KeyTests
    {
        static void press(Cell cell, Keys keys)
        {
            // Only KeyUp is raised, without Enter, so these tests depend on KeyUp alone to change
            // the box.
            Puzzle.KeyUp(cell.getTextBox(), new KeyEventArgs(keys));
        }

        class Window : SudokuGUI
        {
            public SudokuText focused()
            {
                return focusedBox();
            }
            public void arrow(Keys key)
            {
                // the key going down reaches the window, its KeyUp the box that then has the focus
                ProcessDialogKey(key);
                // focused() is read after ProcessDialogKey, so KeyUp reaches the box that the
                // arrow moved to.
                Puzzle.KeyUp(focused(), new KeyEventArgs(key));
            }
        }

        /// <summary>
        /// Steps in the given direction, wrapping at the edge and skipping given cells. Adding
        /// GridSize before the modulo keeps a step of -1 from going negative: from column 0 going
        /// left, (0 - 1 + 9) % 9 = 8.
        /// </summary>
        static Cell nextFree(Cell from, int dRow, int dCol)
        {
            int row = from.Row;
            int col = from.Col;
            do
            {
                row = (row + dRow + Puzzle.GridSize) % Puzzle.GridSize;
                col = (col + dCol + Puzzle.GridSize) % Puzzle.GridSize;
            }
            while (Puzzle.get(col, row).Fixed);
            return Puzzle.get(col, row);
        }

        [Fact]
        public void ArrowsMoveToTheNextFreeCellWrappingAtTheEdge()
        {
            Window gui = new Window();
            // Select moves the focus only in a shown window, so the window is shown before the box
            // is selected.
            gui.Show();
            gui.newPuzzle();
            // as a click does: the box of a new board takes the focus
            Cell cell = Board.cells(false)[0];
            cell.getTextBox().Select();
            Keys[] keys = { Keys.Right, Keys.Down, Keys.Left, Keys.Up };
            int[] dRows = { 0, 1, 0, -1 };
            int[] dCols = { 1, 0, -1, 0 };
            // Each arrow is pressed GridSize times, and nextFree works out the expected cell
            // separately for every press.
            for (int k = 0; k < keys.Length; ++k)
                for (int i = 0; i < Puzzle.GridSize; ++i)
                {
                    cell = nextFree(cell, dRows[k], dCols[k]);
                    gui.arrow(keys[k]);
                    Assert.Same(cell.getTextBox(), gui.focused());
                }
            gui.Close();
        }

        [Fact]
        public void DigitWritesAFreeBoxAndAGivenBoxRefusesIt()
        {
            new SudokuGUI();
            Cell free = Board.cells(false)[0];
            Cell given = Board.cells(true)[0];
            string shown = given.Widget;

            press(free, Keys.D5);
            // A digit and a Backspace on a given box must both leave its text unchanged.
            press(given, Keys.D5);
            press(given, Keys.Back);

            Assert.Equal("5", free.Widget);
            Assert.Equal(shown, given.Widget);
        }

        [Fact]
        public void FourByFourTakesTwoDigitNumbers()
        {
            SudokuGUI gui = new SudokuGUI();
            gui.PuzzleSize = 4;
            gui.newPuzzle();
            Cell free = Board.cells(false)[0];

            // On the 4x4 size, 1 then 6 reads 16 and Backspace removes the last digit, while 1
            // then 7 ends as 7 rather than 17.
            press(free, Keys.D1);
            press(free, Keys.D6);
            Assert.Equal("16", free.Widget);
            press(free, Keys.Back);
            Assert.Equal("1", free.Widget);
            press(free, Keys.D7);
            Assert.Equal("7", free.Widget);
        }

        [Fact]
        public void ShiftDigitTogglesAPencilMarkAndShiftBackspaceTakesTheLast()
        {
            new SudokuGUI();
            Cell free = Board.cells(false)[0];
            SudokuText box = free.getTextBox();

            // Marks are kept in the order they were typed, as 347; typing a shifted 3 again
            // removes it, and Shift+Backspace drops the last mark, the 7, which leaves 4.
            press(free, Keys.D3 | Keys.Shift);
            press(free, Keys.D4 | Keys.Shift);
            press(free, Keys.D7 | Keys.Shift);
            Assert.Equal("347", box.Alt);
            press(free, Keys.D3 | Keys.Shift);
            press(free, Keys.Back | Keys.Shift);
            Assert.Equal("4", box.Alt);
            Assert.Equal("", free.Widget);
        }

        /// <summary>
        /// Reads Height/2 rows from the bottom edge upward. With a height of 31, rows 30 down to 16
        /// are read and the middle row is left out.
        /// </summary>
        static int[] bottomHalf(SudokuText box)
        {
            Bitmap shot = new Bitmap(box.Width, box.Height);
            box.DrawToBitmap(shot, new Rectangle(0, 0, box.Width, box.Height));
            int[] pixels = new int[box.Width * (box.Height / 2)];
            for (int y = 0; y < box.Height / 2; ++y)
                for (int x = 0; x < box.Width; ++x)
                    pixels[y * box.Width + x] = shot.GetPixel(x, box.Height - 1 - y).ToArgb();
            return pixels;
        }

        [Fact]
        public void TheNinthPencilMarkIsDrawnInTheMiddleAndNotOnTheBottomLine()
        {
            new SudokuGUI();
            Cell free = Board.cells(false)[0];
            for (Keys digit = Keys.D1; digit <= Keys.D8; ++digit)
                press(free, digit | Keys.Shift);
            int[] eight = bottomHalf(free.getTextBox());
            press(free, Keys.D9 | Keys.Shift);
            // An unchanged bottom half after the ninth mark shows that it is drawn somewhere other
            // than the bottom line.
            Assert.Equal(eight, bottomHalf(free.getTextBox()));
        }

        [Fact]
        public void HighlightCellsMarksAClashInRowColumnAndMiniGrid()
        {
            SudokuGUI gui = new SudokuGUI();
            // Resets the static board so that only the fives written here can clash.
            Puzzle.init(3);
            Cell cell = Puzzle.get(0, 0);
            cell.Widget = "5";
            Puzzle.get(4, 4).Widget = "5";
            // The three partners share with (0,0) only the row, only the column and only the
            // mini-grid, respectively, and none of them shares anything with (4,4).
            foreach (Cell other in new[] { Puzzle.get(8, 0), Puzzle.get(0, 8), Puzzle.get(2, 2) })
            {
                other.Widget = "5";
                gui.highlightCells();
                Assert.True(cell.getTextBox().Wrong);
                Assert.True(other.getTextBox().Wrong);
                Assert.False(Puzzle.get(4, 4).getTextBox().Wrong);

                // Changing the partner to 6 must clear the marks on both cells, so highlighting is
                // recomputed rather than only added to.
                other.Widget = "6";
                gui.highlightCells();
                Assert.False(cell.getTextBox().Wrong);
                Assert.False(other.getTextBox().Wrong);
            }
        }

        [Fact]
        public void UserHasSolvedOnlyABoardThatKeepsEveryRule()
        {
            // a Puzzle of its own: its boxes have no handlers, so no win MessageBox waits
            SudokuGUI gui = new SudokuGUI();
            Puzzle puzzle = new Puzzle(3, gui);
            puzzle.solveForUser();
            Assert.True(puzzle.hasUserSolvedPuzzle());

            Cell cell = Board.cells(false)[0];
            // Writes the next value, wrapping 9 to 1: a Value of 9 gives 9 % 9 + 1 = 1, and a
            // Value of 4 gives 5.
            cell.Widget = (cell.Value % 9 + 1).ToString();
            Assert.False(puzzle.hasUserSolvedPuzzle());
        }
    }
}
