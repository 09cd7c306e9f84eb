namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A TStream that reads, writes and seeks through a CLR System.IO.Stream (Handle). Freeing the
    /// wrapper closes that stream.
    /// </summary>
    [TUnitName("Borland.Vcl.Classes")]
    public class TCLRStreamWrapper : TStream, IDisposable
    {
        internal Stream FHandle;

        public TCLRStreamWrapper(Stream AHandle)
        {
            FHandle = AHandle;
        }

        protected internal override void SetSize(long NewSize)
        {
            FHandle.SetLength(NewSize);
        }

        public override int Read(ref byte[] Buffer, int Offset, int Count)
        {
            return FHandle.Read(Buffer, Offset, Count);
        }

        /// <summary>
        /// The CLR stream writes all Count bytes or throws, so the result is always Count.
        /// </summary>
        public override int Write([In] byte[] Buffer, int Offset, int Count)
        {
            FHandle.Write(Buffer, Offset, Count);
            return Count;
        }

        /// <summary>
        /// TSeekOrigin has the ordinals of SeekOrigin, so the origin is passed across as is.
        /// </summary>
        public override long Seek([In] long Offset, TSeekOrigin Origin)
        {
            return FHandle.Seek(Offset, (SeekOrigin)Origin);
        }

        /// <summary>
        /// Closes the wrapped stream; a file opened by TFileStream is released here.
        /// </summary>
        public virtual void Dispose()
        {
            if (FHandle != null)
            {
                FHandle.Close();
            }
        }

        [Browsable(false)]
        public Stream Handle
        {
            get { return FHandle; }
        }

        static TCLRStreamWrapper()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        [ComVisible(false), CLSCompliant(false)]
        public class StreamWrapperFactory : TStream.MetaTStream
        {
            public static new StreamWrapperFactory Instance;

            public StreamWrapperFactory()
            {
                FInstanceTypeHandle = typeof(TCLRStreamWrapper).TypeHandle;
                FClassParent = TStream.MetaTStream.Instance;
            }

            public virtual object Create(Stream AHandle)
            {
                return new TCLRStreamWrapper(AHandle);
            }

            static StreamWrapperFactory()
            {
                Instance = new TCLRStreamWrapper.StreamWrapperFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCLRStreamWrapper).TypeHandle);
            }
        }
    }

    /// <summary>
    /// A System.IO.Stream over a TStream, so a TStream can be handed to CLR code that wants a
    /// Stream. Closing it leaves the TStream open.
    /// </summary>
    [TUnitName("Borland.Vcl.Classes")]
    public class TStreamToCLRStream : Stream
    {
        internal TStream FStream;

        public TStreamToCLRStream(TStream AStream)
        {
            FStream = AStream;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { return FStream.Size; }
        }

        public override long Position
        {
            get { return FStream.Position; }
            set { FStream.Position = value; }
        }

        /// <summary>
        /// A TStream has no buffer of its own to flush.
        /// </summary>
        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return FStream.Read(ref buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            FStream.Write(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return FStream.Seek(offset, (TSeekOrigin)origin);
        }

        public override void SetLength(long value)
        {
            FStream.Size = value;
        }
    }
}
