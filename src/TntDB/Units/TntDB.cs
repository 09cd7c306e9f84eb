#pragma warning disable
namespace TntDB.Units
{
    using Borland.Vcl;

    public sealed class TntDB
    {
        /// <summary>
        /// Swaps a standard field class for its Tnt class, whose SetAsString parses dates and
        /// times with the Tnt routines and whose wide string reads Currency text as a float.
        /// Classes without a Tnt counterpart come back unchanged.
        /// </summary>
        public static TField.TFieldClass GetTntFieldClass(TField.TFieldClass FieldClass)
        {
            if (object.Equals(FieldClass, TWideStringField._Class.Create))
                return global::TntDB.TTntWideStringField.WideStringFieldClassRef.Instance;
            else if (object.Equals(FieldClass, TDateTimeField._Class.Create))
                return global::TntDB.TTntDateTimeField.DateTimeFieldClassRef.Instance;
            else if (object.Equals(FieldClass, TDateField._Class.Create))
                return global::TntDB.TTntDateField.DateFieldClassRef.Instance;
            else if (object.Equals(FieldClass, TTimeField._Class.Create))
                return global::TntDB.TTntTimeField.TimeFieldClassRef.Instance;
            else
                return FieldClass;
        }
    }
}
