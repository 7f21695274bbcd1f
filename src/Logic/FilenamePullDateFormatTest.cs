/*
 * Validates the pull date part of the file name in three ordered steps, stopping at the first
 * failure so this test adds a single detail per file. The length must be eight, every character
 * must be a digit, and the digits must form a real calendar date in yyyyMMdd order.
 */
using System.Globalization;
using System.Linq;

namespace BraroNex.Logic
{
    public class FilenamePullDateFormatTest : Test
    {
        public override string Name => "Pull date formatted correctly";
        public override string Description => "The pull date component of the file name must follow this format: YYYYMMDD";
        public override TestCategory Category => TestCategory.Global;

        public override bool IsApplicable(string filetype)
        {
            return true;
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);

            var pullDate = Helpers.FilenameParser.GetPullDate(filepath);
            if(pullDate.Length != 8)
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"Pull date ({pullDate}) has an invalid length. " +
                    $"Format should be YYYYMMDD.");
                return;
            }

            // An eight-character value such as 2024AB01 gets past the length step and is stopped
            // here, before any date parsing is tried.
            if(pullDate.Count(c => !char.IsDigit(c)) > 0)
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"Pull date ({pullDate}) contains non - numeric characters.");
                return;
            }

            var cultureUs = CultureInfo.CreateSpecificCulture("en-US");

            // Exact parsing rejects digit strings that are not real dates: 20230230 fails because
            // February has no 30th, while 20240229 passes because 2024 is a leap year.
            if(!System.DateTime.TryParseExact(pullDate, "yyyyMMdd", cultureUs, System.Globalization.DateTimeStyles.None, out System.DateTime _))
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"Unable to convert pull date  ({pullDate}) to valid date. " +
                    $"Format should be YYYYMMDD.");
                return;
            }

            Result.AddResultDetail(filepath, ResultType.Passed);
        }


        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            ;
        }

    }
}
