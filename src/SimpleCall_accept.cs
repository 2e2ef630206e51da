/*
 * Runs the answering side of a one-to-one video call. Start requests camera and microphone
 * permission and initializes the call factory. Once the factory is ready, InitExample creates the
 * call and subscribes Call_CallEvent, and Configure opens the devices. When configuration
 * completes, Call connects to the address the other side listens on. After the call is accepted,
 * Update sends an "M76" status message every 40 seconds and mirrors the shared mute flag each
 * frame, while frame events paint the local and remote images.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Byn.Awrtc;
using Byn.Awrtc.Unity;


using System.IO;

public class SimpleCall_accept : MonoBehaviour
{
    public RawImage show_me_pic;
    public RawImage show_you_pic;

    /// <summary>
    /// Tracked only for log output: nothing branches on it, and Error prints it.
    /// </summary>
    public enum SimpleCallState
    {
        Invalid,
        Config,
        Calling,
        InCall,
        Ended,
        Error
    }
    // 拖拉显示对象
    public RawImage _RemoteImage;
    public RawImage _LocalImage;
    SimpleCallState mState = SimpleCallState.Invalid;

    ICall mCall;

    /// <summary>
    /// Ideal portrait capture size passed to Configure; the device may deliver a different size.
    /// </summary>
    private int _Width = 750;
    private int _Height = 1334;
    /// <summary>
    /// True only from CallAccepted until a failure or end event; gates the heartbeat in Update.
    /// </summary>
    private bool call_ok_bit = false;
    /// <summary>
    /// Reset on CallAccepted and on each heartbeat, so every interval is measured from the last
    /// send.
    /// </summary>
    System.DateTime dt_start = System.DateTime.Now;
    void Start()
    {
        // The permission coroutine is only started, not awaited, so factory init runs in parallel
        // with it.
        StartCoroutine(ExampleGlobals.RequestPermissions(true, true));

        // Exactly one of the two callbacks runs, depending on whether the factory could start.
        UnityCallFactory.EnsureInit(OnCallFactoryReady, OnCallFactoryFailed);
        Debug.Log("来到激活类");
    }
    void OnCallFactoryReady()
    {
        UnityCallFactory.Instance.RequestLogLevel(UnityCallFactory.LogLevel.ERROR);
        InitExample();
    }

    void OnCallFactoryFailed(string error)
    {
        Debug.LogError(typeof(CallApp).Name + " can't start. The " + typeof(UnityCallFactory).Name + " failed to initialize with following error: " + error);
    }

    void InitExample()
    {
        Log("Starting SimpleCall example");
        NetworkConfig config = new NetworkConfig();

        config.SignalingUrl = "ws://203.0.113.37:12776/callapp";

        // Three ICE servers are added in this order: primary STUN, default server, backup STUN.
        config.IceServers.Add(new IceServer(ExampleGlobals.StunUrl));

        config.IceServers.Add(ExampleGlobals.DefaultIceServer);
        config.IceServers.Add(new IceServer(ExampleGlobals.BackupStunUrl));

        // Init call
        mCall = Byn.Awrtc.Unity.UnityCallFactory.Instance.Create(config);
        // On failure no handler is attached and mCall stays null, so Update and Cleanup do
        // nothing.
        if (mCall == null)
        {
            Error("Call init failed");
            return;
        }
        Log("Call object created");


        // Set call callback
        mCall.CallEvent += Call_CallEvent;

        // Configure media and select configured devices
        Configure();
    }
    public void Configure()
    {

        MediaConfig conf = new MediaConfig();
        conf.IdealWidth = _Width;
        conf.IdealHeight = _Height;
        conf.Format = FramePixelFormat.RGBA;
        // An empty shared device name means the platform default camera; otherwise the chosen name
        // is used.
        if (mainstart.chonck_cad.Length == 0)
        {
            conf.VideoDeviceName = UnityCallFactory.Instance.GetDefaultVideoDevice();
        }
        else
        {
            conf.VideoDeviceName = mainstart.chonck_cad;
        }
        conf.Audio = true;
        conf.Video = true;
        // Asynchronous: the outcome comes back later as ConfigurationComplete or
        // ConfigurationFailed in Call_CallEvent.
        mCall.Configure(conf);

        mState = SimpleCallState.Config;
        Log("Configure media devices");
    }

    void Update() // 每帧更新时调用
    {
        if (mCall != null)
        {
            // Drives the call every frame; connection and media state advance only while this
            // runs.
            mCall.Update();  // 更新call（用于更新网络连接状态）
                             // p2p 连接后 每 40 秒 重新发送 return_msg_update(通话期间也要一直发送，不然存储过程会认为对方不在线了)
            if (call_ok_bit == true)
            {
                // Example: accepted at t=0, the frame at t=40.02 s sends and resets, so the next
                // send is near t=80 s.
                if ((System.DateTime.Now - dt_start).TotalSeconds >= 40)
                {
                    dt_start = System.DateTime.Now;
                    // Status "2" is the keep-alive; CallAccepted uses "0" for the first report.
                    string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "2", Jump_date_all.Instance_data.call_sock_sessionid, "2", true);
                    Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
                    // Tells mainstart a send just happened and when, so it can apply its own
                    // delay.
                    mainstart.show_return_code_run = true;
                    mainstart.show_return_code_time_run = System.DateTime.Now;// 给发送数据加个延迟
                }

            }
            // Applied every frame, so a change to mainstart.mac_mute takes effect on the next
            // frame.
            if (mainstart.mac_mute == true)
            {
                mCall.SetMute(true);
            }
            else
            {
                mCall.SetMute(false);
            }
        }

    }
    private void OnDestroy() // 销毁组件时调用的方法
    {
        Cleanup();
    }
    public void Cleanup()
    {
        if (mCall != null)
        {
            // Clearing the field afterwards makes a repeated Cleanup call skip this block.
            mCall.Dispose();  // 释放call相关资源
            mCall = null;

            // 主动垃圾清理
            GC.Collect();

            // 阻塞当前线程，直到垃圾回收器实现其 终结器。
            GC.WaitForPendingFinalizers();
        }
    }
    //正常来说只要设置对象名即可,因为相机设备只有一个无需配置,并能第一时间需要撑起call对象
    void Call_CallEvent(object sender, CallEventArgs args)
    {

        if (args.Type == CallEventType.ConfigurationComplete) // 媒体配置完成
        {
            Call(); // 向会话地址发起通话
        }
        else if (args.Type == CallEventType.ConfigurationFailed) // 媒体配置失败
        {
            // Each failure or end event raises the shared shutdown flag for other code and stops
            // the heartbeat.
            Jump_date_all.Instance_data.shutdown_call = true;
            call_ok_bit = false;

        }
        else if (args.Type == CallEventType.ConnectionFailed) // 连接失败
        {
            Jump_date_all.Instance_data.shutdown_call = true;
            call_ok_bit = false;
        }
        else if (args.Type == CallEventType.ListeningFailed) // 监听失败
        {
            Jump_date_all.Instance_data.shutdown_call = true;
            call_ok_bit = false;
        }
        else if (args.Type == CallEventType.CallEnded) // 电话挂断
        {
            Jump_date_all.Instance_data.shutdown_call = true;
            mState = SimpleCallState.Ended;
            call_ok_bit = false;
        }
        else if (args.Type == CallEventType.CallAccepted)
        {
            // 在call并电话已经接通
            mState = SimpleCallState.InCall;

            show_you_pic.gameObject.SetActive(false);
            //物理小红
            Jump_date_all.Instance_data.call_OK_line = true;
            
            // Both branches send the same message; only the last argument differs, false when
            // call_accpet_work_v is set.
            if (Jump_date_all.Instance_data.call_accpet_work_v == true)
            {
                string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "0", Jump_date_all.Instance_data.call_sock_sessionid, "2", false);
                Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
            }
            else
            {
                string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "0", Jump_date_all.Instance_data.call_sock_sessionid, "2", true);
                Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
            }

            call_ok_bit = true;
            // Restarts the 40-second heartbeat clock from the moment of acceptance.
            dt_start = System.DateTime.Now;
            Log("接通中：m76");

        }
        else if (args.Type == CallEventType.FrameUpdate)
        {
            // 有新的图像提供，切换
            FrameUpdateEventArgs frame_args = args as FrameUpdateEventArgs;
            // Frames with ConnectionId.INVALID come from the local camera; any other id is the
            // remote peer.
            if (frame_args.ConnectionId == ConnectionId.INVALID)
            {//本地摄像头画面
                UnityMediaHelper.UpdateRawImage(_LocalImage, frame_args.Frame);
                if (mainstart.run_system_platform == 0)
                { // 安卓上解码画面反向了
                    // When run_system_platform is 0, the local preview gets a fixed −90° turn.
                    _LocalImage.transform.localRotation = Quaternion.Euler(0, 0, -90);
                }
            }
            else
            {
                UnityMediaHelper.UpdateRawImage(_RemoteImage, frame_args.Frame);
            }
        }
    }
    //发起通话
    private void Call()
    {
        // Must equal the address the sending side passes to Listen: "mainlogin" plus the shared
        // session id.
        string Listen_adress = "mainlogin" + Jump_date_all.Instance_data.call_sock_sessionid;
        Debug.Log("接听地址：" + Listen_adress);
        mCall.Call(Listen_adress);
        show_me_pic.gameObject.SetActive(false);
        mState = SimpleCallState.Calling;
    }

    private void Error(string errormsg)
    {
        Debug.LogError("Sender: Error during state " + mState.ToString() + ": " + errormsg);
        mState = SimpleCallState.Error;
    }

    private void Log(string msg)
    {
        Debug.Log("Sender: " + msg);
    }

}
