/*
 * In-process tests of library classes: an integer list and a generic list, a registry wrapper,
 * Windows language-id helpers, a buffered read-only stream reader and a fixed-size byte buffer.
 * Each test takes one object through a sequence of calls and checks its state after each step, so
 * the order of calls within a test matters.
 */
using System;
using System.Text;
using Borland.Vcl;
using DBByteBuffer;
using TntClasses;
using TntLXClasses;
using TntLXRegistry;
using TntSysUtils;
using Xunit;
using TntWindowsUnit = TntWindows.Units.TntWindows;

namespace TelraDor.Tests
{
    /// <summary>
    /// The app units' library classes that the commands do not reach, each used as its callers
    /// would: lists, registry, language ids, buffered stream reader and byte buffer.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Comparer for CustomSort that swaps its operands to sort in descending order. The items
        /// are unboxed, so it only fits lists of int.
        /// </summary>
        private static int Descending(object Item1, object Item2)
        {
            return ((int)Item2).CompareTo((int)Item1);
        }

        [Fact]
        public void IntegerListEditsSortsAndRoundTripsCommaText()
        {
            TTntIntegerList List = new TTntIntegerList();
            List.Add(5);
            List.Add(1);
            List.Add(3);
            // The list goes from 5,1,3 to 9,5,1,3 after inserting at the front.
            List.Insert(0, 9);
            Assert.Equal("9,5,1,3", List.CommaText);
            // Delete(1) drops the 5, giving 9,1,3; Exchange then swaps the two ends, giving 3,1,9.
            List.Delete(1);
            List.Exchange(0, 2);
            Assert.Equal("3,1,9", List.CommaText);
            // Move takes the item at index 0 out and puts it at index 2, so 3,1,9 becomes 1,9,3.
            List.Move(0, 2);
            Assert.Equal("1,9,3", List.CommaText);
            List.CustomSort(Descending);
            Assert.Equal("9,3,1", List.CommaText);
            // IndexOf returns the zero-based position, or -1 when the value is absent.
            Assert.Equal(1, List.IndexOf(3));
            Assert.Equal(-1, List.IndexOf(7));

            TTntIntegerList Copy = new TTntIntegerList();
            // Setting CommaText parses the text back into integers, and Equals holds for a list
            // with the same items.
            Copy.CommaText = List.CommaText;
            Assert.True(Copy.Equals(List));
            Assert.Equal(new[] { 9, 3, 1 }, Copy.ToArray());

            int[] Saved = null;
            // SaveToArray fills a null array through the ref parameter.
            Copy.SaveToArray(ref Saved);
            Assert.Equal(new[] { 9, 3, 1 }, Saved);
            Copy.LoadFromArray(new[] { 4, 2 });
            Assert.Equal("4,2", Copy.CommaText);
            Assert.False(Copy.Equals(List));

            // Turning Sorted on sorts the existing items in place; Add then returns the insertion
            // index, which is 1 for a 3 placed between 2 and 4.
            Copy.Sorted = true;
            Assert.Equal("2,4", Copy.CommaText);
            Assert.Equal(1, Copy.Add(3));
            // A sorted list refuses position-based Insert and Exchange, each with a different
            // error type.
            Assert.Throws<ETntGeneralError>(() => Copy.Insert(0, 1));
            Assert.Throws<ETntInternalError>(() => Copy.Exchange(0, 1));
        }

        [Fact]
        public void GenericListFindsAndComparesArrays()
        {
            TTntList<string> List = new TTntList<string>();
            List.Sorted = true;
            // Sorted is set before adding, so the array goes in already sorted.
            List.AddArray(new[] { "pear", "apple", "fig" }, true);
            Assert.Equal(new[] { "apple", "fig", "pear" }, List.ToArray());
            int Index;
            Assert.True(List.Find("fig", out Index));
            Assert.Equal(1, Index);
            // On a miss, Find returns false with Index at the insertion point: kiwi would go
            // between fig and pear, at 2.
            Assert.False(List.Find("kiwi", out Index));
            Assert.Equal(2, Index);
            Assert.Equal("pear", List.Last());

            // The repeated 3 does not make the arrays differ, but a different value does.
            Assert.True(TTntList<int>.SameArraysWhenSorted(TTntList<int>.ListClassRef.Instance, new[] { 3, 1, 3 }, new[] { 1, 3 }));
            Assert.False(TTntList<int>.SameArraysWhenSorted(TTntList<int>.ListClassRef.Instance, new[] { 1, 2 }, new[] { 1, 3 }));
        }

        [Fact]
        public void RegistryReadsStoredValuesOrDefaults()
        {
            // Each Read...Def call returns the stored value, or its default when the name is
            // missing.
            TTntRegistryLX Reg = new TTntRegistryLX();
            Reg.GotoKey("Software\\TelraDorTests\\Library", true);
            Reg.WriteString("Name", "Telra");
            Reg.WriteInteger("Count", 7);
            Reg.WriteBool("Flag", true);
            Reg.WriteFloat("Ratio", 2.5);
            Assert.Equal("Telra", Reg.ReadStringDef("Name", "none"));
            Assert.Equal("none", Reg.ReadStringDef("Missing", "none"));
            Assert.Equal(7, Reg.ReadIntegerDef("Count", -1));
            Assert.Equal(-1, Reg.ReadIntegerDef("Missing", -1));
            Assert.True(Reg.ReadBoolDef("Flag", false));
            Assert.True(Reg.ReadBoolDef("Missing", true));
            Assert.Equal(2.5, Reg.ReadFloatDef("Ratio", 0));
            Assert.Equal(1.5, Reg.ReadFloatDef("Missing", 1.5));

            // Child does not exist until Descend with true makes it. Ascend returns to the parent,
            // where Inner is not visible but Name still is.
            Assert.False(Reg.CanDescend("Child"));
            Reg.Descend("Child", true);
            Reg.WriteString("Inner", "x");
            Reg.Ascend();
            Assert.True(Reg.CanDescend("Child"));
            Assert.Equal("Telra", Reg.ReadStringDef("Name", "none"));
            Assert.Equal("none", Reg.ReadStringDef("Inner", "none"));
            Reg.Free();

            // The %NAME% part of the path is expanded from the environment variable set just
            // above.
            Environment.SetEnvironmentVariable("TELRADOR_TEST_DIR", "/tmp/telra");
            Assert.Equal("/tmp/telra/help", TntLXRegistry.Units.TntLXRegistry.GetExpandedPathFromReg("%TELRADOR_TEST_DIR%/help"));
        }

        [Fact]
        public void LanguageIdsPackAndUnpack()
        {
            // A LANGID puts the sublanguage 10 bits up: 1<<10 | 9 = 1033. An LCID puts the sort id
            // 16 bits up: 1<<16 | 1033 = 0x10409.
            Assert.Equal((ushort)1033, TntWindowsUnit.MAKELANGID(9, 1));
            Assert.Equal(1033u, TntWindowsUnit.MAKELCID(1033, 0));
            Assert.Equal(0x10409u, TntWindowsUnit.MAKELCID(1033, 1));
            // PRIMARYLANGID keeps the low 10 bits: 1033 & 0x3FF = 9. The neutral id is the primary
            // id with sublanguage 0, so 2055 = 2<<10 | 7 gives 7.
            Assert.Equal((ushort)9, TntWindowsUnit.PRIMARYLANGID(1033));
            Assert.Equal((ushort)9, TntWindowsUnit.GetNeutralLangID(1033));
            Assert.Equal((ushort)7, TntWindowsUnit.GetNeutralLangID(2055));
            // Sublanguage 64 does not fit in six bits, and the call throws.
            Assert.ThrowsAny<Exception>(() => TntWindowsUnit.MAKELANGID(9, 64));
        }

        [Fact]
        public void BufferedStreamReaderReadsAcrossBuffersAndSeeks()
        {
            // Bytes 1 to 10 are read through a 4-byte buffer, so the reads cross buffer refills.
            byte[] Data = new byte[10];
            for (int I = 0; I < Data.Length; I++)
                Data[I] = (byte)(I + 1);
            TMemoryStream Stream = new TMemoryStream();
            Stream.Write(Data, 0, Data.Length);
            TBufferedStreamReader Reader = new TBufferedStreamReader(Stream, 4);

            byte[] Buffer = new byte[10];
            // Three bytes come from the first fill and the next six span further fills; asking for
            // 5 bytes with one left returns 1.
            Assert.Equal(3, Reader.Read(ref Buffer, 0, 3));
            Assert.Equal(new byte[] { 1, 2, 3 }, Buffer[..3]);
            Assert.Equal(6, Reader.Read(ref Buffer, 0, 6));
            Assert.Equal(new byte[] { 4, 5, 6, 7, 8, 9 }, Buffer[..6]);
            Assert.Equal(1, Reader.Read(ref Buffer, 0, 5));
            Assert.Equal(10, Buffer[0]);

            // Seek returns the new position: 2; then 4+1=5 after reading two bytes; then 10-2=8
            // from the end, where only two bytes remain.
            Assert.Equal(2L, Reader.Seek(2, TSeekOrigin.soBeginning));
            Assert.Equal(2, Reader.Read(ref Buffer, 0, 2));
            Assert.Equal(new byte[] { 3, 4 }, Buffer[..2]);
            Assert.Equal(5L, Reader.Seek(1, TSeekOrigin.soCurrent));
            Assert.Equal(1, Reader.Read(ref Buffer, 0, 1));
            Assert.Equal(6, Buffer[0]);
            Assert.Equal(8L, Reader.Seek(-2, TSeekOrigin.soEnd));
            Assert.Equal(2, Reader.Read(ref Buffer, 0, 4));
            Assert.Equal(new byte[] { 9, 10 }, Buffer[..2]);

            // The reader is read-only, so Write and SetSize throw.
            Assert.Throws<ETntInternalError>(() => Reader.Write(Data, 0, 1));
            Assert.Throws<ETntInternalError>(() => Reader.SetSize(0));
        }

        [Fact]
        public void ByteBufferHoldsAppendedAndSetBytes()
        {
            // A buffer built from bytes holds exactly those bytes.
            TDBByteBuffer Buffer = new TDBByteBuffer(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, Buffer.GetBytes());

            // A size-4 buffer starts zero-filled. Append writes after the bytes appended so far:
            // ab goes at 0 and 1, and 7 goes at 2.
            Buffer = new TDBByteBuffer(4);
            Buffer.Append("ab");
            Assert.Equal(new byte[] { (byte)'a', (byte)'b', 0, 0 }, Buffer.GetBytes());
            Buffer.Append(new byte[] { 7 });
            Assert.Equal(new byte[] { (byte)'a', (byte)'b', 7, 0 }, Buffer.GetBytes());
            // Eight characters do not fit in the one byte left, so Append throws ERangeError.
            Assert.Throws<Borland.Delphi.ERangeError>(() => Buffer.Append("too long"));

            // SetString and SetBytes replace the contents, and the length follows the new data
            // instead of the earlier size of 4.
            Buffer.SetString("xyz");
            Assert.Equal(Encoding.ASCII.GetBytes("xyz"), Buffer.GetBytes());
            Buffer.SetBytes(new byte[] { 5, 6 });
            Assert.Equal(new byte[] { 5, 6 }, Buffer.GetBytes());
        }
    }
}
