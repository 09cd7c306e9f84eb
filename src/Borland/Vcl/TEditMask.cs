/*
 * Marks edit-mask values as a distinct type implemented as string.
 */
using System;
using Borland.Delphi;

namespace Borland.Vcl {
  [TAlias(typeof(string))]
  public class TEditMask : TUniqueTypeModifier {
    public static Type GetImplType()
    {
      return typeof(string);
    }
  }
}
