/*
 * Runs an external program with no window and captures its standard output and error. It returns
 * the output only on success, and any start failure or unsuccessful run becomes an Exception
 * naming the quoted command.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using MiviNor.Common.Core;

namespace MiviNor.Common
{
	public class ExeUtil
	{
		public static string RunExternalExe(string filename, string arguments = null)
		{
			var process = new Process();
			process.StartInfo.FileName = filename;
			if (!string.IsNullOrEmpty(arguments))
			{
				process.StartInfo.Arguments = arguments;
			}
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.RedirectStandardError = true;
			process.StartInfo.RedirectStandardOutput = true;

			var stdOutput = new StringBuilder();
			// Lines arrive through a background callback and are appended without separators, so
			// line breaks are lost.
			process.OutputDataReceived += (sender, args) => stdOutput.Append(args.Data);
			string stdError;
			try
			{
				process.Start();
				process.BeginOutputReadLine();
				// Error is read synchronously while output is read asynchronously, so neither pipe
				// can block the other on a full buffer.
				stdError = process.StandardError.ReadToEnd();
				process.WaitForExit();
			}
			catch (Exception e)
			{
				throw new Exception("OS error while executing " + Format(filename, arguments) + ": " + e.Message, e);
			}

			// Success needs exit code 0 and error text that is empty or only whitespace, so a
			// warning written to stderr fails the call.
			if (process.ExitCode == 0 && stdError.IsNullOrEmptyOrWhiteSpace())
			{
				return stdOutput.ToString();
			}

			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(stdError))
			{
				sb.AppendLine(stdError);
			}
			if (stdOutput.Length > 0)
			{
				sb.AppendLine("Std output:");
				sb.AppendLine(stdOutput.ToString());
			}

			throw new Exception(Format(filename, arguments) + " finished with exit code = " + process.ExitCode + ": " + sb);
		}

		private static string Format(string filename, string arguments)
		{
			return "'" + filename +
				   ((string.IsNullOrEmpty(arguments)) ? string.Empty : " " + arguments) +
				   "'";
		}
	}
}
