/*
 * Runs external programs without a window, with standard output redirected, and reads their
 * output. Exec starts any program and picks an output line matching one of the caller's patterns
 * through ExpectValueComparer. The ADB helpers start "adb" through GetStartedADBProcess, then
 * either scan for a line beginning with "Success" or "Failure" or keep only the first line. Every
 * method waits for the process to exit before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;


namespace Telrilin.DesktopManager.Framework.Util
{
    public class CMDExecute
    {
        /// <summary>
        /// Returns the index of the matched pattern, or null when expectValues is null or no line
        /// matches. expectValues is changed in place: the matched slot is overwritten with the full
        /// line that matched.
        /// </summary>
        public static int? Exec(string execFile, string args, string[] expectValues)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(execFile);
            // A null or empty args starts the program without arguments.
            if (!string.IsNullOrEmpty(args))
            {
                startInfo.Arguments = args;
            }
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardInput = true;
            startInfo.UseShellExecute = false;

            Process process = Process.Start(startInfo);
            StreamReader stdout = process.StandardOutput;

            // Stdout is read to the end before waiting, so a full pipe buffer cannot block the
            // child process before it exits.
            string output = stdout.ReadToEnd();
            process.WaitForExit();

            int? result = null;
            if (expectValues != null)
            {
                if (output != null)
                {
                    // Splitting on "\r" and "\n" separately with RemoveEmptyEntries handles both
                    // Windows and Unix line endings without leaving empty lines.
                    string[] lines = output.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    ExpectValueComparer comparer = new ExpectValueComparer();
                    // Lines are scanned from the last one up, and for each line the patterns are
                    // tried in array order. The latest matching line wins, and on that line the
                    // lowest index wins. Example: patterns {"sSuccess", "sFailure"} against output
                    // "pkg\nFailure x" give 1, with expectValues[1] set to "Failure x".
                    for (int i = lines.Length - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < expectValues.Length; j++)
                        {
                            if (comparer.Equals(expectValues[j], lines[i]))
                            {
                                result = j;
                                expectValues[j] = lines[i];
                                i = -1; //jump out from for(i = lines.Length ...)
                                break;
                            }
                        }
                    }
                }
            }
            process.Close();
            stdout.Close();

            return result;
        }

        /// <summary>
        /// To execute one adb command and return result.
        /// </summary>
        /// <param name="args">args is commond line arguments which to be sent to adb.exe</param>
        /// <returns>result insist of two value. When success, return "Success", else return "Failure".</returns>
        public static string ExecADB(string args)
        {
            Process process = GetStartedADBProcess(args);
            StreamReader stdout = process.StandardOutput;
            // Lines are read until one starts with "Success" or "Failure". That whole line is
            // returned, or null if the output ends first.
            string outline = stdout.ReadLine();
            while (outline != null &&
                    (!outline.StartsWith("Success") && !outline.StartsWith("Failure"))
                )
            {
                outline = stdout.ReadLine();
            }
            
            process.WaitForExit();
            process.Close();
            stdout.Close();

            return outline;
        }

        /// <summary>
        /// Returns only the first output line, or null if there is none. The rest of the output is
        /// read and discarded before WaitForExit.
        /// </summary>
        public static string GetADBExecResultFirstList(string args)
        {
            Process process = GetStartedADBProcess(args);
            StreamReader stdout = process.StandardOutput;
            string outline = stdout.ReadLine();
            stdout.ReadToEnd();
            process.WaitForExit();
            process.Close();
            stdout.Close();

            return outline;
        }

        private static Process GetStartedADBProcess(string args)
        {
            // "adb" is given without a path, so it must be found by the normal executable lookup,
            // such as the PATH.
            ProcessStartInfo startInfo = new ProcessStartInfo("adb");
            startInfo.Arguments = args;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardInput = true;
            startInfo.UseShellExecute = false;
            
            return Process.Start(startInfo);

        }

        /// <summary>
        /// Pattern comparer used by Exec: x is the pattern and y the output line, and the first
        /// character of x chooses the test.
        /// </summary>
        public class ExpectValueComparer : IEqualityComparer<String>
        {
            public bool Equals(string x, string y)
            {
                // Two nulls are equal; a null never equals a string.
                if (x == null || y == null)
                {
                    return x == y;
                }
                // 'e' and 's' test the end or start of y against x without its first character.
                // For '=', the whole of x, first character included, must equal y. Any other first
                // character gives false.
                switch (x[0])
                {
                    case 'e':
                        return y.EndsWith(x.Substring(1));
                    case '=':
                        return x.Equals(y);
                    case 's':
                        return y.StartsWith(x.Substring(1));
                }

                return false;
            }

            /// <summary>
            /// Hash of the plain string; Exec calls only Equals.
            /// </summary>
            public int GetHashCode(string obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
