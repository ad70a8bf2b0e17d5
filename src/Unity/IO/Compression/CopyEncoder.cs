/*
 * Writes Deflate stored (uncompressed) blocks: a 3-bit header, byte alignment, a 16-bit length and
 * its one's complement, then the raw bytes taken from the input.
 */
using System;

namespace Unity.IO.Compression {
    internal class CopyEncoder {
        /// <summary>
        /// Room kept for the header byte and the four bytes of LEN and NLEN.
        /// </summary>
        private const int PaddingSize = 5;

        private const int MaxUncompressedBlockSize = 65536;

        public CopyEncoder() {
        }

        // get an uncompressed block
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal) {
            var bytesToCopy = 0;
            if (input != null) {
                bytesToCopy = Math.Min(input.Count,
                    output.FreeBytes - PaddingSize - output.BitsInBuffer); //Byte aligned, needs 5 buffer space 
                // Keeps each block at most 65536 - 5 = 65531 bytes, however much input or output
                // space there is.
                if (bytesToCopy > MaxUncompressedBlockSize - PaddingSize) {
                    bytesToCopy = MaxUncompressedBlockSize - PaddingSize;
                }
            }

            // The value 1 sets BFINAL with block type 00 (stored), and 0 leaves BFINAL clear. A
            // null input yields an empty block with LEN 0.
            if (isFinal) {
                output.WriteBits(3, 1);
            }
            else {
                output.WriteBits(3, 0);
            }

            output.FlushBits();
            WriteLenNLen((ushort) bytesToCopy, output);

            if (input != null && bytesToCopy > 0) {
                output.WriteBytes(input.Buffer, input.StartIndex, bytesToCopy);
                input.ConsumeBytes(bytesToCopy);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output) {
            output.WriteUInt16(len);
            ushort nlen = (ushort) ~len;
            output.WriteUInt16(nlen);
        }
    }
}
