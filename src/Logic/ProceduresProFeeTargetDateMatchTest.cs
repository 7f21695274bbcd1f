/*
 * Configures TestTargetDateMatch for Procedures files, matching on Date_of_Service_Start and
 * filtering on Procedure_Source_Type by the thirteen professional-fee source names.
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
	public class ProceduresProFeeTargetDateMatchTest : TestTargetDateMatch
	{
		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		internal override string MatchColumn
		{
			get { return "Date_of_Service_Start"; }
		}

		internal override string FilterColumn
		{
			get { return "Procedure_Source_Type"; }
		}

		internal override List<string> FilterValues
		{
			get
			{
				// A new list is built on every read. Its entries match the list in
				// ProceduresProFeeSourceTest one for one, variant spellings included.
				return new List<string>()
				{
					"Anesthesia Pro Fee", "Anesthesia Pro-Fee Billing", "Anesthesia Professional Fee",
					"Charge Capture", "Pro Fee", "Pro-Fee Billing",
					"Professional Billing", "Professional Fee", "Professional_Fee",
					"Surgery Pro Fee", "Surgery Professional Fee", "Unspecified Pro Fee", "Unspecified Professional Fee"
				};
			}
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "Procedures";
		}
	}
}
