/*
 * Declares the checks run on PeriopAdministrations files: the inherited column-specification test,
 * a Case_ID match with Cases as the parent, Admin_ID uniqueness, and ID/Name pair tests for phase
 * of care and route. Every test here except the match test accepts only the exact file type string
 * "PeriopAdministrations".
 */
using BraroNex.Helpers;

namespace BraroNex.Logic
{
    #region AdminTest

    public class AdminMetadataTest : TestMetadata
    {
        public override string Name { get { return "PeriopAdministrations file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.PeriopAdministrations; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "PeriopAdministrations";
        }
    }
    
    /// <summary>
    /// Matched on Case_ID rather than Patient_ID. Like the other match tests, it leaves
    /// IsApplicable to TestMatchedId.
    /// </summary>
    public class AdminMatchedIdTest : TestMatchedId
    {
        public override TestCategory Category { get { return TestCategory.PeriopAdministrations; } }
        internal override string MatchedColumn { get { return "Case_ID"; } }
        internal override string ParentType { get { return "Cases"; } }
        internal override string ChildType { get { return "PeriopAdministrations"; } }
    }

    /// <summary>
    /// Passes only Admin_ID. Description is not overridden here, so it comes from TestUniqueId.
    /// </summary>
    public class AdminUniqueId : TestUniqueId
    {
        public override string Name { get { return "Admin ID is unique"; } }
        public override TestCategory Category { get { return TestCategory.PeriopAdministrations; } }

        internal override string UniqueColumn { get { return "Admin_ID"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "PeriopAdministrations";
        }
    }

    public class AdminPhasePairTest : TestColumnPair
    {
        public override string Name { get { return "Phase of Care ID / Name is NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.PeriopAdministrations; } }
        internal override string ColumnA { get { return "Phase_of_Care_ID"; } }
        internal override string ColumnB { get { return "Phase_of_Care_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "PeriopAdministrations";
        }
    }

    public class AdminRoutePairTest : TestColumnPair
    {
        public override string Name { get { return "Route ID / Name is NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.PeriopAdministrations; } }
        internal override string ColumnA { get { return "Route_ID"; } }
        internal override string ColumnB { get { return "Route_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "PeriopAdministrations";
        }
    }

    #endregion
}
