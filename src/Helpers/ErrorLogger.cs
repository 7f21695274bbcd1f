/*
 * Appends one entry to error.txt, resolved against the current working directory and created if
 * absent: a separator line, a local timestamp, the message, then the exception chain.
 */
using System;
using System.IO;

namespace BraroNex.Helpers
{
	public static class ErrorLogger
	{
		public static void LogMessage(string message, Exception ex)
		{
			using (FileStream fs = new FileStream("error.txt", FileMode.Append))
			{
				using (StreamWriter sw = new StreamWriter(fs))
				{
					sw.WriteLine("--------------------------------------------------");
					sw.WriteLine(DateTime.Now.ToString());
					sw.WriteLine(message);
					int i = 1;
					// Starts at the outermost exception and numbers from 1, so an exception
					// wrapping one inner exception writes Exception 1, then Exception 2.
					for(;ex != null; ex = ex.InnerException, i++)
					{
						sw.WriteLine(string.Format("Exception {0}", i));
						sw.WriteLine(ex.Message);
						sw.WriteLine(ex.StackTrace);
					}
				}
			}
		}
	}
}
