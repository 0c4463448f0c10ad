/*
 * Models one square of the grid: its row and column, its value with 0 meaning empty, whether it is
 * fixed, the candidate values still open to it, and the text box that shows it. Every rule check
 * reaches its row, column and block through the static Puzzle.get(column, row). A nonzero value
 * collapses the candidates to that value alone. A copy gets its own candidate list but shares the
 * text box.
 */
using System.Collections.ObjectModel;

namespace Sudoku
{
    class Cell
    {
        private int _row;
        private int _col;
        private int _value = 0;
        private bool _fixed = false;
        private Collection<int> _possibleValues = new Collection<int>();
        private SudokuText _textBox;

        public Cell(int row, int col)
        {
            _row = row;
            _col = col;
            _textBox = new SudokuText();
        }
        public Cell(Cell from)
        {
            // a copy made while guessing shows in the same box
            _row = from._row;
            _col = from._col;
            _value = from._value;
            _fixed = from._fixed;
            // Filled into the new cell's own collection, so narrowing either cell's candidates
            // later leaves the other alone.
            from.copyPossibleValues(_possibleValues);
            _textBox = from._textBox;
        }
        public int Row
        {
            get { return _row; }
        }
        public int Col
        {
            get { return _col; }
        }
        public int Value
        {
            get { return _value; }
            set
            {
                // a cell that takes a value can take no other: the generator counts the
                // possible values left to see what the rules alone cannot solve
                _value = value;
                // Setting 0 empties the cell but keeps its candidates.
                if (value != 0)
                {
                    _possibleValues.Clear();
                    _possibleValues.Add(value);
                }
            }
        }
        public bool Fixed
        {
            get { return _fixed; }
            set { _fixed = value; _textBox.ReadOnly = value; }
        }
        public string Widget
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }
        public Collection<int> PossibleValues
        {
            get { return _possibleValues; }
        }
        public SudokuText getTextBox()
        {
            return _textBox;
        }
        public void reset()
        {
            _value = 0;
            // Goes through Fixed rather than the field, so the box's ReadOnly is cleared too.
            Fixed = false;
            Widget = "";
            _possibleValues.Clear();
        }
        private Cell miniGridCell(int i)
        {
            // Rounds down to the block's top-left corner, then walks the block row by row: with
            // MiniSize 3 and row 5 the offset is 3, and i = 4 gives column offset + 1, row 4.
            int rowOffset = _row - _row % Puzzle.MiniSize;
            int colOffset = _col - _col % Puzzle.MiniSize;
            return Puzzle.get(colOffset + i % Puzzle.MiniSize, rowOffset + i / Puzzle.MiniSize);
        }
        public bool setValue(int v)
        {
            for (int i = 0; i < Puzzle.GridSize; ++i)
            {
                // The cell itself is among those checked, so this fails when the cell already
                // holds v.
                if (Puzzle.get(i, _row).Value == v || Puzzle.get(_col, i).Value == v ||
                    miniGridCell(i).Value == v)
                    return false;
            }
            Value = v;
            return true;
        }
        public void determinePossibleValues(bool reset)
        {
            if (reset)
            {
                _possibleValues.Clear();
                for (int v = 1; v <= Puzzle.GridSize; ++v)
                    _possibleValues.Add(v);
            }
            // Because the cell lies in each of its own units, a filled cell loses its own value
            // here too.
            for (int i = 0; i < Puzzle.GridSize; ++i)
            {
                _possibleValues.Remove(Puzzle.get(i, _row).Value);
                _possibleValues.Remove(Puzzle.get(_col, i).Value);
                _possibleValues.Remove(miniGridCell(i).Value);
            }
        }
        public int numberOfPossibleValues()
        {
            return _possibleValues.Count;
        }
        public int getFirstPossibleValue()
        {
            return _possibleValues[0];
        }
        public void copyPossibleValues(Collection<int> into)
        {
            into.Clear();
            foreach (int v in _possibleValues)
                into.Add(v);
        }
        /// <summary>
        /// With copied {2, 5} and other's candidates {5, 7}, copied becomes {2}.
        /// </summary>
        public void removeCopies(Cell other, Collection<int> copied)
        {
            // what stays in copied can go nowhere else in the unit
            if (other._value != 0)
                copied.Remove(other._value);
            else
                foreach (int v in other._possibleValues)
                    copied.Remove(v);
        }
        public bool matchesPossibleValues(Cell other)
        {
            // A filled cell never matches; with equal counts, finding each candidate in the other
            // means both hold the same values.
            if (other._value != 0 || other._possibleValues.Count != _possibleValues.Count)
                return false;
            foreach (int v in _possibleValues)
            {
                if (!other._possibleValues.Contains(v))
                    return false;
            }
            return true;
        }
        public bool removePossible(Collection<int> values)
        {
            // True if any value was actually removed.
            bool removed = false;
            foreach (int v in values)
            {
                if (_possibleValues.Remove(v))
                    removed = true;
            }
            return removed;
        }
        public int exposedInMiniGrid()
        {
            int exposed = 0;
            for (int i = 0; i < Puzzle.GridSize; ++i)
            {
                // Counts this cell too when it is fixed.
                if (miniGridCell(i).Fixed)
                    exposed++;
            }
            return exposed;
        }
    }
}
