/*
 * Keeps one square Sudoku grid of Cell objects in static state and generates, solves, checks,
 * saves and loads it, and also handles keyboard entry and undo/redo for the Windows Forms view.
 * The constructor picks how many cells to hide from the static Level, then repeats initPuzzle
 * until it succeeds. An attempt seeds the top-left mini-grid with random values and fills the rest
 * by candidate reduction, unit elimination and randomized backtracking over push/pop snapshots,
 * then reveals cells in point-symmetric pairs. The grid, the sizes, the snapshot stack, the
 * undo/redo collections and the thePuzzle and theGUI references are all static, so every instance
 * and the static event handlers share one board, and init must run before get or any other grid
 * access. The player's entries live in each cell's Widget while the generated solution stays in
 * Value, and that is how the user check differs from the machine check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.IO;

namespace Sudoku
{
    class Puzzle
    {
        // Level can be Easy, Medium, Hard, Impossible
        static private int _level = 0;
        /// <summary>
        /// Static, so a value set here applies to the next Puzzle constructed; 0 is Easy, 1 Medium,
        /// 2 Hard, and any other value takes the Impossible branch of the constructor.
        /// </summary>
        static public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
        private bool _resolved = false;
        public bool Resolved
        {
            get { return _resolved; }
            set { _resolved = value; }
        }
        /// <summary>
        /// Target number of hidden cells, chosen once in the constructor; initPuzzle reveals
        /// GridSize * GridSize minus this many.
        /// </summary>
        private int _nEmpty;
        /// <summary>
        /// Seeded with the bitwise complement of the current tick count truncated to int.
        /// </summary>
        private System.Random _random = new Random(~(int)DateTime.Now.Ticks);
        public Puzzle(int size, SudokuGUI sg)
        {
            theGUI = sg;
            // The static handlers reach instance members such as hasUserSolvedPuzzle through
            // thePuzzle, so it points to the most recently constructed Puzzle.
            thePuzzle = this;

            // init replaces the static grid with fresh cells sized from size, so it has to run
            // before initPuzzle reads any cell.
            init(size);
            // depending on puzzle size randomize enough cells to 
            // guarantee a solvable puzzle
            if (size == 3)
            {
                // Random.Next excludes its upper bound, so a 9x9 Easy puzzle hides 40 to 44 cells,
                // Medium 46 to 48, Hard 50 to 52 and Impossible 54 to 57.
                switch (_level)
                {
                    case 0: // Easy
                        _nEmpty = 40 + _random.Next(0, 5);
                        break;
                    case 1:
                        _nEmpty = 46 + _random.Next(0, 3); // Medium
                        break;
                    case 2:
                        _nEmpty = 50 + _random.Next(0, 3); // Hard
                        break;
                    default: // Impossible
                        _nEmpty = 54 + _random.Next(0, 4);
                        break;
                }
            }
            else  // work out the densities manually
            {
                // totalCells is size to the fourth power, e.g. 256 when size is 4; Easy then hides
                // 128 plus 0 to 7 cells, Medium 143 plus 0 to 3, Hard 156 plus 0 to 3 and
                // Impossible 168 plus 0 to 3, because the casts truncate the products.
                int totalCells = size * size;
                totalCells *= totalCells;
                switch (_level)
                {
                    case 0: // Easy
                        _nEmpty = (int)(totalCells * 0.5) + _random.Next(0, 2 * size);
                        break;
                    case 1:
                        _nEmpty = (int)(totalCells * 0.56) + _random.Next(0, size); // Medium
                        break;
                    case 2:
                        _nEmpty = (int)(totalCells * 0.61) + _random.Next(0, size); // Hard
                        break;
                    default: // Impossible
                        _nEmpty = (int)(totalCells * 0.66) + _random.Next(0, size);
                        break;
                }
            }

            // build a puzzle, if this fails retry it.
            while (!initPuzzle())
                Reset();

            // The undo and redo collections are static, so a new puzzle has to empty them or the
            // previous game's edits would still be undoable.
            undoCellStack.Clear();
            undoValueStack.Clear();
            redoCellStack.Clear();
            redoValueStack.Clear();
        }
        static public int MiniSize
        {
            get { return _miniSize; }
        }
        static public int GridSize
        {
            get { return _gridSize; }
        }
        /// <summary>
        /// Takes the column first while the array is indexed row first, the reverse of CellValue;
        /// swapping the arguments reads the transposed cell.
        /// </summary>
        static public Cell get(int col, int row)
        {
            return _cells[row, col];
        }
        /// <summary>
        /// Drops every saved snapshot and calls reset on each cell of the current grid; the
        /// constructor calls it between failed initPuzzle attempts so the next attempt starts from
        /// a cleared board.
        /// </summary>
        static public void Reset()
        {
            // we have to reset everything after redumping the winner into a new object
            cellStack.Clear();
            for (int r = 0; r < _gridSize; ++r)
                for (int c = 0; c < _gridSize; ++c)
                {
                    Cell cell = get(c, r);
                    cell.reset();
                }
        }
        /// <summary>
        /// Saves the current grid array on cellStack and continues on a new array of Cell copies,
        /// so guesses change only the copies and pop can bring back the saved cells. Cell
        /// references taken before a push still point into the saved grid, which is why callers
        /// look cells up again with get afterwards.
        /// </summary>
        static public void push()
        {
            // push the entire structure in prepartion for guessing
            cellStack.Add(_cells);
            Cell[,] cc = new Cell[_gridSize, _gridSize];
            for (int r = 0; r < _gridSize; ++r)
                for (int c = 0; c < _gridSize; ++c)
                {
                    Cell from = _cells[r, c];
                    Cell to = new Cell(from);
                    cc[r, c] = to;
                }
            _cells = cc;
        }
        /// <summary>
        /// Restores the most recently pushed grid and discards the working copies; on an empty
        /// stack it does nothing and the current grid stays.
        /// </summary>
        static public void pop()
        {
            if (cellStack.Count < 1)
                return;
            _cells = cellStack[cellStack.Count - 1];
            cellStack.RemoveAt(cellStack.Count - 1);
        }
        static public void resetStack()
        {
            cellStack.Clear();
        }
        /// <summary>
        /// Sets the mini-grid and grid sizes (size 3 gives a 9x9 grid) and fills a new array with
        /// cells built from their row and column; snapshots still on cellStack keep referring to
        /// the previous array.
        /// </summary>
        static public void init(int size)
        {
            _miniSize = size;
            _gridSize = size * size;
            _cells = new Cell[_gridSize, _gridSize];
            for (int r = 0; r < _gridSize; ++r)
                for (int c = 0; c < _gridSize; ++c)
                {
                    Cell cell = new Cell(r, c);
                    _cells[r, c] = cell;
                }
        }
        /// <summary>
        /// Takes the row first, unlike get.
        /// </summary>
        static public int CellValue(int row, int col)
        {
            Cell cell = get(col, row);
            return cell.Value;
        }
        /// <summary>
        /// Returns false when the random seed values lead to a contradiction or to no solution, and
        /// the constructor then resets and retries. On success every cell holds its solved Value,
        /// and only the revealed ones are Fixed with their Widget set.
        /// </summary>
        private bool initPuzzle()
        {
            // randomize a small 3x3 section(s)
            //  at least the upper left one
            for (int rGrid = 0; rGrid < MiniSize; ++rGrid)
                for (int cGrid = 0; cGrid < MiniSize; ++cGrid)
                {
                    // Both loop indices stay below MiniSize, so only the top-left mini-grid gets
                    // random values; randomizeCell gives up after 20 rejected draws.
                    if (!randomizeCell(get(cGrid, rGrid)))
                        return false;
                }


            // reduce the cells to eliminate wasted cycles.
            if (reduction(true) == -1)
                return false;

            // pretend to solve this puzzle to make sure it has a solution.
            if (!solvePuzzle())
            {
                resetStack();
                return false;
            }

            // A successful guessing search leaves its snapshots on the stack; they are discarded
            // here so later push/pop pairs start from an empty stack.
            resetStack();

            // exposed counts calls that reveal a symmetric pair, so need2Expose is reached when
            // exposed reaches half of it; halfGridSize is the 1-based index of the middle row and
            // column, 5 on a 9x9 grid.
            int exposed = 0;
            int halfGridSize = (GridSize + 1) / 2;
            int need2Expose = GridSize * GridSize - _nEmpty;

            // expose a small percentage of random miniGrid cells
            // this should eliminate some easy to solve minigrids
            // that keeps the puzzle hard to solve
            if (Level < 2)
            {
                // GridSize / 2 mini-grids are seeded: with MiniSize 3 that is k = 0 to 3, the
                // three top mini-grids and then the left mini-grid of the middle band. The while
                // condition lets each one raise exposed by MiniSize more, and because each pick
                // also reveals its mirror, the opposite mini-grids get cells too.
                for (int k = 0; k < GridSize / 2; ++k)
                {
                    while (exposed < (k + 1) * MiniSize)
                    {
                        int c, r;
                        if (k < MiniSize)
                        {
                            r = _random.Next(0, MiniSize);
                            c = _random.Next(0, MiniSize) + k * MiniSize;
                        }
                        else
                        {
                            r = _random.Next(0, MiniSize) + MiniSize;
                            c = _random.Next(0, MiniSize) + (k - MiniSize) * MiniSize;
                        }
                        Cell cell = get(c, r);
                        // Cells that are already fixed are skipped without counting, so the loop
                        // keeps drawing until it hits an unrevealed cell.
                        if (!cell.Fixed)
                        {
                            exposeMatchingCells(cell);
                            exposed++;
                        }
                    }
                }

                // Each round solves a copy of the board from the revealed cells alone using the
                // non-guessing techniques, then reveals the unfixed cell that kept the most
                // candidates. It repeats until that cell has at most one candidate or no unfixed
                // cell is left.
                Cell cellToExpose = null;
                do
                {
                    // push lets the trial solve clear values on copies; the pop below brings the
                    // solved grid back.
                    push();
                    for (int row = 0; row < _gridSize; ++row)
                        for (int col = 0; col < _gridSize; ++col)
                        {
                            // Only revealed cells keep their values, so the trial starts from what
                            // the player would see.
                            Cell cell = _cells[row, col];
                            if (!cell.Fixed)
                                cell.Value = 0;
                        }
                    reduction(true);
                    // Alternates unit elimination with reduction passes until elimination reports
                    // no change.
                    while (eliminateUniquePossibleValues())
                    {
                        while (reduction(false) > 0) ;
                    }

                    cellToExpose = null;
                    for (int row = 0; row < _gridSize; ++row)
                        for (int col = 0; col < _gridSize; ++col)
                        {
                            // Ties keep the first cell in row-major order because only a strictly
                            // larger candidate count replaces the choice.
                            Cell cell = _cells[row, col];
                            if (cellToExpose == null)
                            {
                                if (!cell.Fixed)
                                    cellToExpose = cell;
                            }
                            else if (!cell.Fixed && cellToExpose.numberOfPossibleValues()
                                                    < cell.numberOfPossibleValues())
                                cellToExpose = cell;
                        }
                    // cellToExpose belongs to the discarded copy, so its count can still be read
                    // after pop, but the cell to reveal has to be looked up again in the restored
                    // grid.
                    pop();
                    if (cellToExpose != null && cellToExpose.numberOfPossibleValues() > 1)
                    {
                        // Each reveal in this loop adds 2 to exposed, which is then measured
                        // against need2Expose / 2 by the random loop below.
                        exposed += 2;
                        Cell cell = get(cellToExpose.Col, cellToExpose.Row);
                        exposeMatchingCells(cell);
                    }
                }
                while (cellToExpose != null && cellToExpose.numberOfPossibleValues() > 1);
            }

            // Caps reveals per mini-grid at the board's overall revealed fraction times GridSize
            // plus 2; for need2Expose 40 on a 9x9 grid that is (int)(40 / 81 * 9) + 2 = 4 + 2 = 6.
            int maxExposed = (int)((float)need2Expose / (GridSize * GridSize) * GridSize) + 2;
            // Random cells come only from the first half of the board in row-major order, stopping
            // before the centre, so each pair is drawn through its first member and the centre is
            // never drawn here.
            while (exposed < need2Expose / 2)
            {
                int r = _random.Next(0, halfGridSize);
                int c;
                // In the middle row (r = 4 on a 9x9 grid) columns are limited to those left of the
                // centre, 0 to 3.
                if (r < halfGridSize - 1)
                    c = _random.Next(0, GridSize);
                else
                    c = _random.Next(0, halfGridSize - 1);

                Cell cell = get(c, r);
                if (!cell.Fixed && cell.exposedInMiniGrid() < maxExposed)
                {
                    exposeMatchingCells(cell);
                    exposed++;
                }
            }
            // Pairs alone cannot reach an odd need2Expose, so the centre cell, which is its own
            // mirror, is revealed; for need2Expose 39 the loop stops at 19 pairs, 38 cells, and
            // the centre makes 39.
            if (exposed * 2 != need2Expose)
            {
                Cell cell = get(halfGridSize - 1, halfGridSize - 1);
                cell.Fixed = true;
                cell.Widget = cell.Value.ToString();
            }

            return true;
        }
        /// <summary>
        /// Tries up to MaxAttempts random cells and reveals the first one that is not Fixed and has
        /// an empty Widget, together with its mirror; returns false if every draw misses, and also
        /// when MaxAttempts is zero or less.
        /// </summary>
        public bool exposeRandomCell(int MaxAttempts)
        {
            for (int i = 0; i < MaxAttempts; ++i)
            {
                int col = thePuzzle._random.Next(0, GridSize);
                int row = _random.Next(0, GridSize);
                Cell cell = get(col, row);
                if (!cell.Fixed && cell.Widget.Length == 0)
                {
                    thePuzzle.exposeMatchingCells(cell);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Reveals a cell and its reflection through the centre by marking both Fixed and copying
        /// Value into Widget; on a 9x9 grid row 1, column 2 pairs with row 7, column 6, and the
        /// centre cell pairs with itself.
        /// </summary>
        private void exposeMatchingCells(Cell aCell)
        {
            aCell.Fixed = true;
            aCell.Widget = aCell.Value.ToString();

            int r = GridSize - 1 - aCell.Row;
            int c = GridSize - 1 - aCell.Col;
            aCell = get(c, r);
            aCell.Fixed = true;
            aCell.Widget = aCell.Value.ToString();
        }
        /// <summary>
        /// Gives each cell of mini-grid (rG, cG) a random value through randomizeCell and returns
        /// false at the first cell that cannot take one.
        /// </summary>
        private bool randomizeMiniGrid(int rG, int cG)
        {
            int rOffset = rG * MiniSize;
            int cOffset = cG * MiniSize;

            for (int r = rOffset; r < (rG + 1) * MiniSize; ++r)
                for (int c = cOffset; c < (cG + 1) * MiniSize; ++c)
                {
                    Cell cell = get(c, r);
                    if (!randomizeCell(cell))
                        return false;
                }
            return true;
        }

        /// <summary>
        /// Draws a value from 1 to GridSize up to 20 times and stops at the first one that setValue
        /// accepts; returning false makes initPuzzle abandon the attempt.
        /// </summary>
        private bool randomizeCell(Cell aCell)
        {
            for (int i = 0; i < 20; ++i)
            {
                if (aCell.setValue(_random.Next(1, GridSize + 1)))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Makes one pass over empty cells in column-major order: each recomputes its candidates,
        /// passing reset through to determinePossibleValues, and a cell with exactly one candidate
        /// takes it at once, so later cells in the same pass see that value. Returns 1 if any cell
        /// was filled, 0 if none, and -1 at the first cell left with no candidates, keeping the
        /// values already set in that pass.
        /// </summary>
        private int reduction(bool reset)
        {
            int sentinel = 0;
            for (int c = 0; c < GridSize; ++c)
                for (int r = 0; r < GridSize; ++r)
                {
                    Cell cell = get(c, r);
                    if (cell.Value == 0)
                    {
                        cell.determinePossibleValues(reset);
                        int count = cell.numberOfPossibleValues();
                        if (count == 0)
                        {
                            // sovling must stop this puzzle isn't valid
                            return -1;
                        }
                        if (count == 1)
                        {
                            cell.Value = cell.getFirstPossibleValue();
                            sentinel = 1;
                        }
                    }
                }
            return sentinel;
        }
        /// <summary>
        /// Repeats reduction until a pass fills nothing, fails on a contradiction, and succeeds
        /// once every cell has a value; otherwise runs unit elimination and loops again while that
        /// changes something. When neither makes progress it falls back to guessing, which calls
        /// back into this method, so the recursion grows one level per guess.
        /// </summary>
        private bool solvePuzzle()
        {
            do
            {
                int sentinel = 1;
                while (sentinel > 0)
                    sentinel = reduction(false);
                // The inner loop ends on 0 or -1, so a negative value here means the last pass
                // found a cell with no candidates.
                if (sentinel < 0)
                    return false;

                if (isPuzzleSolved())
                    return true;
            }
            while (eliminateUniquePossibleValues());
            return SolvePuzzleByGuessing();
        }
        /// <summary>
        /// Checks only that no cell is 0; whether the values are consistent rests on the candidate
        /// logic that filled them.
        /// </summary>
        private bool isPuzzleSolved()
        {
            foreach (Cell cell in _cells)
            {
                if (cell.Value == 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the player's Widget entries rather than Value: each column, row and mini-grid
        /// must contain every value from 1 to GridSize, and with GridSize cells per unit that rules
        /// out both gaps and duplicates.
        /// </summary>
        public bool hasUserSolvedPuzzle()
        {
            // check columns
            for (int c = 0; c < GridSize; ++c)
            {
                if (!columnSolved(c))
                    return false;
            }
            // check rows
            for (int r = 0; r < GridSize; ++r)
            {
                if (!rowSolved(r))
                    return false;
            }
            // check miniGrids
            for (int c = 0; c < MiniSize; ++c)
                for (int r = 0; r < MiniSize; ++r)
                {
                    if (!miniGridSolved(r, c))
                        return false;
                }
            return true;
        }
        /// <summary>
        /// Empty Widgets are skipped, so an unfinished column fails through its missing value;
        /// Convert.ToInt32 throws on text that is not a number.
        /// </summary>
        private bool columnSolved(int col)
        {
            Collection<int> maybeSolved = new Collection<int>();
            for (int row = 0; row < GridSize; ++row)
            {
                Cell cell = get(col, row);
                if (cell.Widget.Length > 0)
                    maybeSolved.Add(Convert.ToInt32(cell.Widget));
            }
            for (int val = 1; val < GridSize + 1; ++val)
            {
                if (!maybeSolved.Contains(val))
                    return false;
            }
            return true;
        }
        private bool rowSolved(int row)
        {
            Collection<int> maybeSolved = new Collection<int>();
            for (int col = 0; col < GridSize; ++col)
            {
                Cell cell = get(col, row);
                if (cell.Widget.Length > 0)
                    maybeSolved.Add(Convert.ToInt32(cell.Widget));
            }
            for (int val = 1; val < GridSize + 1; ++val)
            {
                if (!maybeSolved.Contains(val))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// row and col are mini-grid indices from 0 to MiniSize - 1, scaled by MiniSize to a cell
        /// range; for (1, 2) on a 9x9 grid that is rows 3 to 5 and columns 6 to 8.
        /// </summary>
        private bool miniGridSolved(int row, int col)
        {
            Collection<int> maybeSolved = new Collection<int>();
            for (int c = col * MiniSize; c < (col + 1) * MiniSize; ++c)
                for (int r = row * MiniSize; r < (row + 1) * MiniSize; ++r)
                {
                    Cell cell = get(c, r);
                    if (cell.Widget.Length > 0)
                        maybeSolved.Add(Convert.ToInt32(cell.Widget));
                }
            for (int val = 1; val < GridSize + 1; ++val)
            {
                if (!maybeSolved.Contains(val))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Runs the same checks as hasUserSolvedPuzzle over the solver's Value fields, failing at
        /// the first cell that is still 0.
        /// </summary>
        public bool hasMachineSolvedPuzzle()
        {
            // check columns
            for (int c = 0; c < GridSize; ++c)
            {
                if (!columnSolvedM(c))
                    return false;
            }
            // check rows
            for (int r = 0; r < GridSize; ++r)
            {
                if (!rowSolvedM(r))
                    return false;
            }
            // check miniGrids
            for (int c = 0; c < MiniSize; ++c)
                for (int r = 0; r < MiniSize; ++r)
                {
                    if (!miniGridSolvedM(r, c))
                        return false;
                }
            return true;
        }
        private bool columnSolvedM(int col)
        {
            Collection<int> maybeSolved = new Collection<int>();
            for (int row = 0; row < GridSize; ++row)
            {
                Cell cell = get(col, row);
                if (cell.Value == 0)
                    return false;
                maybeSolved.Add(cell.Value);
            }
            for (int val = 1; val < GridSize + 1; ++val)
            {
                if (!maybeSolved.Contains(val))
                    return false;
            }
            return true;
        }
        private bool rowSolvedM(int row)
        {
            Collection<int> maybeSolved = new Collection<int>();
            for (int col = 0; col < GridSize; ++col)
            {
                Cell cell = get(col, row);
                if (cell.Value == 0)
                    return false;
                maybeSolved.Add(cell.Value);
            }
            for (int val = 1; val < GridSize + 1; ++val)
            {
                if (!maybeSolved.Contains(val))
                    return false;
            }
            return true;
        }
        private bool miniGridSolvedM(int row, int col)
        {
            Collection<int> maybeSolved = new Collection<int>();
            for (int c = col * MiniSize; c < (col + 1) * MiniSize; ++c)
                for (int r = row * MiniSize; r < (row + 1) * MiniSize; ++r)
                {
                    Cell cell = get(c, r);
                    if (cell.Value == 0)
                        return false;
                    maybeSolved.Add(cell.Value);
                }
            for (int val = 1; val < GridSize + 1; ++val)
            {
                if (!maybeSolved.Contains(val))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the text layout written by save: a timestamp line and a header line that are
        /// skipped, the mini-grid size, the elapsed play time in ticks, the level, a blank line,
        /// then one line per row. The sizes and the GUI are rebuilt before the rows are parsed, and
        /// the clock restarts from the saved elapsed time.
        /// </summary>
        public void load(string filename)
        {
            using (StreamReader streamReader = new StreamReader(filename))
            {
                // The first two lines are read and discarded.
                string line = streamReader.ReadLine();
                line = streamReader.ReadLine();
                line = streamReader.ReadLine();
                _miniSize = Convert.ToInt32(line);
                _gridSize = MiniSize * MiniSize;
                line = streamReader.ReadLine();
                // The saved ticks are an elapsed span, not a clock time.
                System.TimeSpan timespan = new System.TimeSpan(Convert.ToInt64(line));
                line = streamReader.ReadLine();
                Level = Convert.ToInt32(line);

                theGUI.toolStripDropDownButtonGridSize.Text = MiniSize.ToString() + "x" + MiniSize.ToString();
                theGUI.PuzzleSize = MiniSize;

                // Fresh cells for the loaded size exist before any row is parsed; the undo and
                // redo collections are cleared because they would refer to cells of the old grid.
                init(_miniSize);

                undoCellStack.Clear();
                undoValueStack.Clear();
                redoCellStack.Clear();
                redoValueStack.Clear();
                theGUI.buildPuzzle();

                // Skips the blank line that save writes before the rows.
                line = streamReader.ReadLine();
                for (int r = 0; r < GridSize; r++)
                {
                    int oldComma = 0;
                    int comma = 0;
                    line = streamReader.ReadLine();
                    for (int c = 0; c < GridSize; c++)
                    {
                        // Each search starts one past the previous comma and a missing comma takes
                        // the rest of the line; the trailing ', ' that save writes after the last
                        // cell is never parsed, because only GridSize fields are read.
                        comma = line.IndexOf(',', comma + 1);
                        if (comma < 0) comma = line.Length;
                        // A field such as ' 7( 7)F' gives Value 7 from the text before '(', Widget
                        // from the two characters after it, trimmed, and Fixed from an F after
                        // position 0; Convert.ToInt32 accepts the surrounding spaces.
                        string cellLine = line.Substring(oldComma, comma - oldComma);
                        oldComma = comma + 1;
                        Cell cell = get(c, r);
                        int parentPos = cellLine.IndexOf('(');
                        cell.Value = Convert.ToInt32(cellLine.Substring(0, parentPos));
                        cell.Widget = cellLine.Substring(parentPos + 1, 2).Trim();
                        if (cellLine.IndexOf('F') > 0)
                        {
                            cell.Fixed = true;
                        }
                    }
                }
                theGUI.MiniGrids = new TableLayoutPanel[_miniSize, _miniSize];
                theGUI.buildMiniGrids(_miniSize);
                // Backdating startTime by the saved span makes the running timer continue from the
                // saved game's elapsed time.
                theGUI.startTime = DateTime.Now - timespan;
                theGUI.timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Writes the layout that load reads back: timestamp, header, MiniSize, ticks elapsed since
        /// theGUI.startTime, Level, a blank line, then each row as cells formatted value(widget),
        /// with an F on fixed cells and each cell followed by ', '.
        /// </summary>
        public void save(string filename)
        {
            using (StreamWriter streamWriter = new StreamWriter(filename))
            {
                streamWriter.WriteLine(DateTime.Now);
                streamWriter.WriteLine("This is the puzzle: ");

                streamWriter.WriteLine("{0}", MiniSize);

                TimeSpan tmSpn = System.DateTime.Now - theGUI.startTime;
                streamWriter.WriteLine("{0}", tmSpn.Ticks);

                streamWriter.WriteLine(Level);
                streamWriter.WriteLine("");
                for (int r = 0; r < GridSize; r++)
                {
                    for (int c = 0; c < GridSize; c++)
                    {
                        Cell cell = get(c, r);
                        if (cell.Fixed)
                        {
                            // Both fields are right-aligned to width 2, which load depends on when
                            // it takes exactly two characters after '('; a fixed cell with value 5
                            // showing 5 is written as ' 5( 5)F, '.
                            streamWriter.Write("{0,2}({1,2})F, ", cell.Value, cell.Widget);
                        }
                        else
                        {
                            streamWriter.Write("{0,2}({1,2}), ", cell.Value, cell.Widget);
                        }
                    }
                    streamWriter.WriteLine("");
                }
            }
        }

        /// <summary>
        /// The first pass finds the smallest candidate count among empty cells, and the second
        /// gathers every empty cell with that count so one can be picked at random. fewest starts
        /// at GridSize only until the first empty cell is met, and the method returns null when no
        /// cell is empty.
        /// </summary>
        private Cell FindRandomCellWithFewestPossibleValues()
        {
            Cell cellFound = null;
            int fewest = GridSize;
            // find all cells with the least possible value count
            for (int r = 0; r < GridSize; ++r)
                for (int c = 0; c < GridSize; ++c)
                {
                    if (cellFound == null)
                    {
                        cellFound = get(c, r);
                        if (cellFound.Value == 0)
                            fewest = cellFound.numberOfPossibleValues();
                        else
                            cellFound = null;
                    }
                    else
                    {
                        Cell tryOut = get(c, r);
                        if (tryOut.Value == 0 && tryOut.numberOfPossibleValues() < fewest)
                        {
                            fewest = tryOut.numberOfPossibleValues();
                            cellFound = tryOut;
                        }
                    }
                }
            Collection<Cell> lotsOfCells = new Collection<Cell>();
            for (int r = 0; r < GridSize; ++r)
                for (int c = 0; c < GridSize; ++c)
                {
                    cellFound = get(c, r);
                    if (cellFound.Value == 0 && cellFound.numberOfPossibleValues() == fewest)
                    {
                        lotsOfCells.Add(cellFound);
                    }
                }
            int cnt = lotsOfCells.Count;
            if (cnt == 0)
                return null;
            cnt = _random.Next(0, cnt);
            return lotsOfCells[cnt];
        }

        /// <summary>
        /// Runs setUniqueValues and clearPairsFromPossibleValues over each mini-grid, then each
        /// row, then each column, reusing one array of GridSize cells for every unit. Returns true
        /// if either changed anything in any unit, which tells solvePuzzle and initPuzzle whether
        /// another round of reduction is worth running.
        /// </summary>
        private bool eliminateUniquePossibleValues()
        {
            bool changed = false;
            Cell[] cells = new Cell[GridSize];

            // work the mini grids
            for (int rG = 0; rG < MiniSize; ++rG)
                for (int cG = 0; cG < MiniSize; ++cG)
                {
                    // fill cell area for minigrid
                    int x = cG * MiniSize;
                    int y = rG * MiniSize;
                    int index = 0;
                    for (int r = y; r < (rG + 1) * MiniSize; ++r)
                        for (int c = x; c < (cG + 1) * MiniSize; ++c)
                        {
                            // get takes the column first, so get(r, c) reads the mini-grid at (cG,
                            // rG); since rG and cG both span every mini-grid, each one is still
                            // gathered once.
                            cells[index++] = get(r, c);
                        }
                    // step 1: bring the unique cells to the front
                    bool ch1 = setUniqueValues(cells);
                    bool ch2 = clearPairsFromPossibleValues(cells);
                    if (ch1 || ch2) changed = true;
                }
            // work the rows
            for (int r = 0; r < GridSize; ++r)
            {
                for (int c = 0; c < GridSize; ++c)
                {
                    cells[c] = get(c, r);
                }
                bool ch1 = setUniqueValues(cells);
                bool ch2 = clearPairsFromPossibleValues(cells);
                if (ch1 || ch2) changed = true;
            }
            // work the columns
            for (int c = 0; c < GridSize; ++c)
            {
                for (int r = 0; r < GridSize; ++r)
                {
                    cells[r] = get(c, r);
                }
                bool ch1 = setUniqueValues(cells);
                bool ch2 = clearPairsFromPossibleValues(cells);
                if (ch1 || ch2) changed = true;
            }
            return changed;
        }
        /// <summary>
        /// For each empty cell the candidates are copied into one shared collection and trimmed by
        /// removeCopies against every other cell of the unit, stopping early once nothing is left;
        /// a single survivor becomes the cell's Value, which later cells in the same call then see.
        /// </summary>
        private bool setUniqueValues(Cell[] cells)
        {
            bool changed = false;
            Collection<int> copied = new Collection<int>();
            foreach (Cell c in cells)
            {
                if (c.Value == 0)
                {
                    c.copyPossibleValues(copied);
                    foreach (Cell up in cells)
                    {
                        if (c != up)
                        {
                            c.removeCopies(up, copied);
                            if (copied.Count == 0)
                                break;
                        }
                    }
                    if (copied.Count == 1)
                    {
                        c.Value = copied[0];
                        changed = true;
                    }
                }
            }
            return changed;
        }
        /// <summary>
        /// Looks at cells with two or three candidates and compares each only with later cells,
        /// looking for ones that satisfy matchesPossibleValues. For two matching two-candidate
        /// cells, or three matching three-candidate cells, those candidates are removed from every
        /// other empty cell of the unit; if two cells in a row both hold {4, 7}, then 4 and 7 are
        /// struck from the rest of that row.
        /// </summary>
        private bool clearPairsFromPossibleValues(Cell[] cells)
        {
            bool changed = false;
            for (int c1 = 0; c1 < GridSize; ++c1)
            {
                Cell itsAPair = cells[c1];
                if (itsAPair.numberOfPossibleValues() > 1 &&
                    itsAPair.numberOfPossibleValues() < 4)
                {
                    // we don't compare items that have already been compared
                    for (int c2 = c1 + 1; c2 < GridSize; ++c2)
                    {
                        Cell pair = cells[c2];
                        if (itsAPair.matchesPossibleValues(pair))
                        {
                            // remove all occurences of the pair OR triplets
                            // from the remaining cells possible values
                            if (itsAPair.numberOfPossibleValues() == 2)
                            {
                                foreach (Cell remove in cells)
                                {
                                    if (remove.Value == 0 &&
                                        remove != itsAPair && remove != pair &&
                                        remove.removePossible(itsAPair.PossibleValues))
                                        changed = true;
                                }
                            }
                            else if (itsAPair.numberOfPossibleValues() == 3)
                            {
                                // look for a completing pair
                                // we don't compare pairs that have already been compared
                                for (int c3 = c2 + 1; c3 < GridSize; ++c3)
                                {
                                    Cell other = cells[c3];
                                    if (itsAPair.matchesPossibleValues(other))
                                    {
                                        foreach (Cell remove in cells)
                                        {
                                            if (remove.Value == 0 &&
                                                remove != itsAPair && remove != pair && remove != other &&
                                                remove.removePossible(itsAPair.PossibleValues))
                                                changed = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            return changed;
        }
        /// <summary>
        /// Tries the candidates of a random fewest-candidate cell in random order, each on a pushed
        /// copy of the grid followed by reduction and a recursive solvePuzzle. A success returns at
        /// once and leaves its snapshots on cellStack for the caller to clear, while a failed guess
        /// pops back to the saved grid and crosses that value off. When all guesses fail, the
        /// cell's Value is set to 0 and its original candidates are added back before returning
        /// false.
        /// </summary>
        private bool SolvePuzzleByGuessing()
        {
            Cell cellWithFewestPossibles = FindRandomCellWithFewestPossibleValues();
            if (cellWithFewestPossibles == null)
                return false;
            int row = cellWithFewestPossibles.Row;
            int col = cellWithFewestPossibles.Col;
            Collection<int> possibles = new Collection<int>();
            // A copy of the candidates is kept because the loop uses up PossibleValues.
            cellWithFewestPossibles.copyPossibleValues(possibles);
            while (cellWithFewestPossibles.PossibleValues.Count > 0)
            {
                int pos = cellWithFewestPossibles.PossibleValues[_random.Next(0,
                                                cellWithFewestPossibles.PossibleValues.Count)];
                push();
                // After push the grid holds copies, so the guess goes into the copy at the same
                // position; cellWithFewestPossibles stays in the saved grid that pop restores.
                Cell pickC = get(col, row);
                pickC.Value = pos;
                if (reduction(true) != -1)
                {
                    if (solvePuzzle()) return true;
                }
                pop();
                // This runs after pop, so it trims the candidates of the restored cell.
                cellWithFewestPossibles.PossibleValues.Remove(pos);
            }

            // this was a bad guess, replace all values in the 1
            // and return false for another try
            cellWithFewestPossibles.Value = 0;
            foreach (int value in possibles)
                cellWithFewestPossibles.PossibleValues.Add(value);
            return false;
        }
        /// <summary>
        /// Handles keys on a SudokuText: arrows move focus to another non-fixed cell and wrap at
        /// the edges, digits set or pencil-mark a value, and Backspace and Delete trim either one.
        /// Highlighting is refreshed after every key.
        /// </summary>
        static public void KeyUp(object sender, KeyEventArgs e)
        {
            SudokuText txtActive = (SudokuText)sender;
            // For arrow keys the starting point first shifts to the neighbouring control in the
            // parent's Controls collection, one up for Up or Left and one down for Down or Right,
            // wrapping within GridSize; other keys keep the sender.
            int i = txtActive.Parent.Controls.IndexOf(txtActive);

            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
            {
                // next cell
                i++;
                if (i >= Puzzle.GridSize)
                    i = 0;
            }
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
            {
                // previous cell
                i--;
                if (i < 0)
                    i = Puzzle.GridSize - 1;
            }

            txtActive = (SudokuText)txtActive.Parent.Controls[i];
            Cell cell = (Cell)txtActive.Tag;

            if (e.KeyCode == Keys.Up)
            {
                // Steps upward from the row above, wrapping to the bottom and skipping Fixed
                // cells; the do loop reads a cell before testing it, so it always takes at least
                // one step.
                int r = cell.Row - 1;
                do
                {
                    if (r < 0)
                        r = Puzzle.GridSize - 1;
                    cell = Puzzle.get(cell.Col, r--);
                }
                while (cell.Fixed);
                cell.getTextBox().Focus();
                cell.getTextBox().Invalidate();
            }
            else if (e.KeyCode == Keys.Down)
            {
                int r = cell.Row + 1;
                do
                {
                    if (r >= Puzzle.GridSize)
                        r = 0;
                    cell = Puzzle.get(cell.Col, r++);
                }
                while (cell.Fixed);
                cell.getTextBox().Focus();
                cell.getTextBox().Invalidate();
            }
            else if (e.KeyCode == Keys.Right)
            {
                int c = cell.Col + 1;
                do
                {
                    if (c >= Puzzle.GridSize)
                        c = 0;
                    cell = Puzzle.get(c++, cell.Row);
                }
                while (cell.Fixed);
                cell.getTextBox().Focus();
                cell.getTextBox().Invalidate();
            }
            else if (e.KeyCode == Keys.Left)
            {
                int c = cell.Col - 1;
                do
                {
                    if (c < 0)
                        c = Puzzle.GridSize - 1;
                    cell = Puzzle.get(c--, cell.Row);
                }
                while (cell.Fixed);
                cell.getTextBox().Focus();
                cell.getTextBox().Invalidate();
            }
            else if ((int)e.KeyCode >= (int)Keys.D0 && (int)e.KeyCode < (int)Keys.D9 + 1)
            {
                // Only the number-row keys D0 to D9 reach here, and read-only boxes ignore them.
                if (!txtActive.ReadOnly)
                {
                    // Shift with a digit toggles that digit in the box's Alt marks, removing it
                    // when present and appending it when absent; only the digits 1 to 9 that do
                    // not exceed GridSize can be marked this way.
                    if (e.Shift)
                    {
                        int val = (int)e.KeyCode - (int)Keys.D0;
                        if (val > 0 && val <= Puzzle.GridSize)
                        {
                            string mark = val.ToString(); // we only need it's ascii value
                            int index = txtActive.Alt.IndexOf(mark);
                            if (index >= 0)
                            {
                                txtActive.Alt = txtActive.Alt.Remove(index, 1);
                            }
                            else
                            {
                                txtActive.Alt += mark;
                            }
                        }
                    }
                    else
                    {
                        // get last value to determine if we need it in the tens column
                        int digit = (int)e.KeyCode - (int)Keys.D0;
                        if (digit <= Puzzle.GridSize)
                        {
                            // lastValue * 10 + digit decides whether the key extends the entry or
                            // replaces it: on a 16x16 grid '1' then 6 gives 16, while on a 9x9
                            // grid '5' then 3 gives 53, so the text becomes '3'. A result of '0'
                            // is cleared.
                            int lastValue = 0;
                            if (cell.Widget.Length > 0)
                                lastValue = Convert.ToInt32(cell.Widget);
                            if (lastValue * 10 + digit > Puzzle.GridSize)
                                txtActive.Text = digit.ToString();
                            else
                                txtActive.Text += digit.ToString();
                            if (txtActive.Text.Equals("0"))
                                txtActive.Text = "";
                        }
                    }
                }
            }
            else if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                if (!txtActive.ReadOnly)
                {
                    // Shift with Backspace or Delete removes the last pencil mark; without Shift
                    // it removes the last character of the text.
                    if (e.Shift)
                    {
                        if (txtActive.Alt.Length > 0)
                            txtActive.Alt = txtActive.Alt.Substring(0, txtActive.Alt.Length - 1);
                    }
                    else
                    {
                        if (txtActive.Text.Length > 0)
                            txtActive.Text = txtActive.Text.Substring(0, txtActive.Text.Length - 1);
                    }
                }
            }
            theGUI.highlightCells();
        }
        /// <summary>
        /// Remembers the text at the moment a box is entered; textBox_TextChanged compares against
        /// it to decide whether to record an undo step.
        /// </summary>
        static public void Enter(object sender, System.EventArgs e)
        {
            SudokuText aText = (SudokuText)sender;
            currentValue = aText.Text;
        }
        static public void textBox_TextChanged(object sender, System.EventArgs e)
        {

            SudokuText aText = (SudokuText)sender;
            // Text that Convert.ToInt32 rejects, because it is not numeric or is too large, is
            // cleared.
            if (aText.Text.Length > 0)
            {
                try
                {
                    Convert.ToInt32(aText.Text);
                }
                catch (Exception)
                {
                    aText.Text = "";
                }
            }
            // undoFlag is set while undo and redo assign Widget, so changes they cause are not
            // recorded and do not clear the redo history. currentValue is set only in Enter, so
            // each change during one visit records the text the box had on entry.
            if (!undoFlag)
            {
                Cell cell = (Cell)aText.Tag;
                if (!aText.Text.Equals(currentValue))
                {
                    undoCellStack.Add(cell);
                    undoValueStack.Add(currentValue);
                    redoCellStack.Clear();
                    redoValueStack.Clear();
                }
            }
            // The win check runs on every change, so the game ends as soon as every unit's entries
            // hold all values.
            if (thePuzzle.hasUserSolvedPuzzle())
            {
                theGUI.haltTimer();
                DialogResult res = MessageBox.Show("You Win!  Play Again?", "Congratulations", MessageBoxButtons.YesNo);
                if (res == DialogResult.Yes)
                    theGUI.newPuzzle();
            }
        }
        /// <summary>
        /// Copies each cell's solved Value into its Widget, filling the board with the generated
        /// solution.
        /// </summary>
        public void solveForUser()
        {
            for (int c = 0; c < GridSize; ++c)
                for (int r = 0; r < GridSize; ++r)
                {
                    Cell cell = get(c, r);
                    cell.Widget = cell.Value.ToString();
                }
            theGUI.highlightCells();
        }
        /// <summary>
        /// Goes back to the starting position: revealed cells show their Value again, and every
        /// other cell loses its entry and its Alt pencil marks. The undo and redo collections are
        /// left unchanged.
        /// </summary>
        public void restartPuzzle()
        {
            for (int c = 0; c < GridSize; ++c)
                for (int r = 0; r < GridSize; ++r)
                {
                    Cell cell = get(c, r);
                    if (cell.Fixed)
                    {
                        cell.Widget = cell.Value.ToString();
                    }
                    else
                    {
                        cell.Widget = "";
                        cell.getTextBox().Alt = "";
                    }
                }
            theGUI.highlightCells();
        }
        /// <summary>
        /// Undo and redo each use two index-aligned collections, where entry i of the cell
        /// collection pairs with entry i of the value collection, so they are always added to and
        /// removed from together.
        /// </summary>
        static Collection<Cell> undoCellStack = new Collection<Cell>();
        static Collection<string> undoValueStack = new Collection<string>();
        static Collection<Cell> redoCellStack = new Collection<Cell>();
        static Collection<string> redoValueStack = new Collection<string>();
        static bool undoFlag = false;
        /// <summary>
        /// Takes the newest entry, puts its saved text back into the cell's Widget and moves the
        /// replaced text onto the redo collections so redo can restore it; does nothing when there
        /// is no history.
        /// </summary>
        public void undo()
        {
            int last = undoCellStack.Count - 1;
            if (last < 0)
                return;
            Cell undoCell = undoCellStack[last];
            string undoValue = undoValueStack[last];
            string oldUndoValue = undoCell.Widget;
            undoFlag = true;
            undoCell.Widget = undoValue;
            undoFlag = false;
            undoCellStack.RemoveAt(last);
            undoValueStack.RemoveAt(last);
            redoCellStack.Add(undoCell);
            redoValueStack.Add(oldUndoValue);
            theGUI.highlightCells();
        }
        /// <summary>
        /// Mirror of undo: re-applies the newest redo text and pushes the replaced text back onto
        /// the undo collections.
        /// </summary>
        public void redo()
        {
            int last = redoCellStack.Count - 1;
            if (last < 0)
                return;
            Cell redoCell = redoCellStack[last];
            string redoValue = redoValueStack[last];
            string oldUndoValue = redoCell.Widget;
            undoFlag = true;
            redoCell.Widget = redoValue;
            undoFlag = false;
            redoCellStack.RemoveAt(last);
            redoValueStack.RemoveAt(last);
            undoCellStack.Add(redoCell);
            undoValueStack.Add(oldUndoValue);
            theGUI.highlightCells();
        }
        /// <summary>
        /// Set by the constructor so the static event handlers can reach instance members.
        /// </summary>
        static public Puzzle thePuzzle = null;
        static public string currentValue;
        static public SudokuGUI theGUI = null;
        /// <summary>
        /// These defaults describe a 9x9 grid of 3x3 mini-grids until init or load replaces them.
        /// </summary>
        static private int _miniSize = 3;
        static private int _gridSize = 9;
        /// <summary>
        /// Null until init runs.
        /// </summary>
        static private Cell[,] _cells = null;
        /// <summary>
        /// Snapshots saved by push, newest last.
        /// </summary>
        static private Collection<Cell[,]> cellStack = new Collection<Cell[,]>();
    }
}
