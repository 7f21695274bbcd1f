/*
 * Configures TestBillingSource for Procedures files. It supplies thirteen professional-fee source
 * names for the Procedure_Source_Type column, with the label "professional fee", and its
 * description says such codes are required for submission.
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
	public class ProceduresProFeeSourceTest : TestBillingSource
	{
		public override string Name
		{
			get { return "Professional fee codes are present"; }
		}

		public override string Description
		{
			get { return "Professional fee procedure codes are required for submission to CYVAVIK. Professional fee codes can be further divided into anethesia and surgery codes, of which either or both is acceptable."; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		internal override List<string> SourceTypes
		{
			get
			{
				// Spelling variants such as "Pro Fee", "Professional Fee" and "Professional_Fee"
				// are separate entries. The same thirteen names appear in
				// ProceduresProFeeTargetDateMatchTest and ProceduresStandardProFeeCodesTest, so a
				// change here has to be copied there to keep the tests consistent.
				return new List<string>()
				{
					"Anesthesia Pro Fee", "Anesthesia Pro-Fee Billing", "Anesthesia Professional Fee",
					"Charge Capture", "Pro Fee", "Pro-Fee Billing",
					"Professional Billing", "Professional Fee", "Professional_Fee",
					"Surgery Pro Fee", "Surgery Professional Fee", "Unspecified Pro Fee", "Unspecified Professional Fee"
				};
			}
		}

		internal override string SourceLabel
		{
			get { return "professional fee"; }
		}

		internal override string SourceColumn
		{
			get { return "Procedure_Source_Type"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "Procedures";
		}
	}
}
