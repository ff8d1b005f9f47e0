/*
 * Declares a platform attribute whose uses only need to compile, plus a helper that registers Java
 * packages and looks up mapped types.
 */
namespace System.Runtime.Versioning
{
    /// <summary>
    /// Conditional on NEVER, so uses of this attribute are left out of metadata unless that symbol
    /// is defined where it is applied.
    /// </summary>
    [global::System.Diagnostics.Conditional ("NEVER")]
    [global::System.AttributeUsage (global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Module | global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Event, AllowMultiple = true, Inherited = false)]
    internal sealed class SupportedOSPlatformAttribute : global::System.Attribute
    {
        public SupportedOSPlatformAttribute (string platformName)
        {
        }
    }
}

namespace Java.Interop
{
    internal class __TypeRegistrations
    {
        /// <summary>
        /// Registers zero packages: both arrays are empty, so the type manager receives no names
        /// and no resolvers.
        /// </summary>
        public static void RegisterPackages ()
        {
            global::Java.Interop.TypeManager.RegisterPackages (new string [0], new global::System.Converter<string, global::System.Type> [0]);
        }

        /// <summary>
        /// Returns null when the mappings hold no entry for javaType; otherwise it returns
        /// Type.GetType's result, which is also null if that name cannot be loaded.
        /// </summary>
        static global::System.Type Lookup (string [] mappings, string javaType)
        {
            string typeName = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
            if (typeName == null)
                return null;
            return global::System.Type.GetType (typeName);
        }
    }
}
