/*
 * Configures TestTargetDateComplete for Procedures files with the count columns
 * Medical_Record_Number and Patient_ID; applicability requires the exact file type Procedures.
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
	public class ProceduresTargetDateCompleteTest : TestTargetDateComplete
	{
		public override List<string> CountColumns
		{
			get { return new List<string>() {"Medical_Record_Number", "Patient_ID"}; }
		}

		public override string Name
		{
			get { return "Procedures target dates are complete"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "Procedures";
		}
	}
}
