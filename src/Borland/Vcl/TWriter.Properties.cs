/*
 * Writes one published property of a component to the stream, with one helper for each property
 * kind. Each Write*Prop helper reads the value from Data.Instance through TypInfo, writes the
 * property name through WritePropInfoName, and then writes the value in the encoding for that
 * kind. Component and interface references become identifiers built by GetComponentValue relative
 * to LookupRoot. Subcomponents and other persistent objects are streamed inline by calling
 * WriteProperties again, with FPropPath and Ancestor changed for the call and restored in finally
 * blocks. When a reference helper writes no value, it writes no name either, so the property is
 * left out of the stream.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
using Borland.Delphi.Units;

namespace Borland.Vcl
{
    public partial class TWriter
    {
        static TWriter()
        {
            // Makes sure the Classes unit's class constructor has run before any TWriter code
            // runs.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        public TWriter(TStream Stream, int BufSize)
        : base(Stream, BufSize)
        {
        }

        /// <summary>
        /// Names are compared case-insensitively and the first match wins. Returns null when there
        /// is no match.
        /// </summary>
        private static Component FindAncestor(TWriter Self, [In] string Name)
        {
            Component Result;
            // An empty ancestor list gives stop = -1, so the loop never runs and the method
            // returns null.
            int stop = Self.FAncestorList.Count - 1;
            for (int I = 0; I <= stop; I++)
            {
                Result = Self.FAncestorList[I] as Component;
                // With the invariant locale, the case-insensitive match gives the same answer
                // whatever the user's culture is.
                if (Borland.Vcl.Units.SysUtils.SameText(TComponentHelper.get_Name(Result), Name,
                      TLocaleOptions.loInvariantLocale))
                    return Result;
            }
            return null;
        }

        private static void WritePropInfoName(ref PropertyAncestorState Data, TWriter Self)
        {
            Self.WritePropName(Data.PropInfo.Name);
        }

        private static void WriteIntProp(TWriter Self, Type IntType, int Value)
        {
            TIntToIdent Proc;
            string S = null;
            // If a converter is registered for IntType and it accepts Value, the identifier it
            // puts in S is written instead of the number. If there is no converter, or it rejects
            // Value, the plain integer is written.
            Proc = Borland.Vcl.Units.Classes.FindIntToIdent(IntType);
            if ((Proc != null) && Proc(Value, ref S)) Self.WriteIdent(S);
            else Self.WriteInteger(Value);
        }

        private static void WriteCollectionProp(TWriter Self, ref PropertyAncestorState Data, TCollection Collection)
        {
            string PropPath;
            WritePropInfoName(ref Data, Self);
            // The caller's dotted path is saved so the finally block can put it back even if
            // WriteCollection throws.
            PropPath = Self.FPropPath;
            try
            {
                // Items inside a collection use property names without the outer dotted path, and
                // the old path is restored afterwards.
                Self.FPropPath = "";
                Self.WriteCollection(Collection);
            }
            finally
            {
                Self.FPropPath = PropPath;
            };
        }

        /// <summary>
        /// A set is written as the names of its set bits, lowest first, and ends with an empty
        /// string. For example, 5 writes the names for bits 0 and 2.
        /// </summary>
        private static void WriteSetProp(ref PropertyAncestorState Data, TWriter Self, int Value)
        {
            int I;
            Self.WriteValue(TValueType.vaSet);
            I = 0;
            if (Value != 0)
                do
                {
                    // Only the lowest bit is tested on each pass. For 5, the first pass passes 1
                    // << 0 = 1, the second pass writes nothing, and the third passes 1 << 2 = 4.
                    // After that Value shifts down to 0 and the loop ends.
                    if ((Value & 1) != 0)
                        Self.WriteStr(TypInfo.GetEnumName(Data.PropType, 1 << I));
                    // The shift is unsigned. A negative set value therefore still shrinks to 0 and
                    // the loop ends after at most 32 passes, where a signed shift would keep the
                    // sign bit and never reach 0.
                    Value = (int)((uint)Value >> 1);
                    I++;
                } while (Value != 0);
            Self.WriteStr("");
        }

        private static void WriteOrdProp(TWriter Self, ref PropertyAncestorState Data)
        {
            int Value;
            // The value is read before the name is written. If the getter throws, nothing has been
            // written yet for this property.
            Value = TypInfo.GetOrdProp(Data.Instance, Data.PropInfo);
            WritePropInfoName(ref Data, Self);
            switch (TTypeInfoHelper.Kind(Data.PropType))
            {
                case TTypeKind.tkInteger:
                    WriteIntProp(Self, TPropInfoHelper.PropType(Data.PropInfo), Value);
                    break;
                case TTypeKind.tkChar:
                    // Only the low byte of the ordinal is kept for a one-byte char. For example,
                    // 0x141 is written as the character 0x41.
                    Self.WriteChar((AnsiChar)(byte)Value);
                    break;
                case TTypeKind.tkWChar:
                    // A wide char keeps the low 16 bits of the ordinal.
                    Self.WriteChar((char)Value);
                    break;
                case TTypeKind.tkSet:
                    WriteSetProp(ref Data, Self, Value);
                    break;
                case TTypeKind.tkEnumeration:
                    Self.WriteIdent(TypInfo.GetEnumName(Data.PropType, Value));
                    break;
                default:
                    break;
            };
        }

        private static void WriteFloatProp(TWriter Self, ref PropertyAncestorState Data)
        {
            double Value;
            Value = TypInfo.GetFloatProp(Data.Instance, Data.PropInfo);
            WritePropInfoName(ref Data, Self);
            Self.WriteFloat(Value);
        }

        private static void WriteInt64Prop(TWriter Self, ref PropertyAncestorState Data)
        {
            long Value;
            Value = TypInfo.GetInt64Prop(Data.Instance, Data.PropInfo);
            WritePropInfoName(ref Data, Self);
            Self.WriteInt64(Value);
        }

        private static void WriteWideStrProp(TWriter Self, ref PropertyAncestorState Data)
        {
            string Value;
            Value = TypInfo.GetWideStrProp(Data.Instance, Data.PropInfo);
            WritePropInfoName(ref Data, Self);
            Self.WriteWideString(Value);
        }

        private static string GetComponentValue(TWriter Self, Component Component)
        {
            string Result;
            // Worked example: Frame1 is owned by the lookup root and Button1 is owned by Frame1.
            // GetComponentValue(Frame1) then gives "Frame1", so Button1 is written as
            // "Frame1.Button1". Each further level of ownership inside the root adds one more
            // dotted name in front.
            Component Owner = TComponentHelper.get_Owner(Component);
            string Name = TComponentHelper.get_Name(Component);
            // A component owned by the lookup root is written by its bare name, and the lookup
            // root itself is written as "Owner". A component with a foreign owner is written as
            // Owner.Name, and the path is built recursively when that owner is itself inside the
            // lookup root. An unnamed component gives an empty string, and the caller then skips
            // the property.
            if (object.Equals(Owner, Self.LookupRoot))
                Result = Name;
            else if (object.Equals(Component, Self.LookupRoot))
                Result = "Owner";
            else if ((Owner != null) && (((TComponentHelper.get_Name(Owner) == null) ? 0 : TComponentHelper.get_Name(Owner).Length) > 0) && (((Name == null) ? 0 : Name.Length) > 0))
                if (Borland.Vcl.Units.Classes.OwnedBy(Owner, Self.LookupRoot))
                    Result = GetComponentValue(Self, Owner) + "." + Name;
                else Result = TComponentHelper.get_Name(Owner) + "." + Name;
            else if (((Name == null) ? 0 : Name.Length) > 0) Result = Name + ".Owner";
            else Result = "";
            return Result;
        }

        private static void WriteComponentProp(TWriter Self, ref PropertyAncestorState Data)
        {
            MarshalByRefObject Save;
            string SavePath;
            object Component;
            string IdentToWrite;
            // A null object property is not left out. It is written with its name and an explicit
            // nil value, so a reader can tell it apart from an unwritten property.
            Component = TypInfo.GetObjectProp(Data.Instance, Data.PropInfo, null);
            if (Component == null)
            {
                WritePropInfoName(ref Data, Self);
                Self.WriteValue(TValueType.vaNil);
            }
            else if (Component is MarshalByRefObject)
            {
                // A plain component reference is written as a name. A subcomponent or other
                // persistent object is streamed inline, with its properties prefixed by
                // "PropName.".
                if ((Component is Component) && (TComponentHelper.get_ComponentStyle((Component as
                  Component)) & TComponentStyle.csSubComponent) == 0)
                {
                    IdentToWrite = GetComponentValue(Self, (Component as Component));
                    // An empty identifier means the component has no name the reader could
                    // resolve. In that case neither the name nor a value is written.
                    if (IdentToWrite.Length > 0)
                    {
                        WritePropInfoName(ref Data, Self);
                        Self.WriteIdent(IdentToWrite);
                    };
                }
                else
                {
                    Save = Self.Ancestor;
                    SavePath = Self.FPropPath;
                    try
                    {
                        // Nested properties get this property's name as a prefix. With an empty
                        // path and a property named Font, the inner properties are written under
                        // "Font.".
                        Self.FPropPath = Self.FPropPath + Data.PropInfo.Name + ".";
                        // The ancestor is moved to the ancestor's own value of this property, so
                        // the inner properties are compared with the matching ancestor object.
                        // When the ancestor is not valid, Ancestor is left unchanged.
                        if (Data.AncestorValid) Self.Ancestor = (TypInfo.GetObjectProp(Self.Ancestor, Data.PropInfo, null) as MarshalByRefObject);
                        Self.WriteProperties((Component as MarshalByRefObject));
                    }
                    finally
                    {
                        Self.Ancestor = Save;
                        Self.FPropPath = SavePath;
                    };
                    // A collection is written only when there is no valid ancestor or it differs
                    // from the ancestor's collection. This check runs after the ancestor has been
                    // restored.
                    if (Component is TCollection)
                        if (!Data.AncestorValid || !Borland.Vcl.Units.Classes.CollectionsEqual((Component as TCollection), TypInfo.GetObjectProp(Self.Ancestor, Data.PropInfo, null) as TCollection, Self.FLookupRoot, Self.FRootAncestor))
                            WriteCollectionProp(Self, ref Data, (Component as TCollection));
                };
            };
        }

        private static void WriteInterfaceProp(TWriter Self, ref PropertyAncestorState Data)
        {
            Component Component;
            string IdentToWrite;
            var Intf = TypInfo.GetInterfaceProp(Data.Instance, Data.PropInfo);
            if (Intf == null)
            {
                WritePropInfoName(ref Data, Self);
                Self.WriteValue(TValueType.vaNil);
            }
            else if ((Intf is Component) && ((Intf as Component).GetType().GetInterface(TPropInfoHelper.PropType(Data.PropInfo).Name) != null))
            {
                Component = (Intf as Component);
                IdentToWrite = GetComponentValue(Self, Component);
                if (IdentToWrite.Length > 0)
                {
                    WritePropInfoName(ref Data, Self);
                    Self.WriteIdent(IdentToWrite);
                };
            };
        }

        private static void WriteMethodProp(TWriter Self, ref PropertyAncestorState Data)
        {
            TMethod Method;
            Method = TypInfo.GetMethodProp(Data.Instance, Data.PropInfo);
            WritePropInfoName(ref Data, Self);
            // A null Code means no handler is assigned, and it is written as nil. Otherwise the
            // handler is written by the method name that the lookup root's metaclass reports for
            // that code.
            if (Method.Code == null)
                Self.WriteValue(TValueType.vaNil);
            else Self.WriteIdent(TObjectHelper.MethodName(Borland.Delphi.Units.System.GetMetaClassOf(Self.FLookupRoot), Method.Code));
        }

        private static void WriteVariantProp(TWriter Self, ref PropertyAncestorState Data)
        {
            object Value;
            Value = TypInfo.GetVariantProp(Data.Instance, Data.PropInfo);
            WritePropInfoName(ref Data, Self);
            // The variant value is written through WriteVariant, which picks the encoding.
            Self.WriteVariant(Value);
        }

        private static bool SameBytes(byte[] B1, params byte[] B2)
        {
            bool Result;
            Result = false;
            // The arrays are equal only when their lengths match and every byte matches. Two
            // nulls, or a null and an empty array, count as equal.
            if (((B1 != null ? B1.Length - 1 : -1)) == ((B2 != null ? B2.Length - 1 : -1)))
            {
                // The lengths already match here, so indexing B2 up to stop stays in range. A null
                // B1 gives stop = -1 and an empty loop.
                int stop = (B1 != null ? B1.Length - 1 : -1);
                for (int I = 0; I <= stop; I++)
                    if (B1[I] != B2[I]) return false;
                Result = true;
            };
            return Result;
        }
    }
}//Borland.Vcl
