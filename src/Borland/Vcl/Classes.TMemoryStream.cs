/*
 * A growable in-memory stream over the byte array FMemory, using the size FSize and the position
 * FPosition from TCustomMemoryStream. Capacity is the array length and is kept separate from the
 * logical size. Every capacity change goes through the virtual Realloc, which rounds the request
 * up to a multiple of 8192 bytes and copies the old contents into a new array. Write grows both
 * size and capacity when it runs past the end. SetSize resizes and pulls back a position that
 * would fall beyond the new end. LoadFromStream and LoadFromFile replace the contents with an
 * entire source stream.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.Classes")]
    public class TMemoryStream : TCustomMemoryStream
    {
        internal int GetCapacity()
        {
            return ((FMemory != null) ? FMemory.Length : 0);
        }

        internal void SetCapacity(int NewCapacity)
        {
            // Realloc writes the rounded capacity back only into this local parameter, while the
            // returned array becomes FMemory.
            FMemory = this.Realloc(ref NewCapacity);
        }

        protected internal virtual byte[] Realloc(ref int NewCapacity)
        {
            // Rounds up to a multiple of 8192, so 100 becomes 8192 and 8193 becomes 16384.
            // Rounding is skipped when the request equals FSize or is not positive, so those keep
            // their exact length.
            if ((NewCapacity > 0) && (NewCapacity != FSize))
            {
                NewCapacity = (NewCapacity + 0x1fff) & -8192;
            }
            byte[] buffer = FMemory;
            // When the length already matches, the same array is returned and nothing is copied.
            if (NewCapacity != ((buffer != null) ? buffer.Length : 0))
            {
                int length;
                byte[] destinationArray;
                byte[] buffer4 = buffer;
                int num = NewCapacity;
                byte[] array = buffer4;
                int index = num;
                // A negative request yields an empty array rather than failing.
                if (num < 0)
                {
                    index = 0;
                }
                buffer = destinationArray = new byte[index];
                if ((num > 0) && (array != null))
                {
                    length = array.Length;
                    // Copies the smaller of the old length and the new length, so shrinking
                    // truncates the contents.
                    if (length > num)
                    {
                        length = num;
                    }
                    if (length > 0)
                    {
                        Array.Copy(array, destinationArray, length);
                    }
                }
            }
            return buffer;
        }

        protected internal int Capacity
        {
            get
            {
                return this.GetCapacity();
            }
            set
            {
                this.SetCapacity(value);
            }
        }

        public void Clear()
        {
            // A capacity of 0 is not rounded, so the buffer becomes empty before the size and the
            // position are reset.
            SetCapacity(0);
            FSize = 0;
            FPosition = 0;
        }

        public void LoadFromStream(TStream Stream)
        {
            int num;
            // Rewinds the source so the whole stream is copied whatever its current position. The
            // size is narrowed to int.
            Stream.Position = 0;
            num = (int)Stream.Size;
            SetSize(num);
            if (num != 0)
            {
                Stream.ReadBuffer(FMemory, num);
            }
        }

        public void LoadFromFile([In] string FileName)
        {
            // A Mode of 0x20 opens an existing file with read access and lets others read it. The
            // finally block frees the stream even if loading throws.
            TStream Stream = new TFileStream(FileName, 0x20);
            try
            {
                LoadFromStream(Stream);
            }
            finally
            {
                Stream.Free();
            }
        }

        protected internal override void SetSize(long NewSize)
        {
            int num;
            // The old position is saved first, and if it lies beyond the new size the stream seeks
            // 0 bytes from the end.
            num = (int)this.FPosition;
            this.SetCapacity((int)NewSize);
            this.FSize = NewSize;
            if (num > NewSize)
            {
                this.Seek(0L, TSeekOrigin.soEnd);
            }
        }

        public override int Write([In] byte[] Buffer, int Offset, int Count)
        {
            int num2;
            // A negative position or count writes nothing and returns 0. So does an end position
            // that is not positive, such as writing 0 bytes at position 0.
            if ((FPosition >= 0L) && (Count >= 0))
            {
                num2 = (int)(FPosition + Count);
                if (num2 > 0)
                {
                    // This local shadows the field and holds the Memory property.
                    byte[] FMemory;
                    // Grows FSize, and reallocates only when the array is too short. For example,
                    // 10 bytes written into an empty stream give SetCapacity(10), which Realloc
                    // rounds to 8192, then FSize 10 and FPosition 10. Later small writes reuse the
                    // spare room.
                    if (num2 > this.FSize)
                    {
                        int length;
                        length = num2;
                        FMemory = Memory;
                        if (length > ((FMemory != null) ? FMemory.Length : 0))
                        {
                            this.SetCapacity(num2);
                        }
                        this.FSize = num2;
                    }
                    Array.Copy(Buffer, Offset, Memory, this.FPosition, Count);
                    this.FPosition = num2;
                    return Count;
                }
            }
            return 0;
        }

        static TMemoryStream()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        public TMemoryStream()
        {
        }

        [ComVisible(false), CLSCompliant(false)]
        public class MemoryStreamFactory : TCustomMemoryStream.CustomMemoryStreamFactory
        {
            public static MemoryStreamFactory Instance;

            public MemoryStreamFactory()
            {
                FInstanceTypeHandle = typeof(TMemoryStream).TypeHandle;
                FClassParent = TCustomMemoryStream.CustomMemoryStreamFactory.Instance;
            }

            public virtual object Create()
            {
                return new TMemoryStream();
            }

            static MemoryStreamFactory()
            {
                Instance = new TMemoryStream.MemoryStreamFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMemoryStream).TypeHandle);
            }
        }
    }
}
