/*
 * Checks that Client's marshalled structs have the exact byte layouts the game server expects, and
 * that Client's frame masking round-trips. The layout tests compare field offsets, total sizes,
 * MarshalAs array lengths and raw marshalled bytes. The frame tests build a client_buffer, mask it
 * with Encrypt_ClintBF, and either check each byte or feed it back through the private decrypt
 * methods via reflection.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using Xunit;

namespace Casino.Tests;

// The game server's wire layouts of Client's structs, and the frame masking of Client.
public class WireStructTests
{
    [Theory]
    [InlineData(typeof(Client.sheader), 20, "chdr@0 srv_trno@12 send_count@16")]
    [InlineData(typeof(Client.sale_header), 12, "oletid@0 date@4 isavail@8 istimer@9 ndetl@10")]
    [InlineData(typeof(Client.sale_details3), 8, "nballs@0 qty@4")]
    [InlineData(typeof(Client.sale_details4), 4, "no1@0")]
    [InlineData(typeof(Client.sale_details5), 16, "slno@0 no@4 qty@12")]
    [InlineData(typeof(Client.sale_result_header), 16, "ndetl@0 date@2 tranamt@8")]
    [InlineData(typeof(Client.sale_result_header1), 14, "lt_code@0 dr_time@5 sale_ndetl@12")]
    [InlineData(typeof(Client.sale_result_detail), 28, "qty@0 match_pattern@4 slno@8 fno@12 ndetl@20 srv_trno@24")]
    [InlineData(typeof(Client.sale_result_detail2), 4, "slno@0")]
    [InlineData(typeof(Client.ser_drresult_dtls), 14, "slno@0 prize_no@4 res_no@6 t_no@10")]
    public void Struct_HasTheWireLayout(Type type, int size, string offsets)
    {
        // Joins each public field's name with its marshalled offset. For sheader, the 12-byte chdr
        // at 0 puts srv_trno at 12 and send_count at 16, for 20 bytes in all.
        string actual = string.Join(" ", type.GetFields().Select(f => f.Name + "@" + Marshal.OffsetOf(type, f.Name)));
        Assert.Equal(offsets, actual);
        Assert.Equal(size, Marshal.SizeOf(type));
    }

    [Fact]
    public void Records_MarshalAsSubmitDataFillsThem()
    {
        // Client.Submit.cs fills each array with exactly as many bytes as it sends.
        var det4 = new Client.sale_details4 { no1 = Encoding.ASCII.GetBytes("07  ") };
        var det5 = new Client.sale_details5 { slno = Encoding.ASCII.GetBytes("    "), no = Encoding.ASCII.GetBytes("  $$$$$$"), qty = 1 };
        // Expected bytes: oletid 7 → 7,0,0,0; date 13,12 and year 2026 = 0x07EA little-endian →
        // 0xEA,0x07; isavail and istimer 0; ndetl 2 at offset 10 → 2,0; 12 bytes.
        var sale = new Client.sale_header { oletid = 7, date = Bytes(new Globals.b_date { day = 13, month = 12, year = 2026 }), ndetl = 2 };

        Assert.Equal("07  ", Encoding.ASCII.GetString(Bytes(det4)));
        // det5 is slno's 4 spaces, then no's 8 bytes at offset 4, then qty 1 as a little-endian
        // int at 12.
        Assert.Equal(Encoding.ASCII.GetBytes("      $$$$$$").Concat(new byte[] { 1, 0, 0, 0 }), Bytes(det5));
        Assert.Equal(new byte[] { 7, 0, 0, 0, 13, 12, 0xEA, 0x07, 0, 0, 2, 0 }, Bytes(sale));
    }

    [Fact]
    public void CopiedFields_HaveEqualSizes()
    {
        // BroadcastResultHandler copies these four fields into Globals.DrawResultList entries,
        // and SubmitDataResponseHandler reads the reply's date as a Globals.b_date.
        foreach (string name in new[] { "slno", "prize_no", "res_no", "t_no" })
            Assert.Equal(SizeConst(typeof(Globals.krdb_getResults), name), SizeConst(typeof(Client.ser_drresult_dtls), name));
        // Any mismatch here would make a copied array or the reinterpreted date the wrong length.
        Assert.Equal(Marshal.SizeOf<Globals.b_date>(), SizeConst(typeof(Client.sale_result_header), "date"));
    }

    [Fact]
    public void RequestFrame_IsHeaderAndPayloadPlusTimeStampBytes()
    {
        Client client = new GameObject("Client").AddComponent<Client>();
        int ts = 0x11F0C3A7;
        byte[] t = BitConverter.GetBytes(ts);
        byte[] payload = { 0x01, 0x80, 0xFF };
        var cltbf = new Client.client_buffer { buffer = payload };
        cltbf.chdr.encrypt = ts;
        cltbf.chdr.tran_type = 128;
        cltbf.chdr.data_size = (ushort)payload.Length;

        byte[] wire = client.Encrypt_ClintBF(cltbf);

        // Each header byte is the plain byte plus timestamp byte i%4, wrapping at 256. For
        // example, tran_type's low byte 128 + 0xA7 = 0x127 → 0x27.
        byte[] h = { 128, 0, 3, 0, 0 };   // tran_type, data_size, iscontinue; bytes 5-7 are padding
        for (int i = 0; i < h.Length; i++)
            Assert.Equal((byte)(h[i] + t[i % 4]), wire[i]);
        // Bytes 8–11 carry the timestamp unmasked, and the payload from byte 12 is masked the same
        // way with k%4.
        Assert.Equal(t, wire.Skip(8).Take(4));
        for (int k = 0; k < payload.Length; k++)
            Assert.Equal((byte)(payload[k] + t[k % 4]), wire[12 + k]);
    }

    [Fact]
    public void ReplyFrame_DecryptsWhatTheMaskingRuleEncrypts()
    {
        Client client = new GameObject("Client").AddComponent<Client>();
        byte[] payload = { 0xA7, 0x00, 0xFF, 0x42, 0xC3 };
        var cltbf = new Client.client_buffer { buffer = payload };
        cltbf.chdr.encrypt = 0x11F0C3A7;
        cltbf.chdr.tran_type = 220;
        cltbf.chdr.data_size = (ushort)payload.Length;
        byte[] masked = client.Encrypt_ClintBF(cltbf);
        // A reply frame: the masked header, srv_trno and send_count in the clear, then the masked payload.
        byte[] frame = masked.Take(12).Concat(BitConverter.GetBytes(-5)).Concat(BitConverter.GetBytes(1)).ToArray();

        // The 20-byte frame fills sheader exactly: a 12-byte masked chdr, then -5 and 1 as plain
        // ints.
        Client.sheader reply = Client.ByteArrayToStructure<Client.sheader>(frame);
        object[] args = { reply.chdr };
        // The header is decrypted through the args array, and its value is read back from args[0]
        // after the call. Decrypt_DataBuffer gets that header with the masked payload, and only
        // the first payload.Length bytes of its result are compared.
        Invoke(client, "Decrypt_ClientHeader", args);
        var chdr = (Client.cheader)args[0];
        byte[] data = (byte[])Invoke(client, "Decrypt_DataBuffer", chdr, masked.Skip(12).Take(payload.Length).ToArray());

        Assert.Equal((ushort)220, chdr.tran_type);
        Assert.Equal((ushort)payload.Length, chdr.data_size);
        Assert.Equal(-5, reply.srv_trno);
        Assert.Equal(1, reply.send_count);
        Assert.Equal(payload, data.Take(payload.Length));
    }

    static byte[] Bytes(object record)
    {
        byte[] bytes = new byte[Marshal.SizeOf(record)];
        IntPtr ptr = Marshal.AllocHGlobal(bytes.Length);
        // The buffer is freshly allocated, so there is no old structure for StructureToPtr to free
        // (false).
        Marshal.StructureToPtr(record, ptr, false);
        Marshal.Copy(ptr, bytes, 0, bytes.Length);
        Marshal.FreeHGlobal(ptr);
        return bytes;
    }

    /// <summary>
    /// Throws if the field has no MarshalAs attribute, so this applies only to fixed-length array
    /// fields.
    /// </summary>
    static int SizeConst(Type type, string field) => type.GetField(field).GetCustomAttribute<MarshalAsAttribute>().SizeConst;

    /// <summary>
    /// Finds a private instance method by name; for ref parameters, reflection writes the updated
    /// values back into args.
    /// </summary>
    static object Invoke(Client client, string method, params object[] args) =>
        typeof(Client).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(client, args);
}
