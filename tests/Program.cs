using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework.Api;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;

[assembly: NUnit.Framework.Apartment(System.Threading.ApartmentState.STA)]

namespace Tests
{
    /// <summary>
    /// Runs this assembly's NUnit tests (all, or those whose full name contains an argument) and
    /// prints a line per failure and the closing line "N passed, N failed".
    /// </summary>
    public static class Program
    {
        class Listener : ITestListener
        {
            public TextWriter Out;
            public int Passed, Failed;
            public void TestStarted(ITest test) { }
            public void TestFinished(ITestResult result)
            {
                if (result.Test.IsSuite) return;
                if (result.ResultState.Status == TestStatus.Passed) { Passed++; Out.WriteLine("ok   " + result.FullName); }
                else if (result.ResultState.Status == TestStatus.Failed)
                {
                    Failed++;
                    Out.WriteLine("FAIL " + result.FullName + ": " + result.Message);
                    if (!string.IsNullOrEmpty(result.StackTrace)) Out.WriteLine(result.StackTrace);
                }
                Out.Flush();
            }
            public void TestOutput(TestOutput output) { }
            public void SendMessage(TestMessage message) { }
        }

        [STAThread]
        public static int Main(string[] args)
        {
            TextWriter console = Console.Out;
            // Mono's X input method is not safe with file dialogs on threads of their own, as the project opens them.
            Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
            var runner = new NUnitTestAssemblyRunner(new DefaultTestAssemblyBuilder());
            runner.Load(typeof(Program).Assembly, new Dictionary<string, object>());
            ITestFilter filter = TestFilter.Empty;
            if (args.Length > 0)
            {
                string xml = "<filter><or>";
                foreach (string a in args) xml += "<test re=\"1\">" + System.Security.SecurityElement.Escape(a) + "</test>";
                filter = TestFilter.FromXml(xml + "</or></filter>");
            }
            var listener = new Listener { Out = console };
            runner.Run(listener, filter);
            Console.SetOut(console);
            console.WriteLine(listener.Passed + " passed, " + listener.Failed + " failed");
            return listener.Failed == 0 && listener.Passed > 0 ? 0 : 1;
        }
    }
}
