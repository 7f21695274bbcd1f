/*
 * Passes a file only when the specification-version part of its name equals v1 in any letter case,
 * and fails it otherwise, adding one detail per file at start; rows are ignored.
 */
namespace BraroNex.Logic
{
    public class ValidVersionTest : Test
    {
        public override string Name => "Specification version is valid";
        public override string Description => "The second element of a file name indicates the specification version. Only V1 is currently accepted.";
        public override TestCategory Category => TestCategory.Global;


        public override bool IsApplicable(string filetype)
        {
            return true;
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // Lowering first means V1 and v1 both pass, while values such as V01 or V2 fail and
            // are repeated back in the failure message.
            var version = Helpers.FilenameParser.GetSpecVersion(filepath);

            //file is invalid - fail it and tell the user why
            if (version.ToLower() == "v1")
            {
                Result.AddResultDetail(filepath, ResultType.Passed);
            }
            else
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"{version} is not an acceptable specification version");
            }
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            ;
        }

    }
}
