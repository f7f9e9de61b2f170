/*
 * Wraps one TCP client socket with the asynchronous Begin/End socket calls. A connect starts
 * BeginConnect, and CallbackConnect either raises EvConnectState(true) and starts the receive
 * loop, or closes the socket and raises EvErrorState(false). Each completed receive passes the
 * bytes to EvRecvData and starts the next receive. A zero-byte read on a closed connection ends
 * the loop with EvDisconnectState(false). Local closes raise EvDisconnectState(true). The socket,
 * isConnected and isConnecting are shared between caller methods and callbacks that run on socket
 * threads. The state events are invoked without a null check, so each needs a subscriber before a
 * connection is started.
 */
using System;
using System.Net.Sockets;
using System.Timers;
using DebugTools;

namespace Server {
    namespace Net {
        public class ClientSocket {
            public delegate void RecvData(byte[] data, int dataSize);
            public event RecvData EvRecvData;
            public delegate void DisconnectState(bool state);
            public event DisconnectState EvDisconnectState;
            public delegate void ConnectState(bool state);
            public event ConnectState EvConnectState;
            public delegate void ErrorState(bool state);
            public event ErrorState EvErrorState;

            /// <summary>
            /// One 1024-byte buffer is reused for every receive, so EvRecvData always gets the same
            /// array. Only its first dataSize bytes are valid, and only until the next receive. TCP
            /// is a stream, so a longer message arrives split across several calls.
            /// </summary>
            const Int32 BUF_SIZE = 1024;
            byte[] recvBuf = new byte[BUF_SIZE];
            string _host = string.Empty;

            public string curIP {
                get {
                    return _host;
                }
            }

            int _port = 0;

            public int curPort {
                get {
                    return _port;
                }
            }

            Socket socket;
            int recvSize = 0;
            bool isConnected = false;
            bool isConnecting = false;

            public bool connecting {
                get {
                    return isConnecting;
                }
            }

            public bool connected {
                get {
                    return isConnected;
                }
            }

            /// <summary>
            /// Clears the connecting flag whatever the outcome, which lets the next connect attempt
            /// proceed.
            /// </summary>
            void CallbackConnect(IAsyncResult ar) {
                isConnecting = false;
                if( socket.Connected ) {
                    isConnected = true;
                    EvConnectState(true);
                    SocketRecv();
                } else {
                    socket.Close();
                    socket = null;
                    isConnected = false;
                    EvErrorState(false);

                }
                if( socket != null ) {
                    socket.EndConnect(ar);
                }
            }

            void CallbackDisconnect(IAsyncResult ar) {
                isConnected = false;
                socket.EndDisconnect(ar);
                socket.Close();
                socket = null;
                EvDisconnectState(true);
            }

            void CallbackSend(IAsyncResult ar) {
                // A send still pending when the socket is closed or replaced ends here with an
                // exception, which must not escape the socket thread.
                try {
                    socket.EndSend(ar);
                } catch( Exception ) {
                }
            }

            /// <summary>
            /// A positive count is delivered and the read is re-armed. A count of zero means the
            /// peer closed: Poll with -1 waits until the socket is readable, which is immediate
            /// after a close, and then the socket is dropped.
            /// </summary>
            void CallbackRecv(IAsyncResult ar) {
                //当有数据来时
                int recvSize;
                // A receive still pending when the socket is closed or replaced (a reconnect) ends
                // here with an exception, which must not escape the socket thread.
                try {
                    recvSize = socket.EndReceive(ar);
                } catch( Exception ) {
                    return;
                }
                if( recvSize > 0 ) {
                    try {
                        // Exceptions from the handler are swallowed so one bad message cannot stop
                        // the receive loop.
                        EvRecvData(recvBuf, recvSize);
                    } catch( Exception ) {
                    }
                    //继续开始获取消息
                    SocketRecv();
                } else {
                    if( socket.Poll(-1, SelectMode.SelectRead) ) {
                        //如果服务端断开
                        socket.Close();
                        socket = null;
                        isConnected = false;
                        EvDisconnectState(false);
                        return;
                    }
                }
            }

            /// <summary>
            /// Unlike SocketConnect, this always drops the current socket, even one already
            /// connected to the same host and port, and raises EvDisconnectState(true) for it. The
            /// method returns at once if a connect is in progress.
            /// </summary>
            public void SocketReConnect(String host, int port) {
                if( isConnecting ) {
                    return;
                }
                isConnecting = true;
                if( socket != null ) {
                    socket.Close();
                    socket = null;
                    isConnected = false;
                    EvDisconnectState(true);
                }
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                // 255 is the largest IP time-to-live, the maximum hop count for outgoing packets.
                socket.Ttl = 255;
                socket.BeginConnect(host, port, CallbackConnect, null);
                _host = host;
                _port = port;
            }

            /// <summary>
            /// Connecting again to the host and port already in use is a no-op. Any other target
            /// closes the old socket first.
            /// </summary>
            public void SocketConnect(String host, int port) {
                if( isConnecting ) {
                    //////////////////////正在连接&正在通讯
                    return;
                }
                isConnecting = true;

                if( socket != null ) {
                    if( isConnected && _host == host && _port == port ) {
                        isConnecting = false;
                        return;
                    }
                    socket.Close();
                    socket = null;
                    isConnected = false;
                    EvDisconnectState(true);
                }
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                socket.Ttl = 255;
                socket.BeginConnect(host, port, CallbackConnect, null);
                _host = host;
                _port = port;
            }

            /// <summary>
            /// EvDisconnectState(true) is raised only when a socket existed.
            /// </summary>
            public bool SocketDisconnect() {
                if( socket == null ) {
                    return true;
                }
                // Always returns true; the socket is never reused after a disconnect, so it is closed at once.
                isConnected = false;
                socket.Close();
                socket = null;
                EvDisconnectState(true);
                return true;
            }

            /// <summary>
            /// Sends only the first datasize bytes. True means the send was started, not that it
            /// finished. A SocketException while starting closes the socket and returns false
            /// without raising EvDisconnectState.
            /// </summary>
            public bool SocketSend(byte[] data, int datasize) {
                if( !isConnected ) {
                    return false;
                }
                if( socket == null ) {
                    return false;
                }

                try {
                    socket.BeginSend(data, 0, datasize, SocketFlags.None, CallbackSend, null);
                }
                catch( SocketException ) {
                    socket.Close();
                    socket = null;
                    isConnected = false;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Same as the overload above but sends the whole array.
            /// </summary>
            public bool SocketSend(byte[] data) {
                if( !isConnected ) {
                    return false;
                }
                if( socket == null ) {
                    return false;
                }

                try {
                    socket.BeginSend(data, 0, data.Length, SocketFlags.None, CallbackSend, null);
                }
                catch( SocketException ) {
                    socket.Close();
                    socket = null;
                    isConnected = false;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Passes the socket as the async state and always fills recvBuf from offset 0. It
            /// requires a non-null socket.
            /// </summary>
            void SocketRecv() {
                socket.BeginReceive(recvBuf, 0, BUF_SIZE, SocketFlags.None, CallbackRecv, socket);
            }
        }
    }
}
