/*
 * Metaclass object for TVarArrayList, linked to TList's metaclass as its parent; its Create
 * returns a new, empty list. The static constructor builds the shared Instance and then runs
 * TVarArrayList's own static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace TntLXDataSet
{
  public partial class TVarArrayList : TList
  {
    [ComVisible(false), CLSCompliant(false)]
    public class MetaTVarArrayList : TList.MetaTList
    {
      public static MetaTVarArrayList Instance;

      public MetaTVarArrayList()
      {
        FInstanceTypeHandle = typeof(TVarArrayList).TypeHandle;
        FClassParent = TList.MetaTList.Instance;
      }

      static MetaTVarArrayList()
      {
        Instance = new MetaTVarArrayList();
        RuntimeHelpers.RunClassConstructor(typeof(TVarArrayList).TypeHandle);
      }

      public virtual object Create()
      {
        var result = new TVarArrayList();
        return result;
      }
    }
  }
}
