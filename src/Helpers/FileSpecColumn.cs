/*
 * Validates one raw text value against a column definition whose name, data type, maximum length
 * and nullability come from XML attributes. DataTypeCheck, NullCheck and LengthCheck are
 * independent, and each returns true when the value passes. A value that ColumnValueHelper.IsNull
 * reports as null passes the type check, so rejecting it is left to NullCheck.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

namespace BraroNex.Helpers
{
    public class FileSpecColumn
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("datatype")]
        public string DataType { get; set; }

        [XmlAttribute("max_length")]
        public int MaxLength { get; set; }

        [XmlAttribute("is_nullable")]
        public bool IsNullable { get; set; }

        public bool DataTypeCheck(string input)
        {
            if (ColumnValueHelper.IsNull(input))
                return true;

            if (DataType == "datetime")
            {
                // Read as US dates, like targetdate below.
                if (!DateTime.TryParse(input, CultureInfo.CreateSpecificCulture("en-US"), DateTimeStyles.None, out var d))
                {
                    return false;
                }

                // With exactly one dot, more than three characters from the dot onward fail:
                // "10:00:00.1234" gives 5 > 4 and is rejected, while "10:00:00.123" gives 4 and
                // passes.
                if (input.Count(x => x == '.') == 1 && input.Length - input.IndexOf('.') > 4)
                {
                    return false;
                }
            }
            else if (DataType == "int")
            {
                if (!int.TryParse(input, out var d))
                {
                    return false;
                }
            }
            else if (DataType == "bit")
            {
                // Only an exact "1" or "0", or yes, no, y, n, true or false in any letter case,
                // counts as a bit.
                if (input != "1" && input != "0" && input.ToLower() != "yes" && input.ToLower() != "no" && input.ToLower() != "y" && input.ToLower() != "n" && input.ToLower() != "true" && input.ToLower() != "false")
                {
                    return false;
                }
            }
            else if (DataType == "float")
            {
                if (!float.TryParse(input, out var d))
                {
                    return false;
                }
            }
            else if (DataType == "targetdate")
            {
                var usCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                // The exact pattern needs a two-digit month and day, so "01/05/2020" passes and
                // "1/5/2020" fails.
                if (!DateTime.TryParseExact(input, "MM/dd/yyyy", usCulture, DateTimeStyles.None, out var d))
                {
                    return false;
                }
            }

            // Data types not named above, varchar included, pass this check.
            return true;
        }

        public bool NullCheck(string input)
        {
            if (!IsNullable && ColumnValueHelper.IsNull(input))
                return false;

            return true;
        }

        public bool LengthCheck(string input)
        {
            // Only varchar columns with a positive MaxLength are limited, so with MaxLength 5 the
            // value "abcdef" fails.
            if (MaxLength > 0 && DataType == "varchar" && input.Length > MaxLength)
                return false;

            return true;
        }
    }
}
