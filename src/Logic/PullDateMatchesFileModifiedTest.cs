/*
 * Compares the pull date parsed from the file name with the calendar day of the file's last write
 * time. It records a warning when they differ, and otherwise a pass only if this result has
 * nothing for the file yet. It never fails a file and ignores rows.
 */
using System;
using System.IO;

namespace BraroNex.Logic
{
    public class PullDateMatchesFileModifiedTest : Test
    {
        public override string Name => "Pull date matches file modified date";
        public override string Description => "While not a requirement, the file's pull date (when the data was extracted) should usually " +
            "match the file's last modified date (when the contents of the file were last changed). If this isn't the case, it's possible this component " +
            "of the filename is being used incorrectly.";
        public override TestCategory Category => TestCategory.Global;


        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);

            //just compares the file dates to see if they match - should on average though as data is usually pulled and put into a file right away
            var fi = new FileInfo(filepath);
            var pullDateString = Helpers.FilenameParser.GetPullDate(filepath);
            var cultureUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            // The parse outcome is not checked: an unparseable pull date leaves pullDate at
            // DateTime.MinValue, which will not match an ordinary write date, so the file gets a
            // warning.
            DateTime.TryParseExact(pullDateString, "yyyyMMdd", cultureUs, System.Globalization.DateTimeStyles.None, out DateTime pullDate);

            // Only the date parts are compared, so a file last written at any hour of the local
            // day 2024-01-05 matches the pull date 20240105.
            if(fi.LastWriteTime.Date != pullDate.Date)
            {
                Result.AddResultDetail(filepath, ResultType.Warning, $"Pull date {pullDateString} does not match the last modified date {fi.LastWriteTime:MM/dd/yyyy}");
            }
            else
            {
                Result.PassIfEmpty(filepath);
            }
        }


        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            ;
        }

        public override bool IsApplicable(string filetype)
        {
            return true;
        }
    }
}
