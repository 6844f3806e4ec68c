using System.Reflection;

[assembly: AssemblyTitle("Infragistics.Win.UltraWinToolbars.v7.1")]
[assembly: AssemblyVersion("7.1.20071.1071")]
[assembly: AssemblyFileVersion("7.1.20071.1071")]
