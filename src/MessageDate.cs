using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// One message: command, sub-command and a body written in order with WriteDate and read back in
/// order with the Read methods. Integers are little-endian; a string is a fixed-width UTF-8 field,
/// zero-padded. On the wire: a 2-byte little-endian length of what follows, cmd, scmd, body.
/// </summary>
public class MessageDate
{
    public const int MaxLength = 65535;

    public byte MessageCmd;
    public byte MessageSCmd;

    private List<byte> body = new List<byte>();
    private int readPos;

    public MessageDate()
    {
    }

    public MessageDate(byte cmd, byte scmd)
    {
        MessageCmd = cmd;
        MessageSCmd = scmd;
    }

    public int Length
    {
        get { return body.Count; }
    }

    /// <summary>Bytes not read yet.</summary>
    public int Remaining
    {
        get { return body.Count - readPos; }
    }

    public void WriteDate(byte v)
    {
        body.Add(v);
    }

    public void WriteDate(int v)
    {
        WriteLE(v, 4);
    }

    public void WriteDate(long v)
    {
        WriteLE(v, 8);
    }

    /// <summary>A len-byte UTF-8 field: zero-padded, or cut at the last whole character that fits.</summary>
    public void WriteDate(string v, int len)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
        int n = Math.Min(bytes.Length, len);
        // never split a character: continuation bytes are 10xxxxxx
        while (n < bytes.Length && n > 0 && (bytes[n] & 0xC0) == 0x80)
        {
            n--;
        }
        for (int i = 0; i < len; i++)
        {
            body.Add(i < n ? bytes[i] : (byte)0);
        }
    }

    private void WriteLE(long v, int size)
    {
        for (int i = 0; i < size; i++)
        {
            body.Add((byte)(v >> (8 * i)));
        }
    }

    private long ReadLE(int size)
    {
        if (readPos + size > body.Count)
        {
            throw new InvalidOperationException("message " + MessageCmd + "_" + MessageSCmd + " read past its end");
        }
        long v = 0;
        for (int i = 0; i < size; i++)
        {
            v |= (long)body[readPos + i] << (8 * i);
        }
        readPos += size;
        return v;
    }

    public byte ReadByte()
    {
        return (byte)ReadLE(1);
    }

    public int ReadInt32()
    {
        return (int)ReadLE(4);
    }

    public long ReadInt64()
    {
        return ReadLE(8);
    }

    /// <summary>A len-byte field as written; the '\0' padding is kept (callers cut at '\0' where they need to).</summary>
    public string ReadUTf8String(int len)
    {
        if (readPos + len > body.Count)
        {
            throw new InvalidOperationException("message " + MessageCmd + "_" + MessageSCmd + " read past its end");
        }
        string s = Encoding.UTF8.GetString(body.GetRange(readPos, len).ToArray());
        readPos += len;
        return s;
    }

    /// <summary>Starts reading the body again from its beginning.</summary>
    public void ResetRead()
    {
        readPos = 0;
    }

    /// <summary>The wire form: length, cmd, scmd, body.</summary>
    public byte[] ToBytes()
    {
        int len = body.Count + 2;
        if (len > MaxLength)
        {
            throw new InvalidOperationException("message too long: " + len);
        }
        byte[] bytes = new byte[len + 2];
        bytes[0] = (byte)len;
        bytes[1] = (byte)(len >> 8);
        bytes[2] = MessageCmd;
        bytes[3] = MessageSCmd;
        body.CopyTo(bytes, 4);
        return bytes;
    }

    /// <summary>
    /// Reads one whole message from a stream, however the bytes are split across reads; null when
    /// the stream ends before a message begins.
    /// </summary>
    public static MessageDate ReadFrom(Stream stream)
    {
        byte[] head = new byte[2];
        if (!ReadExactly(stream, head, 2, true))
        {
            return null;
        }
        int len = head[0] | (head[1] << 8);
        if (len < 2)
        {
            throw new IOException("bad message length " + len);
        }
        byte[] rest = new byte[len];
        ReadExactly(stream, rest, len, false);
        MessageDate msg = new MessageDate(rest[0], rest[1]);
        for (int i = 2; i < len; i++)
        {
            msg.body.Add(rest[i]);
        }
        return msg;
    }

    private static bool ReadExactly(Stream stream, byte[] buf, int count, bool endAllowed)
    {
        int got = 0;
        while (got < count)
        {
            int n = stream.Read(buf, got, count - got);
            if (n <= 0)
            {
                if (got == 0 && endAllowed)
                {
                    return false;
                }
                throw new EndOfStreamException("stream ended inside a message");
            }
            got += n;
        }
        return true;
    }
}
