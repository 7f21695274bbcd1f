/*
 * Declares the checks run on Diagnoses files, each accepting only the file type "Diagnoses" and
 * filing results under that category. Apart from the inherited schema test, they pass column names
 * to shared base checks: either-or pairs for dates and patient identifiers, professional-fee and
 * hospital-discharge source types in Diagnosis_Source_Type, codes against two named code list
 * files, target-date matching split by source type, and target-date completeness over two
 * identifier columns. Each source-type name list appears twice, once for the presence tests and
 * once for the date-match tests, and both copies have to be edited together.
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
    #region DiagnosesTest

    public class DiagnosesMetadataTest : TestMetadata
    {
        public override string Name { get { return "Diagnoses file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    /// <summary>
    /// Date_of_Service_Start and Date_of_Admission are the same two columns the professional-fee
    /// and discharge date-match tests below use as their MatchColumn.
    /// </summary>
    public class DiagnosesEitherDateTest : TestEitherColumn
    {
        public override string Name { get { return "Service start or admission must be filled in"; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }
        internal override string ColumnA { get { return "Date_of_Service_Start"; } }
        internal override string ColumnB { get { return "Date_of_Admission"; } }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    /// <summary>
    /// Lists Patient_ID before Medical_Record_Number; DiagnosesTargetDateCompleteTest names the
    /// same two columns in the reverse order.
    /// </summary>
    public class DiagnosesEitherPatientIdTest : TestEitherColumn
    {
        public override string Name { get { return "Patient ID or MRN must be filled in"; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }
        internal override string ColumnA { get { return "Patient_ID"; } }
        internal override string ColumnB { get { return "Medical_Record_Number"; } }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    public class DiagnosesProFeeSourceTest : TestBillingSource
    {
        public override string Name { get { return "Professional fee codes are present"; } }
        public override string Description { get { return "Professional fee diagnosis codes are required for submission to CYVAVIK."; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }

        internal override List<string> SourceTypes
        {
            get
            {
                // A new list is built on each read of the property. Its fourteen spellings are
                // repeated in DiagnosesProFeeTargetDateMatchTest, so a spelling added here must
                // also be added there.
                return new List<string>
                    {
                        // Checking against multiple names
                        "Anesthesia Pro Fee",
                        "Anesthesia Pro-Fee Billing",
                        "Anesthesia Professional Fee",
                        "Charge Capture",
                        "Pro Fee",
                        "Pro-Fee Billing",
                        "Professional Billing",
                        "Professional Fee",
                        "Professional_Fee",
                        "Surgery Pro Fee",
                        "Surgery Pro-Fee Billing",
                        "Surgery Professional Fee",
                        "Unspecified Pro Fee",
                        "Unspecified Professional Fee"
                    };
            }
        }
        internal override string SourceLabel { get { return "professional fee"; } }
        internal override string SourceColumn { get { return "Diagnosis_Source_Type"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    public class DiagnosesDischargeSourceTest : TestBillingSource
    {
        public override string Name { get { return "Hospital discharge codes are present"; } }
        public override string Description { get { return "Hospital discharge diagnosis codes are required for submission to CYVAVIK."; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }

        internal override List<string> SourceTypes
        {
            get
            {
                // These five spellings are repeated in DiagnosesDischargeTargetDateMatchTest, and
                // changes have to be made in both places.
                return new List<string>
                    {
                        // Checking against multiple names
                        "Hospital",
                        "Hospital Billing",
                        "Hospital Discharge",
                        "Hospital Discharge Billing",
                        "Hospital_Discharge",
                    };
            }
        }
        internal override string SourceLabel { get { return "hospital discharge"; } }
        internal override string SourceColumn { get { return "Diagnosis_Source_Type"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    public class DiagnosesStandardCodesTest : TestStandardCode
    {
        public override string Name { get { return "All Diagnose codes use standard lexicon"; } }
        public override string Description { get { return "Diagnose codes should use ICD-9 or ICD-10-CM codes"; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }

        /// <summary>
        /// Only the two file names are given here, ICD-10-CM listed before ICD-9.
        /// </summary>
        internal override List<string> DataFiles { get { return new List<string>() { "icd10cm.txt", "icd9.txt" }; } }
        internal override string CodeLabel { get { return "Diagnosis"; } }
        internal override string CodeColumn { get { return "Diagnosis_Code"; } }
        /// <summary>
        /// SourceTypes is null here, while SourceColumn still names Diagnosis_Source_Type.
        /// </summary>
        internal override List<string> SourceTypes { get { return null; } }
        internal override string SourceColumn { get { return "Diagnosis_Source_Type"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    /// <summary>
    /// Professional-fee rows are tied to Date_of_Service_Start. FilterColumn and FilterValues name
    /// the source-type column and the same spellings used by DiagnosesProFeeSourceTest.
    /// </summary>
    public class DiagnosesProFeeTargetDateMatchTest : TestTargetDateMatch
    {
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }
        internal override string MatchColumn { get { return "Date_of_Service_Start"; } }
        internal override string FilterColumn { get { return "Diagnosis_Source_Type"; } }
        internal override List<string> FilterValues
        {
            get
            {
                return new List<string>
                    {
                        // Checking against multiple names
                        "Anesthesia Pro Fee",
                        "Anesthesia Pro-Fee Billing",
                        "Anesthesia Professional Fee",
                        "Charge Capture",
                        "Pro Fee",
                        "Pro-Fee Billing",
                        "Professional Billing",
                        "Professional Fee",
                        "Professional_Fee",
                        "Surgery Pro Fee",
                        "Surgery Pro-Fee Billing",
                        "Surgery Professional Fee",
                        "Unspecified Pro Fee",
                        "Unspecified Professional Fee"
                    };
            }
        }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    /// <summary>
    /// Hospital-discharge rows are tied to Date_of_Admission, with the five hospital spellings as
    /// FilterValues.
    /// </summary>
    public class DiagnosesDischargeTargetDateMatchTest : TestTargetDateMatch
    {
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }
        internal override string MatchColumn { get { return "Date_of_Admission"; } }
        internal override string FilterColumn { get { return "Diagnosis_Source_Type"; } }
        internal override List<string> FilterValues
        {
            get
            {
                return new List<string>
                    {
                        // Checking against multiple names
                        "Hospital",
                        "Hospital Billing",
                        "Hospital Discharge",
                        "Hospital Discharge Billing",
                        "Hospital_Discharge",
                    };
            }
        }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    public class DiagnosesTargetDateCompleteTest : TestTargetDateComplete
    {
        /// <summary>
        /// Builds a new two-item list on each read, Medical_Record_Number first and then
        /// Patient_ID.
        /// </summary>
        public override List<string> CountColumns
        {
            get
            {
                return new List<string>() { "Medical_Record_Number", "Patient_ID" };
            }
        }
        public override string Name { get { return "Diagnoses target dates are complete"; } }
        public override TestCategory Category { get { return TestCategory.Diagnoses; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Diagnoses";
        }
    }

    #endregion
}
