/*
 * Links one ClientSocket to a JsonCoder and two message queues. Socket callbacks fill the inbound
 * queue in two ways: received bytes are decoded into JsonData, and connect, disconnect and error
 * events become locally built messages with command codes 0x3e9–0x3eb. update sends one queued
 * outbound frame, then hands every inbound message to EvDispatchMsg subscribers. Inside this
 * class, every access to the inbound queue happens under a lock on that queue.
 */
using LitJson;
using Server.Net;
using Server.Protocal;
using System;

namespace Server.Net
{
    public class NetChannel
    {
        private ClientSocket connectObject;
        private MsgQueue<JsonData> iMsgs;
        private MsgQueue<byte[]> oMsgs;
        private JsonCoder coder;

        /// <summary>
        /// Needs a subscriber before update dispatches a message or GetEventList runs, because both
        /// invoke the event directly. SocketServer.Init adds CmdDispatcher.
        /// </summary>
        public event Action<JsonData> EvDispatchMsg;

        public NetChannel()
        {
            this.coder = new JsonCoder();
            this.connectObject = new ClientSocket();
            this.connectObject.EvRecvData += new ClientSocket.RecvData(this.RecvData);
            this.connectObject.EvConnectState += new ClientSocket.ConnectState(this.Connect);
            this.connectObject.EvDisconnectState += new ClientSocket.DisconnectState(this.Disconnect);
            this.connectObject.EvErrorState += new ClientSocket.ErrorState(this.Error);
            this.iMsgs = new MsgQueue<JsonData>();
            this.oMsgs = new MsgQueue<byte[]>();
        }

        /// <summary>
        /// Uses the keys MsgPos names: "0" for the command, "1" for the payload as a JSON string,
        /// and "2" and "id" set to 0. The payload is {"state": state}, which CmdDispatcher parses
        /// back out of "1".
        /// </summary>
        public void Connect(bool state)
        {
            JsonData key = new JsonData();
            JsonData data = new JsonData();
            data["state"] = state;
            key["0"] = 0x3e9;
            key["1"] = data.ToJson();
            key["2"] = 0;
            key["id"] = 0;
            lock (this.iMsgs)
            {
                this.iMsgs.Enqueue(key);
            }
        }

        public void Disconnect(bool state)
        {
            JsonData key = new JsonData();
            JsonData data = new JsonData();
            data["state"] = state;
            key["0"] = 0x3ea;
            key["1"] = data.ToJson();
            key["2"] = 0;
            key["id"] = 0;
            lock (this.iMsgs)
            {
                this.iMsgs.Enqueue(key);
            }
        }

        public ClientSocket connect
        {
            get
            {
                return this.connectObject;
            }
        }

        public MsgQueue<JsonData> inMessages
        {
            get
            {
                return this.iMsgs;
            }
        }

        public MsgQueue<byte[]> outMessages
        {
            get
            {
                return this.oMsgs;
            }
        }

        public void Error(bool state)
        {
            JsonData key = new JsonData();
            JsonData data = new JsonData();
            data["state"] = state;
            key["0"] = 0x3eb;
            key["1"] = data.ToJson();
            key["2"] = 0;
            key["id"] = 0;
            lock (this.iMsgs)
            {
                this.iMsgs.Enqueue(key);
            }
        }

        public Delegate[] GetEventList()
        {
            return this.EvDispatchMsg.GetInvocationList();
        }

        /// <summary>
        /// A frame may be split across calls, because JsonCoder keeps its partial header and
        /// payload state between them. The lock stops the decoder's enqueues from interleaving with
        /// update's dequeues.
        /// </summary>
        public void RecvData(byte[] datas, int datasize)
        {
            lock (this.iMsgs)
            {
                this.coder.ByteDecoder(datas, datasize, this.iMsgs);
            }
        }

        public void update()
        {
            // At most one outbound frame is sent per call, so a backlog of n frames takes n update
            // calls.
            if (this.oMsgs.size > 0)
            {
                byte[] datas = this.oMsgs.Dequeue();
                this.connectObject.SocketSend(datas, datas.Length);
            }
            while (true)
            {
                JsonData msg;
                // Each message is taken under the lock but dispatched after the lock is released,
                // so producers are not held up while handlers run. The loop ends only when the
                // queue is empty.
                lock (this.iMsgs)
                {
                    if (this.inMessages.size <= 0)
                    {
                        break;
                    }
                    msg = this.inMessages.Dequeue();
                }
                this.EvDispatchMsg(msg);
            }
        }
    }
}
