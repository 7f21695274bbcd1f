/*
 * Reads raw text cell values. IsNull treats empty text, or "null" in any case, as missing, and
 * GetBoolean maps common yes/no spellings to a nullable bool.
 */
namespace BraroNex.Helpers
{
	public static class ColumnValueHelper
	{

		public static bool IsNull(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return true;
			}
			else if (value.ToLower() == "null")
			{
				return true;
			}
			return false;
		}

		public static bool? GetBoolean(string value)
		{
			// Stays null for any other text, such as "maybe" or "2".
			bool? target = null;
			value = value.ToLower();
			if (value == "0" || value == "n" || value == "false" || value == "no")
			{
				target = false;
			}
			else if (value == "1" || value == "y" || value == "true" || value == "yes")
			{
				target = true;
			}
			return target;
		}

	}
}
