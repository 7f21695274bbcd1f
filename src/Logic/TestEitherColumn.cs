/*
 * Requires at least one of two nullable columns to hold a value in every row; an empty string or
 * the literal NULL counts as no value. Positions are found from each file's type spec at file
 * start. A row with both values missing records a Failed detail, and file end calls PassIfEmpty
 * for the file.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
    public abstract class TestEitherColumn : Test
    {
        private int _columnAIndex;
        private int _columnBIndex;

        internal abstract string ColumnA { get; }
        internal abstract string ColumnB { get; }

        public override string Description => "While both of these columns are nullable, at least one of them must be filled in for every row.";

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            string filetype = FilenameParser.GetFileType(filepath);
            _columnAIndex = _currentSpecFormat.GetColumnOrdinal(filetype, ColumnA);
            _columnBIndex = _currentSpecFormat.GetColumnOrdinal(filetype, ColumnB);
        }
        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            if (IsIndexOutOfRange(columns, _columnAIndex, rowNumber)) return;
            // Either index check can end the row early, so a row too short for one of the columns
            // is never judged.
            if (IsIndexOutOfRange(columns, _columnBIndex, rowNumber)) return;

            bool aIsNull = columns[_columnAIndex].Length == 0 || columns[_columnAIndex] == "NULL";
            bool bIsNull = columns[_columnBIndex].Length == 0 || columns[_columnBIndex] == "NULL";

            // For example, A = "" with B = "NULL" fails, and A = "" with B = "7" passes. A single
            // space is not empty and not "NULL", so it counts as a value.
            if (aIsNull && bIsNull)
            {
                base.Result.AddResultDetail(filepath, ResultType.Failed, String.Format("Row {0}: Both {1} and {2} are null where at least one must be populated", rowNumber, ColumnA, ColumnB));
            }
        }
        public override void CheckFileEnd(string filepath)
        {
            base.Result.PassIfEmpty(filepath);
            base.CheckFileEnd(filepath);
        }
    }
}
