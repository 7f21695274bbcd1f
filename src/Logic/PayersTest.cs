/*
 * Declares the checks run on Payers files: the inherited column-specification test and two
 * either-or tests over the same date and patient-identifier column pairs the Diagnoses file uses.
 */
namespace BraroNex.Logic
{
    #region PayersTest

    public class PayersMetadataTest : TestMetadata
    {
        public override string Name { get { return "Payers file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.Payers; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Payers";
        }
    }

    /// <summary>
    /// Its Name is the same as DiagnosesEitherDateTest's; the two are kept apart by category and
    /// file type.
    /// </summary>
    public class PayersEitherDateTest : TestEitherColumn
    {
        public override string Name { get { return "Service start or admission must be filled in"; } }
        public override TestCategory Category { get { return TestCategory.Payers; } }
        internal override string ColumnA { get { return "Date_of_Service_Start"; } }
        internal override string ColumnB { get { return "Date_of_Admission"; } }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Payers";
        }
    }

    public class PayersEitherPatientIdTest : TestEitherColumn
    {
        public override string Name { get { return "Patient ID or MRN must be filled in"; } }
        public override TestCategory Category { get { return TestCategory.Payers; } }
        internal override string ColumnA { get { return "Patient_ID"; } }
        internal override string ColumnB { get { return "Medical_Record_Number"; } }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Payers";
        }
    }

    #endregion

}
