/*
 * Entry point. It decides from the raw arguments between help, manual parameter mode and automatic
 * mode, then builds the checker, logger and provider and runs PermissionsJobExecutor. On success
 * it clears the console and exits with Success; on failure it exits with the first error code the
 * logger recorded. Unless silent mode is on, it waits for a key press before each exit.
 */
using System;
using System.Linq;
using SetStandardPermissions.Classes.BusinessLogic;
using SetStandardPermissions.Classes.Enums;

namespace SetStandardPermissions
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Stays null for automatic mode, which the executor treats as the request to run
            // automatic processing.
            CommandLineArgs options = null;

            if (IsManualParamsModeExecution(args))
            {
                options = new CommandLineArgs();

                // Help is found by an uppercase substring match on the raw arguments, so any
                // argument containing -h or --help in any case triggers it before parsing.
                if (args.Any(s => s.ToUpperInvariant().Contains("-H"))
                    || args.Any(s => s.ToUpperInvariant().Contains("--HELP")))
                {
                    Console.WriteLine(CommandLine.Text.HelpText.AutoBuild(options));

                    BreakIfNotSilentMode(args);

                    // Environment.Exit ends the process here, so neither the parse branch nor the
                    // job runs.
                    ExitWithCode(ReturnCodes.Success);
                }
                else if (!CommandLine.Parser.Default.ParseArguments(args, options))
                {
                    Console.WriteLine("Invalid parameters passed.");
                    Console.WriteLine(CommandLine.Text.HelpText.AutoBuild(options));

                    BreakIfNotSilentMode(args);

                    ExitWithCode(ReturnCodes.GeneralError);
                }
            }

            var executionResult = true;
            var systemConfigurationChecker = new SystemConfigurationChecker();
            var logger = new Logger(systemConfigurationChecker);
            // Inherit mode comes from the raw arguments, not from the parsed options.
            var permissionsProvider = new PermissionsProvider(logger, IsInheritMode(args));

            try
            {
                Console.WriteLine("Please wait while utility perform all required operations...");
                logger.LogEvent("Initialization...");
                var job = new PermissionsJobExecutor(systemConfigurationChecker, permissionsProvider, logger);
                logger.LogEvent("Initialization completed.");

                logger.LogEvent("Processing started...");
                executionResult = job.ProcessPermissions(options);
                logger.LogEvent("Processing completed.");

                // In verbose mode the window pauses after processing, so the event lines can be
                // read before a successful run clears the console.
                if (logger.IsVerboseLogging)
                {
                    BreakIfNotSilentMode(args);
                }
            }
            catch (Exception ex)
            {
                executionResult = false;
                logger.LogError(ex, ReturnCodes.GeneralError);
            }

            if (executionResult)
            {
                Console.Clear();
                Console.WriteLine("Success!");

                BreakIfNotSilentMode(args);

                ExitWithCode(ReturnCodes.Success);
            }

            BreakIfNotSilentMode(args);

            // The exit code is the first error code the logger recorded.
            ExitWithCode(logger.ReturnCode);
        }

        private static void BreakIfNotSilentMode(string[] args)
        {
            if (!IsSilentMode(args))
            {
                Console.WriteLine("Press any key to exit.");
                Console.ReadKey();
            }
        }

        private static bool IsManualParamsModeExecution(string[] args)
        {
            // Any argument means manual mode, except exactly one argument that is a silent or
            // inherit switch, or exactly two that are both. For example, "-s -i" runs automatic
            // mode silently with inheritance.
            var res = args.Any();

            if (args == null || (args.Count() == 1 && (IsSilentMode(args) || IsInheritMode(args)))
                || (args.Count() == 2 && IsSilentMode(args) && IsInheritMode(args)))
            {
                res = false;
            }

            return res;
        }

        private static bool IsSilentMode(string[] args)
        {
            // Matching is by uppercase substring, so any argument containing -s, in any case,
            // counts as silent.
            return args.Any(s => s.ToUpperInvariant().Contains("-S") || s.ToUpperInvariant().Contains("--ISSILENTMODE"));
        }

        private static bool IsInheritMode(string[] args)
        {
            // The short form must be exactly -i in either case, unlike the substring match used
            // for silent mode.
            return args.Any(s => s.ToUpperInvariant() == "-I" || s.ToUpperInvariant().Contains("--ISINHERITMODE"));
        }

        public static void ExitWithCode(ReturnCodes errorCode)
        {
            // The enum's numeric value becomes the process exit code.
            Environment.Exit((int)errorCode);
        }
    }
}
