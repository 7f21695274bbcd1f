/*
 * Configures TestEitherColumn for ProcedureModifiers files with Date_of_Service_Start and
 * Date_of_Admission; the test name requires at least one of them to be filled in.
 */
namespace BraroNex.Logic
{
	public class ProcedureModifiersEitherDateTest : TestEitherColumn
	{
		public override string Name
		{
			get { return "Service start or admission must be filled in"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.ProcedureModifiers; }
		}

		internal override string ColumnA
		{
			get { return "Date_of_Service_Start"; }
		}

		internal override string ColumnB
		{
			get { return "Date_of_Admission"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "ProcedureModifiers";
		}
	}
}
