using BraroNex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroNex.Logic
{
    //this generic category checks to make sure a date (the "MatchColumn") matches the target date
    //e.g. it ensures/flags that the WHEN_ADMITTED date in Cases isn't inconsistent with the Target_Date
    public abstract class TestTargetDateMatch : Test
    {
        //index of the date to match against target date
        private int _matchColumnIndex;
        //if specified, column and list of required values to filter rows
        //e.g. ProcedureModifiers only applies to those records with MODIFIER_TYPE == "CYVAVIK Anesthesia Time Units"        
        private int _filterColumnIndex;
        /// <summary>
        /// Spec column name whose date must fall on the row's target date.
        /// </summary>
        internal abstract string MatchColumn { get; }
        /// <summary>
        /// Null means every row is checked. Otherwise only rows whose filter column holds one of
        /// FilterValues are checked.
        /// </summary>
        internal abstract string FilterColumn { get; }
        /// <summary>
        /// Compared with exact, case-sensitive string matching against the raw column text.
        /// </summary>
        internal abstract List<string> FilterValues { get; }


        public override string Name => $"Dates used in {this.MatchColumn} and Target_Date match";
        public override string Description => $"Dates used in {this.MatchColumn} and Target_Date match.";

        //resets and/or initializes required data for a new file
        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            var filetype = FilenameParser.GetFileType(filepath);
            _matchColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, MatchColumn);

            //will only work if file count is a subset of the whole file
            //this isn't currently very hard enforced but should be true in practice
            _filterColumnIndex = -1;
            if (FilterColumn != null)
                _filterColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, FilterColumn);
        }


        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            //ensures row is in target if filter is provided and filter is not satisfied
            if(_filterColumnIndex != -1)
            {
                if (IsIndexOutOfRange(columns, _filterColumnIndex, rowNumber))
                    return;
                var filterResult = columns[_filterColumnIndex];
                // Rows outside the filter are skipped silently and never produce a failure.
                if (!FilterValues.Contains(filterResult))
                    return;                
            }


            if (IsIndexOutOfRange(columns, _matchColumnIndex, rowNumber))
                return;
            var testResult = columns[_matchColumnIndex];
            // An unparseable value leaves dtResult as DateTime.MinValue, so the row is reported as
            // a mismatch unless the target date also failed to parse. Read as US dates, like the
            // target date.
            var cultureUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            DateTime.TryParse(testResult, cultureUs, System.Globalization.DateTimeStyles.None, out DateTime dtResult);

            //finds the target date string (in mm/dd/yyyy) from the first (target date) column and converts to dt
            DateTime testDate;
            if (_currentlyMultidateFile)
            {
                var stringValue = columns[0];
                DateTime.TryParseExact(stringValue, "MM/dd/yyyy", cultureUs, System.Globalization.DateTimeStyles.None, out testDate);
            }              
            else
                testDate = _currentGlobalTargetDate.Value;

            // Only the calendar day is compared, so "03/05/2024 14:30" matches a target of
            // 03/05/2024.
            if (testDate.Date != dtResult.Date)
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"Row {rowNumber}: Target date ({testDate.ToShortDateString()}) " +
                                $"and {MatchColumn} ({dtResult.ToShortDateString()}) don't match");
            }
        }

        public override void CheckFileEnd(string filepath)
        {
            Result.PassIfEmpty(filepath);
            base.CheckFileEnd(filepath);
        }
    }
}
