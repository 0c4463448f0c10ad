/*
 * Builds and runs the game window. It makes puzzles until one passes hasMachineSolvedPuzzle, then
 * rebuilds the board as a grid of block panels holding each cell's text box, and wires the boxes
 * to Puzzle's static event handlers. The MiniGrids array is refilled on each new puzzle and is
 * what focusedBox searches, so arrow keys and highlighting depend on it. Toolbar commands go to
 * Puzzle.thePuzzle, and a timer shows the time since the puzzle started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sudoku
{
    public partial class SudokuGUI : Form
    {
        /// <summary>
        /// Block side; the board is PuzzleSize by PuzzleSize blocks, so 3 gives 9 by 9 cells.
        /// </summary>
        public int PuzzleSize = 3;
        public TableLayoutPanel[,] MiniGrids;
        public DateTime startTime;

        public SudokuGUI()
        {
            InitializeComponent();
            newPuzzle();
        }
        public void newPuzzle()
        {
            // the generator now and then ends on a grid that breaks a rule
            Puzzle puzzle;
            do
            {
                puzzle = new Puzzle(PuzzleSize, this);
            }
            while (!puzzle.hasMachineSolvedPuzzle());
            buildPuzzle();
            MiniGrids = new TableLayoutPanel[PuzzleSize, PuzzleSize];
            buildMiniGrids(PuzzleSize);
            startTime = DateTime.Now;
            timer1.Enabled = true;
        }
        public void buildPuzzle()
        {
            // Disposing a control removes it from its parent, so index 0 holds the next panel
            // until none is left.
            while (tableLayoutPanelBoard.Controls.Count > 0)
                tableLayoutPanelBoard.Controls[0].Dispose();
            layOut(tableLayoutPanelBoard, PuzzleSize);
        }
        private void layOut(TableLayoutPanel panel, int size)
        {
            // Cleared first so rebuilds do not pile up styles; each row and column gets 100 / size
            // percent, about 33.3 for size 3.
            panel.ColumnStyles.Clear();
            panel.RowStyles.Clear();
            panel.ColumnCount = size;
            panel.RowCount = size;
            for (int i = 0; i < size; ++i)
            {
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / size));
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / size));
            }
        }
        public void buildMiniGrids(int size)
        {
            // Layout is suspended while all blocks are added, then done once at ResumeLayout.
            tableLayoutPanelBoard.SuspendLayout();
            for (int rG = 0; rG < size; ++rG)
                for (int cG = 0; cG < size; ++cG)
                {
                    TableLayoutPanel miniGrid = new TableLayoutPanel();
                    miniGrid.BackColor = Color.LightSteelBlue;
                    miniGrid.Dock = DockStyle.Fill;
                    miniGrid.Margin = new Padding(2);
                    layOut(miniGrid, size);
                    // Boxes go in row by row, so a box's index in its block is r * size + c, which
                    // ProcessDialogKey steps through.
                    for (int r = 0; r < size; ++r)
                        for (int c = 0; c < size; ++c)
                        {
                            // With size 3, block rG 1, cG 2 and r 0, c 1 give column 7, row 3.
                            Cell cell = Puzzle.get(cG * size + c, rG * size + r);
                            SudokuText box = cell.getTextBox();
                            // The Tag ties each box back to its Cell.
                            box.Tag = cell;
                            box.Dock = DockStyle.Fill;
                            box.Margin = new Padding(1);
                            box.KeyUp += new KeyEventHandler(Puzzle.KeyUp);
                            box.Enter += new EventHandler(Puzzle.Enter);
                            box.TextChanged += new EventHandler(Puzzle.textBox_TextChanged);
                            miniGrid.Controls.Add(box, c, r);
                        }
                    MiniGrids[rG, cG] = miniGrid;
                    tableLayoutPanelBoard.Controls.Add(miniGrid, cG, rG);
                }
            tableLayoutPanelBoard.ResumeLayout();
            // a box takes the focus from the old board's, so that under Mono a click on a box gives it the focus
            MiniGrids[0, 0].Controls[0].Focus();
        }
        protected SudokuText focusedBox()
        {
            // Mono leaves ActiveControl behind when Puzzle.KeyUp focuses a box
            foreach (TableLayoutPanel miniGrid in MiniGrids)
                foreach (SudokuText box in miniGrid.Controls)
                {
                    // Null when no board box has the focus.
                    if (box.Focused)
                        return box;
                }
            return null;
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // as Windows does: an arrow key moves the focus among the active box's siblings,
            // and Puzzle.KeyUp goes on from the box that the focus came from
            SudokuText box = focusedBox();
            int step = 0;
            // Up and Left step back, Down and Right step forward, within the focused box's block.
            if (keyData == Keys.Up || keyData == Keys.Left)
                step = -1;
            else if (keyData == Keys.Down || keyData == Keys.Right)
                step = 1;
            if (box == null || step == 0)
                return base.ProcessDialogKey(keyData);
            Control.ControlCollection boxes = box.Parent.Controls;
            // Adding Count before the modulo wraps around: with size 3, Left on index 0 gives (0 -
            // 1 + 9) % 9 = 8. Returning true marks the key handled.
            boxes[(boxes.IndexOf(box) + step + boxes.Count) % boxes.Count].Select();
            return true;
        }
        public void highlightCells()
        {
            SudokuText focused = focusedBox();
            int size = Puzzle.MiniSize;
            for (int r = 0; r < Puzzle.GridSize; ++r)
                for (int c = 0; c < Puzzle.GridSize; ++c)
                {
                    SudokuText box = Puzzle.get(c, r).getTextBox();
                    bool wrong = false;
                    for (int r2 = 0; r2 < Puzzle.GridSize; ++r2)
                        for (int c2 = 0; c2 < Puzzle.GridSize; ++c2)
                        {
                            // Same row, same column, or same block, the block found by dividing
                            // both coordinates by the block size.
                            bool sameUnit = r == r2 || c == c2 || (r / size == r2 / size && c / size == c2 / size);
                            // Compares shown text rather than Value against every other cell,
                            // which is 81 * 81 pairs on a 9 by 9 board.
                            if (sameUnit && (r != r2 || c != c2) && box.Text.Length > 0 &&
                                Puzzle.get(c2, r2).Widget == box.Text)
                                wrong = true;
                        }
                    box.Wrong = wrong;
                    // Every box with the focused box's nonempty text is highlighted, the focused
                    // box included.
                    box.Highlight = focused != null && focused.Text.Length > 0 && box.Text == focused.Text;
                    // Invalidate requests a repaint so the new states are drawn.
                    box.Invalidate();
                }
        }
        public void haltTimer()
        {
            timer1.Enabled = false;
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Time since newPuzzle set startTime, shown as hours, minutes and seconds.
            toolStripLabelTime.Text = (DateTime.Now - startTime).ToString(@"hh\:mm\:ss");
        }
        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            newPuzzle();
        }
        private void toolStripDropDownButtonLevel_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The level is the clicked item's position, so the drop-down's item order defines the
            // levels.
            Puzzle.Level = toolStripDropDownButtonLevel.DropDownItems.IndexOf(e.ClickedItem);
            newPuzzle();
        }
        private void toolStripDropDownButtonGridSize_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Position plus 2 is the block size: the first item gives 2, the second gives 3.
            PuzzleSize = toolStripDropDownButtonGridSize.DropDownItems.IndexOf(e.ClickedItem) + 2;
            toolStripDropDownButtonGridSize.Text = e.ClickedItem.Text;
            newPuzzle();
        }
        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Puzzle.thePuzzle.load(openFileDialog1.FileName);
                highlightCells();
            }
        }
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                Puzzle.thePuzzle.save(saveFileDialog1.FileName);
        }
        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            Puzzle.thePuzzle.undo();
        }
        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            Puzzle.thePuzzle.redo();
        }
        private void toolStripButtonHint_Click(object sender, EventArgs e)
        {
            // enough random picks to find the last empty cell of a 4x4 board
            Puzzle.thePuzzle.exposeRandomCell(Puzzle.GridSize * Puzzle.GridSize * 20);
            highlightCells();
        }
        private void toolStripButtonRestart_Click(object sender, EventArgs e)
        {
            Puzzle.thePuzzle.restartPuzzle();
        }
        private void toolStripButtonSolve_Click(object sender, EventArgs e)
        {
            Puzzle.thePuzzle.solveForUser();
        }
    }
}
