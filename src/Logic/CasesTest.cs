/*
 * Declares the checks run on Cases files. Each class gives its name, files its results under the
 * Cases category, accepts only the exact file type string "Cases", and supplies the column names
 * its inherited check works on. The schema test uses TestMetadata's row-by-row column validation.
 * The unique-ID, target-date and paired-column tests pass Case_ID, Case_Time and four ID/Name
 * column pairs to their base classes.
 */
namespace BraroNex.Logic
{
    #region CasesTest

    /// <summary>
    /// Sorts ahead of the other Cases tests because TestMetadata sets OrderOffset to -10.
    /// </summary>
    public class CasesSchemaTest : TestMetadata
    {
        public override string Name { get { return "Cases file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.Cases; } }

        public override bool IsApplicable(string filetype)
        {
            // The comparison is exact and case-sensitive, so a type string such as "cases" is not
            // accepted.
            return filetype == "Cases";
        }

    }

    public class CasesUniqueIdTest : TestUniqueId
    {
        public override string Name { get { return "Case ID is unique"; } }
        public override string Description { get { return "All Case IDs are checked to make sure they are never duplicated."; } }
        public override TestCategory Category { get { return TestCategory.Cases; } }

        internal override string UniqueColumn { get { return "Case_ID"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Cases";
        }

    }

    public class CasesTargetDateMatch : TestTargetDateMatch
    {
        public override TestCategory Category { get { return TestCategory.Cases; } }
        internal override string MatchColumn { get { return "Case_Time"; } }
        /// <summary>
        /// Both filter members return null here, whereas the Diagnoses date-match tests give a
        /// source-type column and a list of accepted values.
        /// </summary>
        internal override string FilterColumn { get { return null; } }
        internal override System.Collections.Generic.List<string> FilterValues { get { return null; } }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Cases";
        }
    }

    /// <summary>
    /// The pair tests below all follow one pattern: only Name, ColumnA and ColumnB change, with the
    /// ID column as A and the Name column as B.
    /// </summary>
    public class CasesRoomPairTest : TestColumnPair
    {
        public override string Name { get { return "Room ID / Name are NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Cases; } }
        internal override string ColumnA { get { return "Room_ID"; } }
        internal override string ColumnB { get { return "Room_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Cases";
        }
    }

    public class CasesRoomTypePairTest : TestColumnPair
    {
        public override string Name { get { return "Room Type ID / Name are NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Cases; } }
        internal override string ColumnA { get { return "Room_Type_ID"; } }
        internal override string ColumnB { get { return "Room_Type_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Cases";
        }
    }

    public class CasesAdmissionTypePairTest : TestColumnPair
    {
        public override string Name { get { return "Admission Type ID / Name are NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Cases; } }
        internal override string ColumnA { get { return "Admission_Type_ID"; } }
        internal override string ColumnB { get { return "Admission_Type_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Cases";
        }
    }
    
    public class CasesServicePairTest : TestColumnPair
    {
        public override string Name { get { return "Procedural Service ID / Name are NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Cases; } }
        internal override string ColumnA { get { return "Procedural_Service_ID"; } }
        internal override string ColumnB { get { return "Procedural_Service_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Cases";
        }
    }

    #endregion
}
