// Stand-in for the WebRTC call plug-in's core (Byn.Awrtc): calls connect to each other inside this process, no network.
using System;
using System.Collections.Generic;

namespace Byn.Awrtc
{
    public enum CallEventType
    {
        Invalid, WaitForIncomingCall, CallAccepted, CallEnded, FrameUpdate, Message,
        ConnectionFailed, ListeningFailed, ConfigurationComplete, ConfigurationFailed
    }

    public delegate void CallEventHandler(object sender, CallEventArgs e);

    public class CallEventArgs : EventArgs
    {
        public CallEventType Type { get; private set; }
        public CallEventArgs(CallEventType type) { Type = type; }
    }

    /// <summary>ConfigurationFailed, ListeningFailed, ConnectionFailed: with the reason.</summary>
    public class ErrorEventArgs : CallEventArgs
    {
        /// <summary>
        /// The message argument is dropped here, so a handler cannot read the failure reason. The
        /// plug-in's ErrorEventArgs keeps the reason.
        /// </summary>
        public ErrorEventArgs(CallEventType type, string message) : base(type) { }
    }

    /// <summary>A frame: ConnectionId.INVALID for the local camera, else the peer's connection.</summary>
    public class FrameUpdateEventArgs : CallEventArgs
    {
        public ConnectionId ConnectionId { get; private set; }
        public IFrame Frame { get; private set; }
        public FrameUpdateEventArgs(ConnectionId id, IFrame frame) : base(CallEventType.FrameUpdate)
        {
            ConnectionId = id;
            Frame = frame;
        }
    }

    public struct ConnectionId
    {
        public static readonly ConnectionId INVALID = new ConnectionId(-1);
        public int id;
        public ConnectionId(int id) { this.id = id; }
        public static bool operator ==(ConnectionId a, ConnectionId b) { return a.id == b.id; }
        public static bool operator !=(ConnectionId a, ConnectionId b) { return a.id != b.id; }
        public override bool Equals(object obj) { return obj is ConnectionId && ((ConnectionId)obj).id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return id.ToString(); }
    }

    public enum FramePixelFormat { Invalid, ABGR, RGBA, ARGB, I420p }

    public interface IFrame : IDisposable
    {
        byte[] Buffer { get; }
        bool Buffered { get; }
        int Width { get; }
        int Height { get; }
        int Rotation { get; }
        bool IsTopRowFirst { get; }
        FramePixelFormat Format { get; }
    }

    /// <summary>A blank camera picture; its pixel buffer is made only when read.</summary>
    public class BufferedFrame : IFrame
    {
        byte[] buffer;
        /// <summary>
        /// No pixel data is passed in: the buffer comes out zero-filled at its computed size,
        /// unlike the plug-in's BufferedFrame, which wraps the bytes it is given. For example,
        /// 320x240 gives 307200 bytes as ABGR and 115200 as I420p.
        /// </summary>
        public BufferedFrame(int width, int height, FramePixelFormat format)
        {
            Width = width;
            Height = height;
            Format = format;
        }
        public byte[] Buffer
        {
            get
            {
                if (buffer == null)
                    buffer = new byte[Format == FramePixelFormat.I420p ? Width * Height * 3 / 2 : Width * Height * 4];
                return buffer;
            }
        }
        public bool Buffered { get { return true; } }
        public int Width { get; private set; }
        public int Height { get; private set; }
        /// <summary>
        /// Rotation is fixed at 0 and rows always run top first in this stub, whatever the source.
        /// </summary>
        public int Rotation { get { return 0; } }
        public bool IsTopRowFirst { get { return true; } }
        public FramePixelFormat Format { get; private set; }
        public void Dispose() { buffer = null; }
    }

    public class MediaConfig
    {
        public bool Audio { get; set; } = true;
        public bool Video { get; set; } = true;
        public string VideoDeviceName { get; set; } = "";
        public int? IdealWidth { get; set; }
        public int? IdealHeight { get; set; }
        public FramePixelFormat Format { get; set; } = FramePixelFormat.ABGR;
    }

    public class IceServer
    {
        /// <summary>
        /// url, username and credential are all ignored and nothing is stored, unlike the plug-in's
        /// IceServer, which keeps them for connecting.
        /// </summary>
        public IceServer(string url, string username = "", string credential = "")
        {
        }
    }

    public class NetworkConfig
    {
        public List<IceServer> IceServers { get; } = new List<IceServer>();
        public string SignalingUrl { get; set; } = "";
        public bool IsConference { get; set; }
    }

    public interface ICall : IDisposable
    {
        event CallEventHandler CallEvent;
        void Configure(MediaConfig config);
        void Listen(string address);
        void Call(string address);
        void SetMute(bool val);
        void Update();
    }

    /// <summary>
    /// A call that meets other calls of this process through a registry of listeners keyed by
    /// signaling URL and address. Events are queued and raised only from Update().
    /// </summary>
    public class InProcessCall : ICall
    {
        static readonly object Gate = new object();
        // listeners by SignalingUrl + "|" + address
        static readonly Dictionary<string, List<InProcessCall>> Listeners = new Dictionary<string, List<InProcessCall>>();
        static readonly List<InProcessCall> Live = new List<InProcessCall>();

        static InProcessCall()
        {
            UnityEngine.EngineHost.OnReset += () =>
            {
                lock (Gate) { Listeners.Clear(); Live.Clear(); }
            };
        }

        readonly NetworkConfig netConfig;
        MediaConfig media;
        string listenKey;
        int nextId = 1;
        readonly Dictionary<InProcessCall, ConnectionId> peers = new Dictionary<InProcessCall, ConnectionId>();
        readonly Queue<CallEventArgs> pending = new Queue<CallEventArgs>();

        public event CallEventHandler CallEvent;
        public bool IsMute { get; private set; }
        public bool IsDisposed { get; private set; }
        public int PeerCount { get { lock (Gate) return peers.Count; } }

        public InProcessCall(NetworkConfig config)
        {
            netConfig = config ?? new NetworkConfig();
            lock (Gate) Live.Add(this);
        }

        bool Conference { get { return netConfig.IsConference; } }

        string Key(string address) { return (netConfig.SignalingUrl ?? "") + "|" + address; }

        void Enqueue(CallEventArgs e) { lock (Gate) pending.Enqueue(e); }

        public void Configure(MediaConfig config)
        {
            if (IsDisposed) return;
            media = config;
            Enqueue(config == null
                ? new ErrorEventArgs(CallEventType.ConfigurationFailed, "no media configuration")
                : new CallEventArgs(CallEventType.ConfigurationComplete));
        }

        public void Listen(string address)
        {
            if (IsDisposed) return;
            lock (Gate)
            {
                string key = Key(address);
                List<InProcessCall> there;
                Listeners.TryGetValue(key, out there);
                if (there != null && there.Count > 0 && (!Conference || !there[0].Conference))
                {
                    pending.Enqueue(new ErrorEventArgs(CallEventType.ListeningFailed, "address in use: " + address));
                    return;
                }
                if (there == null) Listeners[key] = there = new List<InProcessCall>();
                pending.Enqueue(new CallEventArgs(CallEventType.WaitForIncomingCall));
                // a conference joins everyone already listening on the address
                foreach (InProcessCall other in there) Connect(this, other);
                there.Add(this);
                listenKey = key;
            }
        }

        public void Call(string address)
        {
            if (IsDisposed) return;
            lock (Gate)
            {
                List<InProcessCall> there;
                if (!Listeners.TryGetValue(Key(address), out there) || there.Count == 0)
                {
                    pending.Enqueue(new ErrorEventArgs(CallEventType.ConnectionFailed, "nobody listens on " + address));
                    return;
                }
                foreach (InProcessCall other in there.ToArray())
                {
                    Connect(this, other);
                    if (!other.Conference) other.StopListening(); // a one-to-one listener takes one call
                }
            }
        }

        // under Gate
        static void Connect(InProcessCall a, InProcessCall b)
        {
            if (a == b || a.peers.ContainsKey(b)) return;
            a.peers[b] = new ConnectionId(a.nextId++);
            b.peers[a] = new ConnectionId(b.nextId++);
            a.pending.Enqueue(new CallEventArgs(CallEventType.CallAccepted));
            b.pending.Enqueue(new CallEventArgs(CallEventType.CallAccepted));
        }

        // under Gate
        void StopListening()
        {
            List<InProcessCall> there;
            if (listenKey != null && Listeners.TryGetValue(listenKey, out there))
            {
                there.Remove(this);
                if (there.Count == 0) Listeners.Remove(listenKey);
            }
            listenKey = null;
        }

        public void SetMute(bool val) { IsMute = val; }

        public void Update()
        {
            if (IsDisposed) return;
            CallEventArgs[] now;
            lock (Gate) { now = pending.ToArray(); pending.Clear(); }
            foreach (CallEventArgs e in now)
            {
                if (IsDisposed) return;
                Raise(e);
            }
            if (IsDisposed || media == null || !media.Video) return;
            int w = media.IdealWidth ?? 320, h = media.IdealHeight ?? 240;
            lock (Gate)
            {
                if (peers.Count == 0) return;
                foreach (KeyValuePair<InProcessCall, ConnectionId> p in peers)
                    p.Key.pending.Enqueue(new FrameUpdateEventArgs(p.Key.peers[this], new BufferedFrame(w, h, media.Format)));
            }
            Raise(new FrameUpdateEventArgs(ConnectionId.INVALID, new BufferedFrame(w, h, media.Format)));
        }

        void Raise(CallEventArgs e)
        {
            CallEventHandler handler = CallEvent;
            if (handler != null) handler(this, e);
        }

        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            lock (Gate)
            {
                StopListening();
                foreach (InProcessCall other in peers.Keys)
                {
                    other.pending.Enqueue(new CallEventArgs(CallEventType.CallEnded));
                    other.peers.Remove(this);
                }
                peers.Clear();
                pending.Clear();
                Live.Remove(this);
            }
        }
    }
}
