/*
 * Pairs an integer Value with a string Name in one struct, whose static constructor first makes
 * sure the Classes unit's class constructor has run.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl {
    [StructLayout(LayoutKind.Auto)]
    public struct TIdentMapEntry
    {
        public int Value;
        public string Name;
        /// <summary>
        /// A struct's static constructor does not run for default instances, only when a static
        /// member is used or a constructor is called explicitly.
        /// </summary>
        static TIdentMapEntry() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
    }

}
