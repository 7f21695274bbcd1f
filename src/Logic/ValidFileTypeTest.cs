/*
 * Passes a file when the file-type part of its name matches the type of some file in the current
 * specification, ignoring case, and otherwise fails it, naming the unrecognized type. It runs once
 * per file at start and ignores rows.
 */
using BraroNex.Helpers;
using System.Linq;

namespace BraroNex.Logic
{
    public class ValidFileTypeTest : Test
    {
        public override string Name => "Valid file type";
        public override string Description => "The first element of a file name indicates the file type (e.g. Patients, Cases). " +
            "As such, it must precisely match the name given in the specification.";
        public override TestCategory Category => TestCategory.Global;

        public override bool IsApplicable(string filetype)
        {
            return true;
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // Both sides are lowered before comparing, so patients and PATIENTS would both match a
            // spec type named Patients. Any count above zero passes, so duplicate spec entries
            // change nothing.
            var type = FilenameParser.GetFileType(filepath);


            //file is invalid - fail it and tell the user why
            if (_currentSpecFormat.Files.Count(x => x.FileType.ToLower() == type.ToLower()) > 0)
            {
                Result.AddResultDetail(filepath, ResultType.Passed);
            }
            else
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"{type} is not a valid file type");
            }
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            ;
        }

    }
}
