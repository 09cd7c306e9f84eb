/*
 * Reads a wrapped stream through one cached block, keeping its own position apart from the
 * stream's. Read and Seek work on FVirtualPosition alone, and the wrapped stream is repositioned
 * only when Read needs bytes the cache lacks. Writing or resizing raises ETntInternalError.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using TntSysUtils;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace TntClasses
{
  [TUnitName("TntClasses")]
  public partial class TBufferedStreamReader : TStream
  {
    static TBufferedStreamReader() => RuntimeHelpers.RunClassConstructor(typeof(global::TntClasses.Units.TntClasses).TypeHandle);

    /// <summary>
    /// If the read fails, the start is reset to -FBufferSize so Read treats the cache as empty, and
    /// the exception is then rethrown.
    /// </summary>
    internal void UpdateBufferFromPosition(long StartPos)
    {
      try
      {
        FStream.Position = StartPos;
        FStream.Read(ref FBuffer, FBufferSize);
        FBufferStartPosition = StartPos;
      }

      catch
      {
        FBufferStartPosition = checked(0 - FBufferSize);
        throw;
      }
    }

    protected internal override void SetSize(long NewSize) => throw new ETntInternalError("Internal Error: class can not write.");

    public TBufferedStreamReader(TStream Stream, [DefaultParameterValue(1024)] int BufferSize)
    {
      FStream = Stream;
      // The size is read only once, so Read stops at this length even if the stream grows later.
      FStreamSize = Stream.Size;
      FBufferSize = BufferSize;
      FBuffer = new byte[BufferSize < 0 ? 0 : BufferSize];
      // A start of -FBufferSize marks the cache as empty, because for any position of 0 or more
      // the cached range ends at or before 0.
      FBufferStartPosition = checked(0 - FBufferSize);
      FVirtualPosition = 0L;
    }

    /// <summary>
    /// Data lands in Buffer starting at index Offset. Each read copies first from the
    /// cache, then reads whole blocks straight from the stream, and finally refills the cache for
    /// the leftover bytes.
    /// </summary>
    public override int Read(ref byte[] Buffer, int Offset, int Count)
    {
      int Result;
      if (FVirtualPosition >= 0L && Count >= 0)
      {
        // Bytes left before the cached end of stream, limited to Count so it fits in an int.
        long Available = checked(FStreamSize - FVirtualPosition);
        if (Available > Count) Available = Count;
        if ((int)Available != Available) throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
        Result = (int)Available;
        if (Result > 0)
        {
          if (Result > Count) Result = Count;
          int R = Result;
          // This counts the cached bytes ahead of the position. With 1024-byte blocks starting at
          // 1024 and a position of 1500, it is 548. At a position of 900, the result of 1148
          // exceeds FBufferSize, so P drops to 0.
          long InBuffer = checked(FBufferStartPosition + FBufferSize - FVirtualPosition);
          if ((int)InBuffer != InBuffer) throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
          int P = (int)InBuffer;
          if (P < 0 || P > FBufferSize) P = 0;
          P = Math.Min(P, Result);
          if (P > 0)
          {
            Array.Copy(FBuffer, checked(FVirtualPosition - FBufferStartPosition), Buffer, (long)Offset, P);
            R = checked(R - P);
          }

          if (R > 0)
          {
            // This rounds the remaining count down to whole blocks. For example, R = 2500 reads
            // 2048 bytes directly and leaves 452 for the cache refill.
            int PreBufferSize = checked(R / FBufferSize * FBufferSize);
            FStream.Position = checked(FVirtualPosition + P);
            FStream.Read(ref Buffer, checked(Offset + P), PreBufferSize);
            R = checked(R - PreBufferSize);
            if (R > 0)
            {
              // The refill starts where the direct read stopped, so the leftover bytes are the
              // first R bytes of the new block.
              UpdateBufferFromPosition(FStream.Position);
              Array.Copy(FBuffer, 0, Buffer, checked(Offset + P + PreBufferSize), R);
            }
          }

          FVirtualPosition = checked(FVirtualPosition + Result);
        }

        else Result = 0;
      }

      else Result = 0;
      return Result;
    }

    public override int Write([In] byte[] Buffer, int Offset, int Count) => throw new ETntInternalError("Internal Error: class can not write.");

    /// <summary>
    /// Positions are not bounds-checked. A negative position, or one at or past FStreamSize, makes
    /// Read return 0.
    /// </summary>
    public override long Seek([In] long Offset, TSeekOrigin Origin)
    {
      switch (Origin)
      {
        case TSeekOrigin.soBeginning:
          FVirtualPosition = Offset;
          break;
        case TSeekOrigin.soCurrent:
          FVirtualPosition = checked(FVirtualPosition + Offset);
          break;
        case TSeekOrigin.soEnd:
          FVirtualPosition = checked(FStreamSize + Offset);
          break;
      }

      return FVirtualPosition;
    }
  }
}
