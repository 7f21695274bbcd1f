/*
 * Declares the checks run on Labs files: the inherited column-specification test, Lab_ID
 * uniqueness, the Unit_ID/Unit_Name pair, and a Patient_ID match with Labs as the child type and
 * Cases as the parent.
 */
namespace BraroNex.Logic
{
    #region LabsTest

    public class LabsMetadataTest : TestMetadata
    {
        public override string Name { get { return "Labs file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.Labs; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Labs";
        }
    }

    public class LabsUniqueIdTest : TestUniqueId
    {
        public override string Name { get { return "Lab ID is unique"; } }
        public override string Description { get { return "All Lab IDs are checked to make sure they are never duplicated."; } }
        public override TestCategory Category { get { return TestCategory.Labs; } }

        internal override string UniqueColumn { get { return "Lab_ID"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Labs";
        }
    }

    public class LabsUnitPairTest : TestColumnPair
    {
        public override string Name { get { return "Unit ID / Name are NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Labs; } }
        internal override string ColumnA { get { return "Unit_ID"; } }
        internal override string ColumnB { get { return "Unit_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Labs";
        }
    }

    /// <summary>
    /// Unlike the other Labs tests it does not override IsApplicable, so the files it runs on are
    /// decided by TestMatchedId.
    /// </summary>
    public class LabsMatchedId : TestMatchedId
    {
        public override TestCategory Category { get { return TestCategory.Labs; } }
        internal override string MatchedColumn { get { return "Patient_ID"; } }
        internal override string ParentType { get { return "Cases"; } }
        internal override string ChildType { get { return "Labs"; } }
    }

    #endregion
}
