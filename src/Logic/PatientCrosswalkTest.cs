/*
 * Declares the PatientCrosswalk checks: the inherited column-specification test and a
 * Medical_Record_Number match with PatientCrosswalk as the child of Patients.
 */
namespace BraroNex.Logic
{
    #region PatientCrosswalkTest

    public class PatientCrosswalkMetadataTest : TestMetadata
    {
        public override string Name { get { return "PatientCrosswalk file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.PatientCrosswalk; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "PatientCrosswalk";
        }
    }

    /// <summary>
    /// Keyed on Medical_Record_Number, not on Patient_ID as in the Labs and Patients match tests.
    /// </summary>
    public class PatientCrosswalkMatchedId : TestMatchedId
    {
        public override TestCategory Category { get { return TestCategory.PatientCrosswalk; } }
        internal override string MatchedColumn { get { return "Medical_Record_Number"; } }
        internal override string ParentType { get { return "Patients"; } }
        internal override string ChildType { get { return "PatientCrosswalk"; } }
    }


    #endregion
}
