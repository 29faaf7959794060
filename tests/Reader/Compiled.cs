using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;

namespace Tests.Reader
{
    /// <summary>
    /// Test helper: compiles small assemblies beside the tests, as a host would ship them.
    /// </summary>
    internal static class Compiled
    {
        internal static readonly string Dir = Path.GetDirectoryName(typeof(Compiled).Assembly.Location);

        /// <summary>Compiles C# source to Dir/p_strName, referencing DMGReader.dll.</summary>
        internal static string Build(string p_strName, string p_strSource)
        {
            string strPath = Path.Combine(Dir, p_strName);
            // DMGReader.dll is referenced from Dir, so it must sit beside the test assembly.
            var objParams = new CompilerParameters(new[] { Path.Combine(Dir, "DMGReader.dll") }, strPath);
            // The file extension decides between executable and library. An .exe source must
            // declare Main.
            objParams.GenerateExecutable = p_strName.EndsWith(".exe");
            CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(objParams, p_strSource);
            if (objResults.Errors.HasErrors)
                throw new InvalidOperationException(objResults.Errors[0].ToString());
            return strPath;
        }

        /// <summary>
        /// DMGReader writes its Tmp, Out and Previews folders beside the entry assembly, as the
        /// program does beside DMGViewer.exe. A test domain has none: run an empty program in it once,
        /// which makes that program the domain's entry assembly.
        /// </summary>
        internal static void EnsureEntryAssembly()
        {
            // Runs at most once per domain. After ExecuteAssembly, GetEntryAssembly is no longer
            // null.
            if (null == Assembly.GetEntryAssembly())
                AppDomain.CurrentDomain.ExecuteAssembly(Build("ReaderHost.exe", "class ReaderHost { static void Main() { } }"));
        }
    }
}
