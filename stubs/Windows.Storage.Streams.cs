// Stand-in for the Windows Runtime API Windows.Storage.Streams, which this machine lacks:
// the byte buffers that carry NFC messages, doing the real byte work.
using System;
using System.IO;

namespace Windows.Storage.Streams
{
    /// <summary>
    /// This interface has no members, unlike the Windows Runtime IBuffer, which has Capacity and
    /// Length.
    /// </summary>
    public interface IBuffer
    {
    }

    internal class ByteBuffer : IBuffer
    {
        internal readonly byte[] Bytes;

        internal ByteBuffer(byte[] bytes)
        {
            Bytes = bytes;
        }
    }

    public enum ByteOrder
    {
        LittleEndian,
        BigEndian
    }

    public sealed class DataWriter : IDisposable
    {
        private MemoryStream stream = new MemoryStream();

        public ByteOrder ByteOrder { get; set; }

        public void WriteBytes(byte[] value)
        {
            stream.Write(value, 0, value.Length);
        }

        public IBuffer DetachBuffer()
        {
            var buffer = new ByteBuffer(stream.ToArray());
            stream = new MemoryStream();
            return buffer;
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    public sealed class DataReader : IDisposable
    {
        private readonly byte[] bytes;
        private int position;

        private DataReader(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader(((ByteBuffer)buffer).Bytes);
        }

        public uint UnconsumedBufferLength
        {
            get { return (uint)(bytes.Length - position); }
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(bytes, position, value, 0, value.Length);
            position += value.Length;
        }

        public void Dispose()
        {
        }
    }
}
