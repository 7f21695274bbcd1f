/*
 * Configures TestStandardCode for Procedures files with only the two CPT lists, cptanes.txt and
 * cptsurg.txt, for Procedure_Code. It also supplies the thirteen professional-fee source names for
 * Procedure_Source_Type and uses the CodeLabel "CPT".
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
	public class ProceduresStandardProFeeCodesTest : TestStandardCode
	{
		public override string Name
		{
			get { return "Professional fee codes use CPT lexicon"; }
		}

		public override string Description
		{
			get { return "Professional fee procedure codes are represented using CPT."; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		internal override List<string> DataFiles
		{
			// A subset of the files in ProceduresStandardCodesTest: the ICD lists are left out.
			get { return new List<string>() {"cptanes.txt", "cptsurg.txt"}; }
		}

		internal override string CodeLabel
		{
			get { return "CPT"; }
		}

		internal override string CodeColumn
		{
			get { return "Procedure_Code"; }
		}

		internal override List<string> SourceTypes
		{
			get
			{
				// The same thirteen entries as the other professional-fee tests; keep them in
				// step.
				return new List<string>()
				{
					"Anesthesia Pro Fee", "Anesthesia Pro-Fee Billing", "Anesthesia Professional Fee",
					"Charge Capture", "Pro Fee", "Pro-Fee Billing",
					"Professional Billing", "Professional Fee", "Professional_Fee",
					"Surgery Pro Fee", "Surgery Professional Fee", "Unspecified Pro Fee", "Unspecified Professional Fee"
				};
			}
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
