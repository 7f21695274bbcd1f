/*
 * Configures TestStandardCode to check Procedure_Code in Procedures files against four code lists:
 * cptanes.txt, cptsurg.txt, icd10pcs.txt and icd9Proc.txt, with the CodeLabel "procedure".
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
	public class ProceduresStandardCodesTest : TestStandardCode
	{
		public override string Name
		{
			get { return "All procedure codes use standard lexicon"; }
		}

		public override string Description
		{
			get { return "Procedure codes should use CPT, ICD-9 vol 3, or ICD-10-PCS codes"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		internal override List<string> DataFiles
		{
			get { return new List<string>() {"cptanes.txt", "cptsurg.txt", "icd10pcs.txt", "icd9Proc.txt"}; }
		}

		internal override string CodeLabel
		{
			get { return "procedure"; }
		}

		internal override string CodeColumn
		{
			get { return "Procedure_Code"; }
		}

		internal override List<string> SourceTypes
		{
			// Null source types here, whereas ProceduresStandardProFeeCodesTest supplies
			// professional-fee source names and uses only the two CPT files.
			get { return null; }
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
