/*
 * Checks that the file name splits into exactly five non-empty underscore-separated parts with
 * exactly four underscores, and records a pass or a fail that reports both counts. It sets
 * _needsTargetDate to false before the base start handler runs, and it ignores rows.
 */
using System.Linq;

namespace BraroNex.Logic
{
    public class FilenameTemplateTest : Test
    {
        public override string Name => "Filename has five components";
        public override string Description => "A name of a CYVAVIK file must match this template:\nFILETYPE_SPECVERSION_SOURCESYSTEM_FILELABEL_PULLDATE.csv.";
        public override TestCategory Category => TestCategory.Global;

        public override bool IsApplicable(string filetype)
        {
            return true;
        }

        public override void CheckFileStart(string filepath)
        {
            //special first test - indicate this route that target date is not required during the check file during start
            _needsTargetDate = false;

            base.CheckFileStart(filepath);

            var filename = Helpers.FilenameParser.GetFileName(filepath);
            // Both counts are needed because empty entries are dropped: A__B_C_D_E has five parts
            // but five underscores and fails, and A_B_C_D_ has four underscores but only four
            // parts and also fails.
            var filenameSeparated = filename.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
            var underscoreCount = filename.Count(c => c == '_');
            //file is invalid - fail it and tell the user why
            if(filenameSeparated.Length == 5 && underscoreCount == 4)
            {
                Result.AddResultDetail(filepath, ResultType.Passed);
            }
            else
            {
                Result.AddResultDetail(filepath, ResultType.Failed,
                    $"The filename should contain 5 elements separated by 4 underscores. {filenameSeparated.Length} elements and {underscoreCount} underscores were detected.");
            }
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            ;
        }

    }
}
