/*
 * Configures TestEitherColumn for Procedures files with Patient_ID and Medical_Record_Number; the
 * test name requires at least one of them to be filled.
 */
namespace BraroNex.Logic
{
	public class ProceduresEitherPatientIdTest : TestEitherColumn
	{
		public override string Name
		{
			get { return "Patient ID or MRN must be filled in"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		internal override string ColumnA
		{
			get { return "Patient_ID"; }
		}

		internal override string ColumnB
		{
			get { return "Medical_Record_Number"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "Procedures";
		}
	}
}
