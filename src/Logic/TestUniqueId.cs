using BraroNex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroNex.Logic
{
    //this generic category checks to make sure the unique identifying column only has unique values
    //e.g. checking for duplicated cases in Cases
    public abstract class TestUniqueId : Test
    {
        //set of unique ids to check against
        internal HashSet<string> _idSet;
        //index of the column that's unique
        internal int _uniqueColumnIndex;
        /// <summary>
        /// Spec column name whose values must never repeat.
        /// </summary>
        internal abstract string UniqueColumn { get; }

        public override string Description => "This ID column is a row identifier and therefore must not be duplicated.";

        //resets and/or initializes required data for a new complete operation
        public override void Reset()
        {
            base.Reset();
            //file_lab_id is unique across all files, so a global container is used
            _idSet = new HashSet<string>();
        }

        //resets and/or initializes required data for a new file
        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            var filetype = FilenameParser.GetFileType(filepath);
            _uniqueColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, UniqueColumn);
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            //just checks to see if the identity has already been seen - if so, flag it, otherwise add it to the list
            if (IsIndexOutOfRange(columns, _uniqueColumnIndex, rowNumber))
                return;
            // Empty values count as IDs too, so two blank cells are reported as duplicates.
            var testResult = columns[_uniqueColumnIndex];
            // The first occurrence is kept and every later copy fails. An ID seen three times
            // gives two failures.
            if (_idSet.Contains(testResult))
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"Row {rowNumber}; Duplicate ID found ({testResult})");
            }
            else
                _idSet.Add(testResult);
        }

        public override void CheckFileEnd(string filepath)
        {
            Result.PassIfEmpty(filepath);
            base.CheckFileEnd(filepath);
        }
    }
}
