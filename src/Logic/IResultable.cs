/*
 * Declares the contract for objects that carry a run outcome, the outcomes they can hold, and the
 * categories that tests are grouped into.
 */
namespace BraroNex.Logic
{
    public interface IResultable
    {
        ResultType Result { get; set; }
    }

    public enum ResultType
    {
        /// <summary>
        /// As the first member, this is the default value.
        /// </summary>
        NotRun,
        Passed,
        Warning,
        Failed,
        Skipped,
        Running,
        Error,
        Info
    }

    public enum TestCategory
    {
        Global,
        Cases,
        Patients,
        Labs,
        PeriopObservations,
        PeriopObservationDetails,
        PeriopAdministrations,
        StaffTracking,
        Diagnoses,
        HospitalMortality,
        Procedures,
        ProcedureModifiers,
        PatientCrosswalk,
        Payers
    }
}
