/*
 * Incremental decoder that turns a byte stream into JsonData messages. Each frame has an 8-byte
 * header followed by that many bytes of UTF-8 JSON. The header is three zero bytes, then a byte of
 * value 10, then a 4-byte big-endian payload length. The fields keep parser state between calls,
 * so one frame may span several ByteDecoder calls and one call may complete several frames.
 */
using LitJson;
using Server.Net;
using System.IO;
using System.Text;

namespace Server.Protocal
{
    public class JsonCoder
    {
        private MemoryStream byteArrCmdBuf;
        private int cmdSize;
        private int curSize;
        private uint dataTag;
        private int headSize;
        private byte[] headBuf = new byte[0x20];

        public void ByteDecoder(byte[] datas, int dataSize, MsgQueue<JsonData> msgQueue)
        {
            for (int i = 0; i < dataSize; i++)
            {
                // dataTag 0 means the decoder is still matching the header; 1 means it is
                // collecting payload bytes.
                if (this.dataTag == 0)
                {
                    if (this.headSize < 3)
                    {
                        if (datas[i] == 0)
                        {
                            this.headBuf[this.headSize++] = datas[i];
                        }
                        else
                        {
                            // A mismatching byte restarts header matching and is itself dropped,
                            // not retried as the first header byte.
                            this.headSize = 0;
                        }
                    }
                    else if (this.headSize == 3)
                    {
                        if (datas[i] == 10)
                        {
                            this.headBuf[this.headSize++] = datas[i];
                        }
                        else
                        {
                            this.headSize = 0;
                        }
                    }
                    else
                    {
                        this.headBuf[this.headSize++] = datas[i];
                        if (this.headSize >= 8)
                        {
                            // The length is big-endian, so bytes 00 00 01 02 give 258. A set top
                            // bit makes the int negative; that length is rejected and the header
                            // search starts again.
                            this.cmdSize = ((this.headBuf[4] << 0x18) | (this.headBuf[5] << 0x10)) | ((this.headBuf[6] << 8) | this.headBuf[7]);
                            if (this.cmdSize < 0)
                            {
                                this.headSize = 0;
                            }
                            else
                            {
                                this.curSize = 0;
                                this.dataTag = 1;
                            }
                        }
                    }
                }
                else
                {
                    if (this.byteArrCmdBuf == null)
                    {
                        this.byteArrCmdBuf = new MemoryStream();
                    }
                    this.byteArrCmdBuf.WriteByte(datas[i]);
                    this.curSize++;
                    if (this.curSize >= this.cmdSize)
                    {
                        // State is cleared before parsing. If JsonMapper.ToObject throws on bad
                        // JSON, the decoder is already waiting for a new header, but the exception
                        // ends this call and any later bytes in datas go unread.
                        this.headSize = 0;
                        this.dataTag = 0;
                        Debuger.Log("[IN] Data Len : " + this.cmdSize);
                        byte[] cmdBytes = this.byteArrCmdBuf.ToArray();
                        this.byteArrCmdBuf = null;
                        msgQueue.Enqueue(JsonMapper.ToObject(Encoding.UTF8.GetString(cmdBytes)));
                    }
                }
            }
        }
    }
}
