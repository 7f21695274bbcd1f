/*
 * Checks StaffTracking rows so that Sign_In_Time comes strictly before Sign_Out_Time. Column
 * positions are found for each file from its path. Each row with both times present is parsed and
 * compared, and failures are recorded against the file path. CheckFileEnd calls PassIfEmpty for
 * the file before the base handling.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
	public class StaffTrackingValidDurationTest : Test
	{
		private int _startIndex;
		private int _endIndex;

		public override string Name
		{
			get { return "Sign in time comes before sign out time"; }
		}

		public override string Description
		{
			get { return "Checks whether a provider's sign in and out times are in the correct order."; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.StaffTracking; }
		}

		public override void CheckFileStart(string filepath)
		{
			base.CheckFileStart(filepath);
			// The file type comes from the filename first, then the ordinal; a column absent from
			// the spec gives -1.
			_startIndex = _currentSpecFormat.GetColumnOrdinalFromFilepath(filepath, "Sign_In_Time");
			_endIndex = _currentSpecFormat.GetColumnOrdinalFromFilepath(filepath, "Sign_Out_Time");
		}

		public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
		{
			if (IsIndexOutOfRange(columns, _startIndex, rowNumber)) return;
			if (IsIndexOutOfRange(columns, _endIndex, rowNumber)) return;

			string startTime = columns[_startIndex];
			string endTime = columns[_endIndex];
			// Rows missing either time, as empty text or "null", are not checked here; the
			// infusion duration test instead fails such rows.
			if (!ColumnValueHelper.IsNull(startTime) && !ColumnValueHelper.IsNull(endTime))
			{
				bool startParsed;
				DateTime start;
				// US conventions: a numeric date is read month before day.
				var cultureUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
				startParsed = DateTime.TryParse(startTime, cultureUs, System.Globalization.DateTimeStyles.None, out start);
				bool endParsed; DateTime end;
				endParsed = DateTime.TryParse(endTime, cultureUs, System.Globalization.DateTimeStyles.None, out end);
				// The start time is checked first, so a row where neither time parses reports only
				// Sign_In_Time.
				if (!startParsed)
				{
					Result.AddResultDetail(filepath, ResultType.Failed,
						String.Format("Row {0}: Unable to parse value in Sign_In_Time ({1})", rowNumber, startTime));
				}
				else if (!endParsed)
				{
					Result.AddResultDetail(filepath, ResultType.Failed,
						String.Format("Row {0}: Unable to parse value in Sign_Out_Time ({1})", rowNumber, endTime));
				}
				else if (start >= end)
				{
					// Equal times fail too, since a sign-out at the same instant as the sign-in is
					// not after it.
					Result.AddResultDetail(filepath, ResultType.Failed,
						String.Format("Row {0}: Sign out time is not after sign in time", rowNumber));
				}
			}
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "StaffTracking";
		}

		public override void CheckFileEnd(string filepath)
		{
			Result.PassIfEmpty(filepath);
			base.CheckFileEnd(filepath);
		}
	}
}
