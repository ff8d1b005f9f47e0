using System.Reflection;
using System.Runtime.CompilerServices;

// Information about this assembly is defined by the following attributes.
// Change them to the values specific to your project.

[assembly: AssemblyTitle("vCloud.Android")]
[assembly: AssemblyDescription("vCloud.Android")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("ALSAREN TECHNOLOGY")]
[assembly: AssemblyProduct("vCloud.Android")]
[assembly: AssemblyCopyright("Copyright ©  2018")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// The assembly version has the format "{Major}.{Minor}.{Build}.{Revision}".
// The form "{Major}.{Minor}.*" will automatically update the build and revision,
// and "{Major}.{Minor}.{Build}.*" will update just the revision.

[assembly: AssemblyVersion("1.7.62.27018")]
