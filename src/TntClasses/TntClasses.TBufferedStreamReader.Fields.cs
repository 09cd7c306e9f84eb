/*
 * The wrapped stream, its size read once at construction, the cached block, the block's start
 * offset, and the reader's own position.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace TntClasses
{
  public partial class TBufferedStreamReader : TStream
  {
    internal TStream FStream;
    internal long FStreamSize;
    internal byte[] FBuffer;
    internal int FBufferSize;
    internal long FBufferStartPosition;
    internal long FVirtualPosition;
  }
}
