// The obfuscator's hidden-string and type-token decoders that the two licence runtimes call. Their
// tables are not in the project and nothing here decodes: every call throws NotSupportedException,
// so no hidden string, resource or type is ever produced.
using System;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MediaLibrarian.Tests")]

namespace FlowCheck
{
    /// <summary>
    /// The hidden strings of LicenseKeyProvider: not decoded.
    /// </summary>
    internal static class StringDecoder
    {
        internal static string Decode(int token)
        {
            throw new NotSupportedException("The licence runtime's hidden strings are not decoded.");
        }

        internal static string eKC6YYNwo(int token)
        {
            throw new NotSupportedException("The licence runtime's hidden strings are not decoded.");
        }

        internal static object Unwrap(object value)
        {
            throw new NotSupportedException("The licence runtime's hidden values are not decoded.");
        }
    }
}

namespace ProcessPatching
{
    /// <summary>
    /// The hidden strings of ActivationLicenseProvider: not decoded.
    /// </summary>
    internal static class MemoryPatcher
    {
        internal static string DecryptText(int token)
        {
            throw new NotSupportedException("The licence runtime's hidden strings are not decoded.");
        }
    }
}

namespace edlABhelPjxr1iAuO7
{
    /// <summary>
    /// The hidden type tokens of ActivationLicenseProvider: not resolved.
    /// </summary>
    internal static class ResourceTypeLocator
    {
        internal static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token)
        {
            throw new NotSupportedException("The licence runtime's hidden type tokens are not resolved.");
        }
    }
}

/// <summary>
/// The obfuscator's start-up hook called by the ObfuscationHints markers: not run.
/// </summary>
internal static class g
{
    internal static void SLV0fFIsptsZtjvFft17()
    {
        throw new NotSupportedException("The obfuscator's start-up hook is not in the project.");
    }
}
