using System;

namespace Automator.VALDETIAConnector
{
    /// <summary>
    /// Progress&lt;T&gt; implements Report explicitly; the connector reports through its IProgress&lt;T&gt; side.
    /// </summary>
    internal static class ProgressExtensions
    {
        public static void Report<T>(this Progress<T> progress, T value) => ((IProgress<T>)progress).Report(value);
    }
}
