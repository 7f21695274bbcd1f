/*
 * Fails any file whose size on disk exceeds int.MaxValue bytes and passes the rest, adding one
 * detail per file at its start; rows are ignored and every file type is checked.
 */
using System.IO;

namespace BraroNex.Logic
{
    public class NoLargeFileTest : Test
    {
        public override string Name => "Files are under size limit";
        public override string Description => "Import Manager currently does not support files larger than 2GB. Files this large " +
            "are likely to have exceeded the one month per file maximum.";
        public override TestCategory Category => TestCategory.Global;


        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // FileInfo.Length is a long, so the comparison with int.MaxValue (2,147,483,647 bytes)
            // still works for files past that size; a file of exactly that size passes.
            var fi = new FileInfo(filepath);
            //hard stop for 2 gb+ files as they won't import correctly
            if(fi.Length > int.MaxValue)
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"File is too large");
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
