using System;
using System.Collections.Generic;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// The compiler's output buffer: a growable list of bytes that the tokenizers append to.
    /// Numbers are written little-endian, a token or a byte is one byte, a double is its 8-byte
    /// IEEE form, a runtime ID is its 32-bit raw value, and a string is its characters, one byte
    /// each (Latin-1, '?' for others), followed by a 0 byte.
    /// </summary>
    public class CLantalorStack : List<byte>
    {
        private int _startCount;

        public new void Add(byte value) => base.Add(value);

        public void Add(Token token) => base.Add((byte)token);

        /// <summary>
        /// A byte token given as a number; only the low 8 bits are kept.
        /// </summary>
        public void Add(int value) => Add(unchecked((byte)value));

        public void Add(CLantalorStack stack) => AddRange(stack);

        public void AddByte(byte value) => Add(value);

        public void AddInt16(long value) => AddBytes(unchecked((ulong)value), 2);

        public void AddUInt16(long value) => AddBytes(unchecked((ulong)value), 2);

        public void AddInt32(long value) => AddBytes(unchecked((ulong)value), 4);

        public void AddUInt32(long value) => AddBytes(unchecked((ulong)value), 4);

        public void AddDouble(double value) => AddRange(BitConverter.GetBytes(value));

        public void AddRTID(CRTID rtid) => AddUInt32(rtid.RawValue);

        /// <summary>
        /// Writes the string's characters (one byte each, at most maxLength of them) and a 0 byte.
        /// </summary>
        public void AddString(string value, int maxLength = int.MaxValue)
        {
            value = value ?? "";
            if (value.Length > maxLength)
                value = value.Substring(0, maxLength);
            foreach (char c in value)
                Add(c <= 0xFF ? (byte)c : (byte)'?');
            Add((byte)0);
        }

        public void Push(Token token) => Add((byte)token);

        public void Push(byte value) => Add(value);

        /// <summary>
        /// A pushed number is a 32-bit value, as T_INT32 announces it.
        /// </summary>
        public void Push(int value) => AddInt32(value);

        /// <summary>
        /// Takes the last byte off the buffer and returns it.
        /// </summary>
        public byte Pop()
        {
            byte value = this[Count - 1];
            RemoveAt(Count - 1);
            return value;
        }

        public void Insert(int index, Token token) => Insert(index, (byte)token);

        /// <summary>
        /// Takes the last two bytes (one UInt16) off the buffer.
        /// </summary>
        public void RemoveUInt16() => RemoveRange(Count - 2, 2);

        /// <summary>
        /// Remembers the current length, so GetCountFromStart tells how many bytes were added since.
        /// </summary>
        public void SetStartCount() => _startCount = Count;

        public uint GetCountFromStart() => (uint)(Count - _startCount);

        private void AddBytes(ulong value, int size)
        {
            for (int i = 0; i < size; i++)
                Add((byte)(value >> (8 * i)));
        }
    }
}
