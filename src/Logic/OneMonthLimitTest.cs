using System;
using System.Collections.Generic;

namespace BraroNex.Logic
{
    public class OneMonthLimitTest : Test
    {
        //various datetimes seen during a multi-target date file
        private HashSet<DateTime> _datetimes;

        public override string Name => "File contains no more than one month of data";
        public override string Description => "It is strongly recommended NOT to pull more than a month's worth of data at once. Doing so increases " +
            "extract cycle time and the chances that the extract will fail.";
        public override TestCategory Category => TestCategory.Global;


        public override void CheckFileStart(string filepath)
        {
            //resets dataset and other file level stuff
            _datetimes = new HashSet<DateTime>();
            base.CheckFileStart(filepath);

            //since single target dates only have one target date, we already know this file won't fail this check
            if (!_currentlyMultidateFile)
            {
                _datetimes.Add(_currentGlobalTargetDate.Value);
                // A single-date file holds exactly one target date, so rows need not be read and
                // CheckFileEnd reports a count of 1.
                IsFileFinished = true;
            }
        }


        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            //parses out the target date and adds it to the target date list for the file 
            var stringValue = columns[0];
            var cultureUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            // Rows whose first column doesn't parse are left out of the count instead of failing.
            if(DateTime.TryParseExact(stringValue, "MM/dd/yyyy", cultureUs, System.Globalization.DateTimeStyles.None, out DateTime targetDate))
            {
                _datetimes.Add(targetDate);
            }
            
        }

        public override void CheckFileEnd(string filepath)
        {
            var result = ResultType.Passed;
            // Distinct dates, not a calendar span. 31 passes and 32 fails, even if the dates
            // spread across two months.
            if (_datetimes.Count > 31)
                result = ResultType.Failed;
            Result.AddResultDetail(filepath, result, $"File contained {_datetimes.Count} target dates");            
            base.CheckFileEnd(filepath);
        }

        public override bool IsApplicable(string filetype)
        {
            return true;
        }
    }
}
