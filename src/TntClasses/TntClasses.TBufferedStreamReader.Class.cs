/*
 * Metaclass object for TBufferedStreamReader. It records the instance type, links to TStream's
 * metaclass as its parent, and its virtual Create builds a reader over a stream. The static
 * constructor makes the shared Instance and then runs TBufferedStreamReader's own static
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using TntSysUtils;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace TntClasses
{
  public partial class TBufferedStreamReader : TStream
  {
    [CLSCompliant(false), ComVisible(false)]
    public class MetaTBufferedStreamReader : TStream.MetaTStream
    {
      public static MetaTBufferedStreamReader Instance;

      public MetaTBufferedStreamReader()
      {
        FInstanceTypeHandle = typeof(TBufferedStreamReader).TypeHandle;
        FClassParent = TStream.MetaTStream.Instance;
      }

      static MetaTBufferedStreamReader()
      {
        Instance = new MetaTBufferedStreamReader();
        RuntimeHelpers.RunClassConstructor(typeof(TBufferedStreamReader).TypeHandle);
      }

      /// <summary>
      /// BufferSize defaults to 1024 bytes per cached block.
      /// </summary>
      public virtual object Create(TStream Stream, [DefaultParameterValue(1024)] int BufferSize)
      {
        var result = new TBufferedStreamReader(Stream, BufferSize);
        return result;
      }
    }
  }
}
