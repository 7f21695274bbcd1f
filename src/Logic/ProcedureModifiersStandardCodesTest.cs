/*
 * Configures TestStandardCode to check Modifier_Code values in ProcedureModifiers files against
 * the single code list procModifiers.txt, using the CodeLabel "CPT / HCPCS".
 */
using System.Collections.Generic;

namespace BraroNex.Logic
{
	public class ProcedureModifiersStandardCodesTest : TestStandardCode
	{
		public override string Name
		{
			get { return "Procedure modifiers uses standard modifiers"; }
		}

		public override string Description
		{
			get { return "Procedure modifiers are typically represented using CPT or HCPCS modifiers"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.ProcedureModifiers; }
		}

		internal override List<string> DataFiles
		{
			get { return new List<string>() {"procModifiers.txt"}; }
		}

		internal override List<string> SourceTypes
		{
			// Returns null rather than a list of source types, whereas the professional-fee code
			// test supplies thirteen; SourceColumn still names Procedure_Source_Type.
			get { return null;  }
		}

		internal override string CodeLabel
		{
			get { return "CPT / HCPCS"; }
		}

		internal override string CodeColumn
		{
			get { return "Modifier_Code"; }
		}

		internal override string SourceColumn
		{
			get { return "Procedure_Source_Type"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "ProcedureModifiers";
		}
	}
}
