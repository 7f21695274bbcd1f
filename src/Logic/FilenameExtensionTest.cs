/*
 * Checks, once per file at its start, that the path ends in .csv and records one pass or fail
 * detail for that file; rows are ignored and the check applies to every file type.
 */
namespace BraroNex.Logic
{
    public class FilenameExtensionTest : Test
    {
        public override string Name => "File extension is .csv";
        public override string Description => $"A CYVAVIK file must be a plain text, comma seperated values file. Spreadsheet formats such as .xlsx are not supported.";
        public override TestCategory Category => TestCategory.Global;

        public override bool IsApplicable(string filetype)
        {
            return true;
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);

            //file is invalid - fail it and tell the user why
            if (filepath.Substring(filepath.Length - 4) == ".csv")
            {
                // The last four characters are compared exactly, so letter case matters: data.csv
                // passes, while data.CSV and data.csv.txt are failed.
                Result.AddResultDetail(filepath, ResultType.Passed);
            }
            else
            {
                Result.AddResultDetail(filepath, ResultType.Failed,
                    $"Files should end in .csv");
            }
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            ;
        }

    }
}
