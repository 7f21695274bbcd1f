/*
 * Warns, rather than fails, when the file label taken from the name looks like an older dummy-date
 * label, and records a pass otherwise; the check runs once per file at start and applies to every
 * file type.
 */
namespace BraroNex.Logic
{
    public class OutdatedFileLabelTest : Test
    {
        public override string Name => "Don't use outdated file labels";
        public override string Description => "Older implementations of Import Manager used dummy dates to denote different extracts " +
            "of multi-date files (e.g. 20000101 -> T-4 extract). Please use a readable file label instead (e.g. T-4).";
        public override TestCategory Category => TestCategory.Global;


        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // A label is flagged only when it is longer than seven characters and starts with
            // 2000010, so 20000101 gets a warning while 2000010 alone or T-4 passes.
            var label = Helpers.FilenameParser.GetFileLabel(filepath);

            //labels that use the old style will still work, so issue a warning 
            if (label.Length > 7 && label.Substring(0, 7) == "2000010")
            {
                Result.AddResultDetail(filepath, ResultType.Warning, $"The file label {label} appears to be using an older convention.");
            }
            else
            {
                Result.AddResultDetail(filepath, ResultType.Passed);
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
