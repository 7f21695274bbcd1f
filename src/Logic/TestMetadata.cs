/*
 * Checks each row of a file against the column specification for its file type. It checks the
 * column count first, then for each column whitespace, data type, length, nullability and
 * surrounding quotes. CheckFileStart must run first, since it takes the file type from the name
 * and the spec from the single- or multi-date listing the base class chose. Concrete subclasses
 * only add a name, a category and a file type.
 */
using BraroNex.Helpers;
using System.Linq;

namespace BraroNex.Logic
{
    public abstract class TestMetadata : Test
    {
        // Files
        private FileSpec _fs = null;

        public override string Description { get { return "The structure of the file is checked against the CYVAVIK specification. This test checks the number of columns as well as the data types and nullability of each field."; } }
        /// <summary>
        /// The negative offset sorts these tests ahead of the others in the same category.
        /// </summary>
        public override int OrderOffset { get { return -10; } }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);

            //find the Filedefinition needed
            string type = FilenameParser.GetFileType(filepath);
            // Replaces _fs at each file start; CheckFileRow reads it for every row.
            _fs = _currentSpecFormat.GetFileSpec(type);
        }

        public override void CheckFileEnd(string filepath)
        {
            // Records this file's outcome through PassIfEmpty before the base clears the current
            // path.
            Result.PassIfEmpty(filepath);
            base.CheckFileEnd(filepath);
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            // Example: a 10-column spec in a multi-date file expects 11 columns. A row of 10 gets
            // "11 expected in multi-date format, 10 found", and none of its values are checked.
            if (columns.Length != _fs.Columns.Count)
            {
                string columnFormat = "single";
                if (_currentlyMultidateFile)
                    columnFormat = "multi";
                //column# mismatch, no further checking possible
                Result.AddResultDetail(filepath, ResultType.Failed,
                    string.Format("Row {0}: Incorrect number of columns ({1} expected in {3}-date format, {2} found)",
                        rowNumber, _fs.Columns.Count, columns.Length, columnFormat)
                );
            }
            else
            {
                for (int x = 0; x < _fs.Columns.Count; x++)
                {
                    // Writes back into the passed array, so the caller sees "" instead of the
                    // literal NULL.
                    if (columns[x] == "NULL")
                    {
                        // Replace NULL with blank, as per spec
                        columns[x] = "";
                    }
                    // A value made only of spaces or tabs warns here but still reaches the type
                    // and length checks unchanged.
                    if (columns[x] != "" && string.IsNullOrWhiteSpace(columns[x]))
                    {
                        Result.AddResultDetail(filepath, ResultType.Warning,
                            string.Format("Row {0}: Value found in {1} column only contains whitespace. This is not the correct method to represent an empty value.",
                                rowNumber, _fs.Columns[x].Name)
                        );
                    }

                    if (!_fs.Columns[x].DataTypeCheck(columns[x]))
                    {
                    Result.AddResultDetail(filepath, ResultType.Failed,
                            string.Format("Row {0}: Value found in {1} column could not be parsed into data type {2}. The value was {3}",
                                rowNumber, _fs.Columns[x].Name, _fs.Columns[x].DataType, columns[x])
                        );
                    }
                    if (!_fs.Columns[x].LengthCheck(columns[x]))
                    {
                        Result.AddResultDetail(filepath, ResultType.Failed,
                            string.Format("Row {0}: Value found in {1} column exceeds the max allowed length of {2}. The value was {3}",
                                rowNumber, _fs.Columns[x].Name, _fs.Columns[x].MaxLength, columns[x])
                        );
                    }
                    // Remove whitespace for below NULL check
                    if (string.IsNullOrWhiteSpace(columns[x]) && columns[x] != "")
                    {
                        columns[x] = "";
                    }

                    // NullCheck receives "" for both a missing value and a whitespace-only value,
                    // since both were emptied above.
                    if (!_fs.Columns[x].NullCheck(columns[x]))
                    {
                       Result.AddResultDetail(filepath, ResultType.Failed,
                            string.Format("Row {0}: No value found for non-nullable column {1}",
                                rowNumber, _fs.Columns[x].Name)
                        );
                    }

                    // The length of at least two keeps a lone quote character from counting as
                    // wrapped. A value with a quote mark at both ends warns, while a bare value or
                    // a single quote does not.
                    if (columns[x].Length >= 2 && columns[x].First() == '"' && columns[x].Last() == '"')
                    {
                        Result.AddResultDetail(filepath, ResultType.Warning,
                            string.Format("Row {0}: Value found in {1} column is surrounded by quotes. Unless part of the original value, wrapping fields in quotes is not desired.",
                                rowNumber, _fs.Columns[x].Name)
                        );
                    }
                }
            }
        }
    }
}
