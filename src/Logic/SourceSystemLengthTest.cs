/*
 * Fails a file whose source-system part of the name is over 50 characters and passes it otherwise,
 * adding one detail per file at start; rows are ignored and every file type is checked.
 */
namespace BraroNex.Logic
{
    public class SourceSystemLengthTest : Test
    {
        public override string Name => "Source system name isn't too long";
        public override string Description => "Source system names must be less than 50 characters. Generally these names " +
            "should be around 5 to 15 characters long.";
        public override TestCategory Category => TestCategory.Global;


        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // The limit is inclusive: a 50-character name passes and only 51 or more characters
            // fail. An empty name also passes.
            var sourceSystem = Helpers.FilenameParser.GetSourceSystem(filepath);

            //source systems longer than 50 characters might not work, so fail them
            if (sourceSystem.Length > 50)
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"The specified source system {sourceSystem} is too long.");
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
