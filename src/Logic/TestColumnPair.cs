/*
 * Fails each row where exactly one of two linked columns is blank; an empty string and the literal
 * text NULL both count as blank. Column positions are found from each file's type spec at file
 * start. Each mismatched row adds a Failed detail for that file, and file end calls PassIfEmpty
 * before the base handling.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
    public abstract class TestColumnPair : Test
    {
        private int _columnAIndex;
        private int _columnBIndex;

        internal abstract string ColumnA { get; }
        internal abstract string ColumnB { get; }

        public override int OrderOffset => 1;
        public override string Description => "These columns are linked together to represent a single variable. It is important that when one is blank the other is as well.";

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            string filetype = FilenameParser.GetFileType(filepath);
            // Both positions are found again for each file, using the type parsed from its name.
            _columnAIndex = _currentSpecFormat.GetColumnOrdinal(filetype,ColumnA);
            _columnBIndex = _currentSpecFormat.GetColumnOrdinal(filetype,ColumnB);
        }
        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            if (IsIndexOutOfRange(columns, _columnAIndex, rowNumber)) return;
            if (IsIndexOutOfRange(columns, _columnBIndex, rowNumber)) return;

            bool aIsNull = columns[_columnAIndex].Length == 0 || columns[_columnAIndex] == "NULL";
            bool bIsNull = columns[_columnBIndex].Length == 0 || columns[_columnBIndex] == "NULL";

            // Unequal flags mean one side is blank and the other is not. For example, A = "NULL"
            // with B = "12" fails, while both blank or both filled pass.
            if (!aIsNull.Equals(bIsNull))
            {
                base.Result.AddResultDetail(filepath, ResultType.Failed, String.Format("Row {0}: NULL mismatch between {1} and {2}", rowNumber, ColumnA, ColumnB));
            }
        }
        public override void CheckFileEnd(string filepath)
        {
            base.Result.PassIfEmpty(filepath);
            base.CheckFileEnd(filepath);
        }
    }
}
