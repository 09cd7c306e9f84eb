/*
 * Two attributes that each hold one value fixed at construction and expose it read-only:
 * MessageMethodAttribute tags a method with an integer message ID, which MethodTable reads to map
 * IDs to handler methods, and TUnitNameAttribute records a unit name on a class. Each carries a
 * nested ClassReference subclass whose constructor sets FInstanceTypeHandle to the attribute's
 * type handle and whose CreateInstance builds a new attribute from the same argument as the public
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
    [TUnitName("Borland.Delphi.System")]
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class MessageMethodAttribute : Attribute
    {
        /// <summary>
        /// The ID given to the constructor; MethodTable uses it as the hash key for the tagged
        /// method, so two methods of one class tagged with the same ID leave only one of them
        /// registered.
        /// </summary>
        internal int FID;

        public MessageMethodAttribute(int AID)
        {
            FID = AID;
        }

        [Browsable(false)]
        public int ID
        {
            get { return FID; }
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MessageMethodAttributeMetaclass : ClassReference
        {
            public static MessageMethodAttributeMetaclass Instance = new MessageMethodAttributeMetaclass();

            public MessageMethodAttributeMetaclass()
            {
                FInstanceTypeHandle = typeof(MessageMethodAttribute).TypeHandle;
            }

            public virtual object CreateInstance(int AID)
            {
                return new MessageMethodAttribute(AID);
            }
        }
    }

    /// <summary>
    /// Specifies the name of the Unit where a class or interface is defined
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TUnitNameAttribute : Attribute
    {
        internal string FUnitName;

        public TUnitNameAttribute(string AName)
        {
            FUnitName = AName;
        }

        [Browsable(false)]
        public string UnitName
        {
            get { return FUnitName; }
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class UnitNameAttributeMetaclass : ClassReference
        {
            public static UnitNameAttributeMetaclass Instance = new UnitNameAttributeMetaclass();

            public UnitNameAttributeMetaclass()
            {
                FInstanceTypeHandle = typeof(TUnitNameAttribute).TypeHandle;
            }

            public virtual object CreateInstance(string AName)
            {
                return new TUnitNameAttribute(AName);
            }
        }
    }
}
