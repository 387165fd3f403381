using System;
using System.IO;

namespace Evvavo.OpenXR.Tests
{
    /// <summary>
    /// Collects what the engine's Debug writes to the console until disposed.
    /// </summary>
    internal sealed class ConsoleLog : IDisposable
    {
        private readonly TextWriter _original = Console.Out;
        private readonly StringWriter _writer = new StringWriter();

        public ConsoleLog()
        {
            Console.SetOut(_writer);
        }

        public string Text => _writer.ToString();

        public void Dispose()
        {
            Console.SetOut(_original);
        }
    }
}
