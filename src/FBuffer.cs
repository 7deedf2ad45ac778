/*
 * Tracks socket receive and send progress per connection and defines the message payload type.
 * EFBuffer_Token_Async records offsets into a buffer region used with SocketAsyncEventArgs, while
 * EFBuffer_Token owns its own receive array for a plain Socket. Both tokens keep an EFBufferHeader
 * that counts progress through a 12-byte header. EFBuffer pairs a 64-bit protocol value with a
 * byte payload.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net.Mail;
public class EFBuffer_Token_Async
{
    internal int receive_buffer_offset;
    internal int receive_buffer_already_received;
    internal int receive_buffer_remain;
    
    internal int send_buffer_offset;
    internal int send_buffer_already_sent;
    internal int send_buffer_remain;
    
    internal int buffer_size;
    
    internal byte[] data_to_send;
    internal byte[] data_to_recv;
    internal EFBufferHeader data_to_recv_header = new EFBufferHeader();
    
    internal Int64 protocol;
    internal SocketAsyncEventArgs saea;
    public EFBuffer_Token_Async()
    {
    }
    /// <summary>
    /// Only the region offsets and size are recorded; nothing is allocated, and the counters start
    /// at zero.
    /// </summary>
    public void Init(int _recv_offset, int _send_offset, int _buffer_size, SocketAsyncEventArgs _saea)
    {
        buffer_size = _buffer_size;
        receive_buffer_offset = _recv_offset;
        receive_buffer_remain = 0;
        receive_buffer_already_received = 0;

        send_buffer_offset = _send_offset;
        send_buffer_remain = 0;
        send_buffer_already_sent = 0;
    }
    
    /// <summary>
    /// Starts a send of _total_size bytes, with nothing yet sent and the whole amount remaining.
    /// </summary>
    public void ReadyToSend(int _total_size)
    {
        send_buffer_already_sent = 0;
        send_buffer_remain = _total_size;
    }
    
    /// <summary>
    /// Before each message, already_received is set to -1 rather than the 0 Init uses, and the
    /// header goes back to expecting 12 bytes.
    /// </summary>
    public void ReadyToRecv()
    {
        receive_buffer_remain = 0;
        receive_buffer_already_received = -1;
        data_to_recv_header.Reset();
    }
    
    public void Reset()
    {
        data_to_send = null;
    }
};

public class EFBuffer_Token
{
    internal int receive_buffer_offset;
    internal int receive_buffer_already_received;
    internal int receive_buffer_remain;
    internal int buffer_size;
    
    internal byte[] data_to_recv;
    internal EFBufferHeader data_to_recv_header = new EFBufferHeader();
    
    internal Int64 protocol;
    internal Socket socket;
    public EFBuffer_Token()
    {
    }
    public void Init(Socket _socket, int _buffer_size)
    {
        buffer_size = _buffer_size;
        socket = _socket;
        // Unlike the async token, this one allocates its own receive array of _buffer_size bytes
        // and starts reading at offset 0.
        data_to_recv = new byte[_buffer_size];
        
        receive_buffer_offset = 0;
        receive_buffer_remain = 0;
        receive_buffer_already_received = 0;
    }
    /// <summary>
    /// Clears protocol to -1, zeroes the remaining count, sets already_received to -1 and resets
    /// the header before the next message.
    /// </summary>
    public void ReadyToRecv()
    {
        protocol = -1;
        receive_buffer_remain = 0;
        receive_buffer_already_received = -1;
        data_to_recv_header.Reset();
    }
};

public class EFBufferHeader
{
    public int header_processed = 0;
    public int context_size = 0;
    /// <summary>
    /// header_remain_size starts at the same 12 as this array's length and Reset restores it, so
    /// both values must change together.
    /// </summary>
    public byte[] header_buf = new byte[12];
    public int header_remain_size = 12;
    
    public EFBufferHeader()
    {
    }
    
    public void Reset()
    {
        header_processed = 0;
        header_remain_size = 12;
        context_size = 0;
    }
};

public class EFBuffer
{
    protected byte[] buffer;
    protected Int64 protocol;
    
    /// <summary>
    /// Being private, this constructor forces every EFBuffer to be created with a protocol value.
    /// </summary>
    private EFBuffer()
    {
    }
    
    public EFBuffer(Int64 _protocol)
    {
        protocol = _protocol;
    }
    
    //文本用
    public EFBuffer(Int64 _protocol, string str)
    {
    	protocol = _protocol;
        CopyFrom(str);
    }
    
    static public Int64 PROTOCOL(string _protocol)
    {
        // Turns a protocol name into its 64-bit value with StringUtility.StringHash_1, so sender
        // and receiver must use the same name.
        return StringUtility.StringHash_1(_protocol);
    }
    
    public void SetProtocol(Int64 _protocol)
    {
        protocol = _protocol;
    }
    
    public Int64 GetProtocol()
    {
        return protocol;
    }
    
    //head + context的大小
    public int TotalSize()
    {
        // Payload length plus 8 bytes for the Int64 protocol, e.g. a 20-byte buffer gives 28;
        // buffer must be allocated first or this throws.
        return buffer.Length + sizeof(Int64);
    }
    
    //context大小
    public int ContextSize()
    {
        return buffer.Length;
    }
    
    public byte[] GetBuffer()
    {
        return buffer;
    }
    
    public void AllocBuffer(int size)
    {
        buffer = new byte[size];
    }
    
    public void CopyFrom(string data)
    {
        // Reserves the string length plus 4 bytes for an Int32 field, e.g. "hello" needs 9; an
        // existing buffer that is already large enough is reused rather than reallocated.
        int data_size = data.Length + sizeof(Int32);
        if (buffer == null || buffer.Length < data_size)
        {
            buffer = new byte[data_size];
        }
        Utility_Serialize.Serialize(ref data, ref buffer, 0);
    }
}
