using BraroNex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroNex.Logic
{
    //this generic category checks to make sure all columns pulled against a specific target date are specified
    //partial extracts result in prior data for that day being deleted!
    public abstract class TestTargetDateComplete : Test
    {
        //result track of the unique values (mainly nulls) seen by target date
        private Dictionary<DateTime, HashSet<string>> _targetDateCount;
        //array of the indexes from the spec format dictated by CountColumns for use during row checks
        private int[] _countColumnIndexes;

        //which columns indicate that a specific target date is in use
        //some forms only have one way of doing this whereas others have multiple ways
        //e.g. hospital mortality or workload calculation
        public abstract List<string> CountColumns { get; }

        public override string Description => "Whenever data is extracted, each included target date must be \"complete\". " +
            "The entirety of that date should be included with no partial updates. Failure to do so will delete data previously extracted.";



        //resets and/or initializes required data for a new file
        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            _targetDateCount = new Dictionary<DateTime, HashSet<string>>();

            // One slot per count column, in the same order as CountColumns, so index i in row
            // checks refers to CountColumns[i].
            _countColumnIndexes = new int[CountColumns.Count];

            var filetype = FilenameParser.GetFileType(filepath);
            for(int i = 0; i < CountColumns.Count; i ++)
            {
                // Ordinals come from the spec for this file's type, so they are resolved once per
                // file instead of once per row.
                _countColumnIndexes[i] = _currentSpecFormat.GetColumnOrdinal(filetype, CountColumns[i]);
            }
        }


        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            //gets the set of values present in this particular row over M columns where the type in all is equal
            string testResult = null;
            // Scans count columns in order. testResult ends up as the first value that is neither
            // empty nor "NULL", or as the last column's value if every column is null-like.
            for (int i = 0; i < CountColumns.Count; i++)
            {
                // A short row stops the whole row check, so that row adds nothing to any target
                // date's set.
                if (IsIndexOutOfRange(columns, _countColumnIndexes[i], rowNumber))
                    return;
                testResult = columns[_countColumnIndexes[i]];
                //only looks until a non-null value is found, because any non-null match indicates a "pull"
                if (!string.IsNullOrEmpty(testResult) && testResult != "NULL")
                    break;                
            }

            //files with multiple dates don't specify a target date for the whole file - get it from the row instead
            //assumes the first column of multidate files specifies the target date in mm/dd/yyyy format 
            DateTime targetDate;
            // When the first column does not parse as MM/dd/yyyy, TryParseExact leaves targetDate
            // as DateTime.MinValue, and the row is counted under that date.
            if (_currentlyMultidateFile)
            {
                var stringValue = columns[0];
                var cultureUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                DateTime.TryParseExact(stringValue, "MM/dd/yyyy", cultureUs, System.Globalization.DateTimeStyles.None, out targetDate);
            }
            else
                targetDate = _currentGlobalTargetDate.Value;

            //inserts the found value into the target date's value hashset.
            //Later, the number of distinct values per target date is checked
            if (!_targetDateCount.ContainsKey(targetDate))
                _targetDateCount.Add(targetDate, new HashSet<string>());
            // The HashSet keeps each value only once, so a date whose rows all repeat a few values
            // stays below the threshold however many rows it has.
            _targetDateCount[targetDate].Add(testResult);
        }

        /// <summary>
        /// Only weekdays are judged. For example, a Tuesday whose rows showed just "NULL", "3" and
        /// "7" has 3 distinct values, which is under 5 and gives a warning.
        /// </summary>
        public override void CheckFileEnd(string filepath)
        {
            //for each weekday target date, determines how many distinct values were seen
            //indicates a warning if fewer than 5 distinct values were found
            foreach(var targetDate in _targetDateCount.Keys)
            {
                if(targetDate.DayOfWeek != DayOfWeek.Saturday && targetDate.DayOfWeek != DayOfWeek.Sunday)
                {
                    if (_targetDateCount[targetDate].Count < 5)
                        Result.AddResultDetail(filepath, ResultType.Warning, $"Target Date {targetDate.ToShortDateString()} appears incomplete.");
                }
            }

            //no errors found = pass this test
            Result.PassIfEmpty(filepath);
            // The base end step runs after the warnings are added, so they are already recorded by
            // then.
            base.CheckFileEnd(filepath);
        }
    }
}
