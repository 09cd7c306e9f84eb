/*
 * Extends TRegistry with relative key navigation and reads that fall back to defaults. Paths are
 * built from NormalizedPath, the absolute form of CurrentPath with no trailing delimiter. Descend
 * appends one key name, Ascend drops the last segment, and both move through GotoKey, which throws
 * instead of returning false when OpenKey fails. CanDescend checks a child key both for existence
 * and for being openable, and the ReadXxxDef methods return the caller's default when a value is
 * absent.
 */
namespace TntLXRegistry
{
    using Borland.Vcl;
    using System;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("TntLXRegistry")]
    public class TTntRegistryLX : TRegistry
    {
        internal string NormalizedPath() => TntLXRegistry.Units.TntLXRegistry.ExcludeTrailingRegPathDelim(TntLXRegistry.Units.TntLXRegistry.RegAbsolutePath(this.CurrentPath));

        /// <summary>
        /// Key must be a single name: a delimiter anywhere in it (Pos is 1-based, 0 when absent)
        /// throws ETntInternalError, so one call goes down exactly one level.
        /// </summary>
        internal string MakeDescendPath(string Key)
        {
            if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.CharToString(TntLXRegistry.Units.TntLXRegistry.RegPathDelim), Key) > 0) throw new TntSysUtils.ETntInternalError(("Internal Error: Key contains a backslash: " + Key + "\r\n  Path = ") + this.NormalizedPath());
            return this.NormalizedPath() + Borland.Delphi.Units.System.CharToString(TntLXRegistry.Units.TntLXRegistry.RegPathDelim) + Key;
        }

        /// <summary>
        /// CanCreate goes straight to OpenKey; with false, a missing key makes OpenKey fail and
        /// this throws rather than leaving the current key unchanged silently.
        /// </summary>
        public void GotoKey(string Key, bool CanCreate)
        {
            string s;
            s = TntLXRegistry.Units.TntLXRegistry.RegAbsolutePath(Key);
            if (!this.OpenKey(s, CanCreate)) throw new TntSysUtils.ETntInternalError("Internal Error: Unable to open key: " + s);
        }

        /// <summary>
        /// True only if the child exists and a separate TRegistry on the same root can open it
        /// without creating it; probing with R2 leaves this instance's open key untouched, and R2
        /// is freed in finally even if OpenKey throws.
        /// </summary>
        public bool CanDescend(string Key)
        {
            var Result = this.KeyExists(this.MakeDescendPath(Key));
            if (Result)
            {
                var R2 = new TRegistry();
                try
                {
                    R2.RootKey = this.RootKey;
                    if (!R2.OpenKey(TntLXRegistry.Units.TntLXRegistry.RegAbsolutePath(this.MakeDescendPath(Key)), false)) Result = false;
                }
                finally
                {
                    R2.Free();
                }
            }

            return Result;
        }

        public void Descend(string Key, bool CanCreate) => this.GotoKey(this.MakeDescendPath(Key), CanCreate);
        public void Ascend()
        {
            int i;
            string s;
            s = this.NormalizedPath();
            // LastDelimiter gives the 1-based position of the last delimiter, or 0 when there is
            // none, so a path with no delimiter cannot be ascended.
            i = Borland.Vcl.Units.SysUtils.LastDelimiter(Borland.Delphi.Units.System.CharToString(TntLXRegistry.Units.TntLXRegistry.RegPathDelim), s);
            if (i == 0) throw new TntSysUtils.ETntInternalError("Internal Error: Cannot ascend any more.");
            // Keeps the characters before the last delimiter: for a 10-character path whose last
            // delimiter is at position 6, x is 5 and the first 5 characters name the parent; if
            // the only delimiter is at position 1, x is 0 and the parent path is empty.
            int x = i - 1;
            s = ((s == null) ? string.Empty : s);
            if (x > s.Length) s = s.PadRight(x); else s = s.Substring(0, x);
            this.GotoKey(s, false);
        }

        /// <summary>
        /// Presence is tested first so a missing value yields Def; an existing value is read by the
        /// base method, which handles a stored value of another type in its own way.
        /// </summary>
        public int ReadIntegerDef(string Name, int Def)
        {
            if (this.ValueExists(Name)) return this.ReadInteger(Name); else return Def;
        }

        public double ReadFloatDef(string Name, double Def)
        {
            if (this.ValueExists(Name)) return this.ReadFloat(Name); else return Def;
        }

        public string ReadStringDef(string Name, string Def)
        {
            if (this.ValueExists(Name)) return this.ReadString(Name); else return Def;
        }

        public bool ReadBoolDef(string Name, bool Def)
        {
            if (this.ValueExists(Name)) return this.ReadBool(Name); else return Def;
        }

        /// <summary>
        /// Metaclass for TTntRegistryLX, linked to TRegistry's metaclass as its parent so
        /// class-level queries see the inheritance.
        /// </summary>
        [CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class TTntRegistryLXMetaclass : TRegistry.TRegistryMetaclass
        {
            public static TTntRegistryLXMetaclass Instance;
            static TTntRegistryLXMetaclass()
            {
                Instance = new TTntRegistryLXMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXRegistry.TTntRegistryLX).TypeHandle);
            }
            public TTntRegistryLXMetaclass()
            {
                this.FInstanceTypeHandle = typeof( TTntRegistryLX ).TypeHandle;
                this.FClassParent = TRegistry.TRegistryMetaclass.Instance;
            }
            public override object CreateInstance() => new TTntRegistryLX();
            /// <summary>
            /// Passes AAccess through to the matching TRegistry constructor.
            /// </summary>
            public override object CreateInstance(uint AAccess) => new TTntRegistryLX(AAccess);
        }

        static TTntRegistryLX() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXRegistry.Units.TntLXRegistry).TypeHandle);

        public TTntRegistryLX()
        {
        }
        public TTntRegistryLX(uint AAccess) : base(AAccess)
        {
        }
    }
}
