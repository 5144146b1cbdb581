using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

[assembly: System.Reflection.AssemblyTitle("VRKitchen.merged")]
[assembly: System.Reflection.AssemblyDescription("")]
[assembly: System.Reflection.AssemblyCompany("Veldania Pty Ltd")]
[assembly: System.Reflection.AssemblyProduct("VRKitchen.merged")]
[assembly: System.Reflection.AssemblyCopyright("Copyright © Veldania Pty Ltd 2019")]
[assembly: System.Reflection.AssemblyTrademark("")]
[assembly: System.Runtime.InteropServices.ComVisible(false)]
[assembly: System.Reflection.AssemblyFileVersion("9.6.0.0")]
[assembly: System.Reflection.AssemblyVersion("9.6.0.0")]
[assembly: System.Reflection.AssemblyConfiguration("")]
[assembly: System.Resources.NeutralResourcesLanguage("en")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LORDETRA.Tests")]
