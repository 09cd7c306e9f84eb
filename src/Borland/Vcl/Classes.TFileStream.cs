/*
 * Opens a file as a CLR FileStream and keeps it in the wrapper's FHandle, translating a 16-bit
 * Mode into FileMode, FileAccess and FileShare. The low four bits choose the access and the next
 * four bits choose the sharing, while the whole value 0xFFFF means create. A separate constructor
 * wraps a Stream that is already open instead of opening a file. The nested factory mirrors the
 * constructors and chains to the stream-wrapper factory.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.Classes")]
    public class TFileStream : TCLRStreamWrapper
    {
        private string FFileName;

        public TFileStream([In] string AFileName, ushort Mode)
            : this(AFileName, Mode, 0) { }

        /// <summary>
        /// The base is given null, and FHandle is filled in below once the mode has been decoded.
        /// </summary>
        public TFileStream([In] string AFileName, ushort Mode, uint Rights)
            : base(null)
        {
            FileAccess rdWr;
            FileShare none;
            FileMode open;

            // 0xFFFF creates the file or truncates it, with read-write access. Its sharing still
            // comes from Mode & 240, which is 0xF0, and that value falls to the default of
            // FileShare.ReadWrite.
            if (Mode == 0xFFFF)
            {
                open = FileMode.Create;
                rdWr = FileAccess.ReadWrite;
            }
            else
            {
                open = FileMode.Open;
                // Every other mode opens an existing file. A low nibble of 1 gives write, 2 gives
                // read-write, and 0 or 3 to 15 give read.
                switch (Mode & 15)
                {
                    case 1:
                        rdWr = FileAccess.Write;
                        break;

                    case 2:
                        rdWr = FileAccess.ReadWrite;
                        break;

                    default:
                        rdWr = FileAccess.Read;
                        break;
                }
            }
            // Sharing bits: 0x10 is exclusive, 0x20 lets others read, 0x30 lets others write, and
            // 0x40 or any unlisted value lets others do both. For example, Mode 0x22 opens with
            // read-write access and lets others read.
            switch (Mode & 240)
            {
                case 0x20:
                    none = FileShare.Read;
                    break;

                case 0x30:
                    none = FileShare.Write;
                    break;

                case 0x40:
                    none = FileShare.ReadWrite;
                    break;

                case 0x10:
                    none = FileShare.None;
                    break;

                default:
                    none = FileShare.ReadWrite;
                    break;
            }
            // If the FileStream constructor throws, for example because FileMode.Open finds no
            // file, the exception propagates and FFileName is never set.
            FHandle = new FileStream(AFileName, open, rdWr, none);
            FFileName = AFileName;
        }

        [Browsable(false)]
        public string FileName
        {
            get { return FFileName; }
        }

        static TFileStream()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        [ComVisible(false), CLSCompliant(false)]
        public class FileStreamFactory : TCLRStreamWrapper.StreamWrapperFactory
        {
            public static FileStreamFactory Instance;

            public FileStreamFactory()
            {
                FInstanceTypeHandle = typeof(TFileStream).TypeHandle;
                FClassParent = TCLRStreamWrapper.StreamWrapperFactory.Instance;
            }

            public virtual object Create([In] string AFileName, ushort Mode)
            {
                return new TFileStream(AFileName, Mode);
            }

            public virtual object Create([In] string AFileName, ushort Mode, uint Rights)
            {
                return new TFileStream(AFileName, Mode, Rights);
            }

            public virtual object Create(Stream AHandle)
            {
                return new TFileStream(AHandle);
            }

            static FileStreamFactory()
            {
                Instance = new TFileStream.FileStreamFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFileStream).TypeHandle);
            }
        }

        /// <summary>
        /// Wraps a stream that is already open, so FileName stays null for objects built this way.
        /// </summary>
        public TFileStream(Stream AHandle)
            : base(AHandle) { }
    }
}
