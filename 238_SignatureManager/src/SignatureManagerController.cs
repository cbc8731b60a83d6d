/*
 * Starts the signature manager: a start date read from the command-line arguments is handed to the
 * use case's Execute.
 */
using System;
using System.Windows;
using Brivino.Core;
using SignatureManager.Entities;

namespace SignatureManager
{
    /// <summary>
    /// The Signature Manager Controller class is responsible for calling the SignatureManagerUseCase.
    /// </summary>
    public class SignatureManagerController
    {
        public static IFactory<SignatureManagerController> Factory { get; set; }

        private readonly ISignatureManagerUseCase _useCase;

        public SignatureManagerController(ISignatureManagerUseCase useCase)
        {
            _useCase = useCase;
        }

        public void Execute(DateTime startUpDate)
        {
            _useCase.Execute(startUpDate);
        }

        public DateTime GetStartUpDateArgument(StartupEventArgs startupEventArgs)
        {
            // Only the first argument counts: its first eight characters (the length of
            // "/DTXDATE") are skipped without being checked, and the rest must parse as an int for
            // the date converter.
            if (startupEventArgs.Args.Length > 0) 
                try
                {
                    return Rallato.PORep.RALLATODateConverter.ToDateTime(int.Parse(startupEventArgs.Args[0].Substring("/DTXDATE".Length)));
                }
                catch (Exception)
                {
                }

            // Reached when there are no arguments or after any parse or conversion failure.
            return DateTime.Today;
        }
    }
}
