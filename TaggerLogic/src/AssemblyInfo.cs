using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("TaggerLogic")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyProduct("TaggerLogic")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyVersion("6.0.1.0")]

[assembly: ComVisible(false)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
