/*
 * Declares two internal marker attributes: Cloak, which carries three boolean flags that all
 * default to true and can be applied to almost any target, and NoCoverageAttribute, a flagless
 * marker for classes and structs. Both constructors call g.SLV0fFIsptsZtjvFft17 first.
 */
using System;
using System.Runtime.InteropServices;
using ObfuscationHints;
using CoverageHints;

namespace ObfuscationHints
{
    /// <summary>
    /// AllowMultiple lets several Cloak instances sit on one target, and Inherited = false keeps
    /// them from passing to derived types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    [ComVisible(true)]
    [Cloak(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
    internal sealed class Cloak : Attribute
    {
        private bool applyToMembers;

        private bool exclude;

        private bool strip;

        public bool ApplyToMembers { get => applyToMembers; set => applyToMembers = value; }

        public bool Exclude { get => exclude; set => exclude = value; }

        public bool StripAfterObfuscation { get => strip; set => strip = value; }

        public Cloak()
        {
            g.SLV0fFIsptsZtjvFft17();
            // Every flag starts true, so a bare [Cloak] behaves the same as one with all three
            // named arguments set to true.
            applyToMembers = true;
            exclude = true;
            strip = true;
        }
    }
}

namespace CoverageHints
{
    [Cloak(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    internal sealed class NoCoverageAttribute : Attribute
    {
        public NoCoverageAttribute()
        {
            g.SLV0fFIsptsZtjvFft17();
        }
    }
}
