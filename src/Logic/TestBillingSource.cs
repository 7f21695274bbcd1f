/*
 * Counts how many rows in every file of a run carry one of the subclass's SourceTypes values in
 * its source column, and reports that share once at the end of the run. CheckFileStart finds the
 * column's position for each file, CheckFileRow adds to the counts, and TestEnd turns them into a
 * single "(All Files)" result. The counters are cleared only in Reset, so they add up across all
 * files until the next run.
 */
using BraroNex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroNex.Logic
{
    public abstract class TestBillingSource : Test
    {
        private int _rowCount;
        private int _matchCount;
        private int _sourceColumnIndex;

        internal abstract List<string> SourceTypes { get; }
        internal abstract string SourceLabel { get; }
        internal abstract string SourceColumn { get; }

        public override void Reset()
        {
            base.Reset();
            _rowCount = 0;
            _matchCount = 0;
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            string filetype = FilenameParser.GetFileType(filepath);
            // The position is found again for each file because it comes from that file type's
            // spec. FindIndex returns -1 when no column has the name.
            _sourceColumnIndex = _currentSpecFormat.GetFileSpec(filetype).Columns.FindIndex(c => c.Name == SourceColumn);
        }
        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            if (IsIndexOutOfRange(columns, _sourceColumnIndex, rowNumber)) return;
            string source = columns[_sourceColumnIndex];
            // A row is counted only after the index check passes, so a skipped row changes neither
            // side of the ratio.
            _rowCount++;
            if (SourceTypes.Contains(source))
            {
                _matchCount++;
            }
        }

        public override void TestEnd()
        {
            if (_rowCount == 0)
            {
                Result.AddResultDetail("(All Files)", ResultType.Skipped, "No rows tested");
            }
            else
            {
                double fraction = ((double)_matchCount) / _rowCount;
                ResultType result = ResultType.Passed;
                // For example, 3 matches in 100 rows gives 0.03, which is below 0.05 and so a
                // Warning. 5 in 100 gives exactly 0.05 and passes.
                if (fraction < 0.05)
                {
                    result = ResultType.Warning;
                }
                Result.AddResultDetail("(All Files)", result, String.Format("{0:P1} of all rows are labeled as {1}.", fraction, SourceLabel));
            }

            base.TestEnd();
        }
    }
}
