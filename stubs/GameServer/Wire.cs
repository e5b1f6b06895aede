// Stand-in game server and KRDB server: the frame rule both sockets share, and marshalling of the project's wire
// structs. A frame is a 12-byte header (tran_type, len, iscontinue, time stamp); its first 8 bytes and the payload
// are added byte by byte to the time stamp's bytes, and the time stamp goes in the clear.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace StandIn
{
    static class Wire
    {
        public static byte[] ToBytes(object obj)
        {
            int len = Marshal.SizeOf(obj);
            byte[] arr = new byte[len];
            IntPtr ptr = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(obj, ptr, false);
            Marshal.Copy(ptr, arr, 0, len);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        public static T FromBytes<T>(byte[] buffer, int offset)
        {
            byte[] part = new byte[Marshal.SizeOf<T>()];
            Array.Copy(buffer, offset, part, 0, Math.Max(0, Math.Min(part.Length, buffer.Length - offset)));
            GCHandle handle = GCHandle.Alloc(part, GCHandleType.Pinned);
            T value = Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            handle.Free();
            return value;
        }

        public static int Size<T>()
        {
            return Marshal.SizeOf<T>();
        }

        /// <summary>
        /// Reads one client frame and removes the mask. False at the end of the stream.
        /// </summary>
        public static bool ReadFrame(Stream stream, out ushort tranType, out byte[] payload)
        {
            byte[] header = new byte[12];
            tranType = 0;
            payload = null;
            if (!ReadAll(stream, header))
                return false;
            for (int i = 0; i < 8; i++)
                header[i] = (byte)(header[i] - header[8 + i % 4]);
            tranType = BitConverter.ToUInt16(header, 0);
            payload = new byte[BitConverter.ToUInt16(header, 2)];
            if (!ReadAll(stream, payload))
                return false;
            for (int i = 0; i < payload.Length; i++)
                payload[i] = (byte)(payload[i] - header[8 + i % 4]);
            return true;
        }

        static bool ReadAll(Stream stream, byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0)
                    return false;
                done += n;
            }
            return true;
        }

        /// <summary>
        /// The game server's frame: Client.sheader (its cheader masked, srv_trno and send_count in the clear), then
        /// the masked payload.
        /// </summary>
        public static byte[] GameFrame(ushort tranType, int srvTrno, int sendCount, byte[] payload)
        {
            Client.sheader header = new Client.sheader();
            header.chdr.tran_type = tranType;
            header.chdr.data_size = (ushort)payload.Length;
            header.chdr.encrypt = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            header.srv_trno = srvTrno;
            header.send_count = sendCount;
            return Mask(ToBytes(header), payload);
        }

        /// <summary>
        /// The KRDB server's frame: KRDB.krdb_hdr masked, then the masked payload.
        /// </summary>
        public static byte[] KrdbFrame(ushort tranType, byte iscontinue, byte[] payload)
        {
            KRDB.krdb_hdr header = new KRDB.krdb_hdr();
            header.tran_type = tranType;
            header.len = (ushort)payload.Length;
            header.iscontinue = iscontinue;
            header.encrypt = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return Mask(ToBytes(header), payload);
        }

        static byte[] Mask(byte[] header, byte[] payload)
        {
            byte[] frame = new byte[header.Length + payload.Length];
            header.CopyTo(frame, 0);
            for (int i = 0; i < 8; i++)
                frame[i] = (byte)(header[i] + header[8 + i % 4]);
            for (int i = 0; i < payload.Length; i++)
                frame[header.Length + i] = (byte)(payload[i] + header[8 + i % 4]);
            return frame;
        }

        /// <summary>
        /// Text as a fixed-size byte field, cut or padded with pad.
        /// </summary>
        public static byte[] Pad(string text, int size, char pad)
        {
            byte[] field = new byte[size];
            for (int i = 0; i < size; i++)
                field[i] = (byte)(i < text.Length ? text[i] : pad);
            return field;
        }

        /// <summary>
        /// The client's password rule: each byte plus its index minus 31, a 0 sent as 0xE1.
        /// </summary>
        public static byte[] EncryptPassword(byte[] plain)
        {
            byte[] coded = new byte[plain.Length];
            for (int j = 0; j < plain.Length; j++)
                if ((coded[j] = (byte)(plain[j] + j - 31)) == 0)
                    coded[j] = 0xE1;
            return coded;
        }

        public static string DecryptPassword(byte[] coded)
        {
            StringBuilder plain = new StringBuilder();
            for (int j = 0; j < coded.Length; j++)
                plain.Append((char)(coded[j] == 0xE1 ? 31 - j : coded[j] - j + 31));
            return plain.ToString();
        }

        public static string Text(byte[] field)
        {
            return Encoding.ASCII.GetString(field);
        }
    }
}
