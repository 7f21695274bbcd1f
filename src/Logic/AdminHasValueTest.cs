/*
 * Fails PeriopAdministrations data when 95% or fewer of its rows carry an Admin_Value.
 * CheckFileStart locates the column for each file, CheckFileRow tallies rows and non-null values
 * across every file, and TestEnd reports one combined figure under "(All Files)". Reset clears the
 * tallies for the next run.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
	public class AdminHasValueTest : Test
	{
		private int _doseColumnIndex;
		private int _doseCount;
		private int _rowCount;

		public override string Name
		{
			get { return "Most administrations have a dose value"; }
		}

		public override string Description
		{
			get { return "Nearly all administrations should have a dose value. Currently, rows that don't have a dose value will be ignored when imported."; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.PeriopAdministrations; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopAdministrations";
		}

		public override void CheckFileStart(string filepath)
		{
			base.CheckFileStart(filepath);

			string filetype = FilenameParser.GetFileType(filepath);
			_doseColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, "Admin_Value");
		}

		public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
		{
			if (IsIndexOutOfRange(columns, _doseColumnIndex, rowNumber)) return;


			string doseValue = columns[_doseColumnIndex].ToLower();
			_rowCount++;
			// Empty text, or "null" in any case, counts as having no value.
			if (!ColumnValueHelper.IsNull(doseValue))
			{
				_doseCount++;
			}
		}

		public override void Reset()
		{
			base.Reset();
			_doseCount = 0;
			_rowCount = 0;
		}

		public override void TestEnd()
		{
			// With no counted rows there is nothing to divide by, so the result is Skipped.
			if (_rowCount == 0)
			{
				Result.AddResultDetail("(All Files)", ResultType.Skipped, "No rows tested");
			}
			else
			{
				double ratio = _doseCount * 1.0/_rowCount;
				ResultType rs = ResultType.Passed;
				string note = "";
				// The bound is inclusive: 95 values in 100 rows gives 0.95 and fails, while 96
				// passes.
				if (ratio <= 0.95)
				{
					rs = ResultType.Failed;
					note = "(expected to be over 95%)";
				}
				Result.AddResultDetail("(All Files)", rs, String.Format("{0:P1} of all rows have a value " + note, ratio));
			}

			base.TestEnd();
		}
	}
}
