/*
 * Runs the answering side of a call like SimpleCall_accept, but can join with no media. It sizes
 * capture to the screen and picks camera "1" on Android. It turns audio and video off entirely
 * when the server result marks mainstart as "2". The chosen MediaConfig is kept in a field, and
 * later event handling reads it to decide which placeholder images to show and whether to draw
 * local frames. The heartbeat runs every 30 seconds. Frame rotation follows each frame's own
 * rotation value, with no fixed correction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Byn.Awrtc;
using Byn.Awrtc.Unity;


using System.IO;


public class SimpleCall_accept_play : MonoBehaviour
{
    public RawImage show_me_pic;
    public RawImage show_you_pic;

    /// <summary>
    /// Only recorded for logging; Error prints the current value.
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
    /// Kept after Configure because CallAccepted and FrameUpdate read its Video flag.
    /// </summary>
    public MediaConfig mediaConfig;

    /// <summary>
    /// True only between CallAccepted and the next failure or end event; gates the 30-second
    /// keep-alive.
    /// </summary>
    private bool call_ok_bit = false;
    System.DateTime dt_start = System.DateTime.Now;
    void Start()
    {
        StartCoroutine(ExampleGlobals.RequestPermissions(true, true));

        // Exactly one of the two callbacks runs after the factory attempts to start.
        UnityCallFactory.EnsureInit(OnCallFactoryReady, OnCallFactoryFailed);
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

        // Three ICE servers are added in order: primary STUN, default server, backup STUN.
        config.IceServers.Add(new IceServer(ExampleGlobals.StunUrl));
        config.IceServers.Add(ExampleGlobals.DefaultIceServer);
        config.IceServers.Add(new IceServer(ExampleGlobals.BackupStunUrl));

        // Init call
        mCall = Byn.Awrtc.Unity.UnityCallFactory.Instance.Create(config);
        // If creation fails, nothing is subscribed and mCall stays null, so Update and Cleanup
        // skip their work.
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

        mediaConfig = new MediaConfig();

        // 强制使用可以使用摄像头的尺寸
        mediaConfig.IdealWidth = Screen.width;
        // Example: on a 1080×2400 screen the camera is asked for 1080×2400; the device may pick
        // the nearest size it supports.
        mediaConfig.IdealHeight = Screen.height;

        mediaConfig.Format = FramePixelFormat.RGBA;

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, device "1" is always used, whatever the default device is.
            mediaConfig.VideoDeviceName = "1";
        }
        else if (mediaConfig.Video && string.IsNullOrEmpty(mediaConfig.VideoDeviceName))
        {
            mediaConfig.VideoDeviceName = UnityCallFactory.Instance.GetDefaultVideoDevice();
        }

        // Server value "2" means an audio-and-video-off join. The device name chosen above stays
        // set but is not used for capture.
        if (mainstart.results.data.mainstart == "2")
            {
                mediaConfig.Audio = false;
                mediaConfig.Video = false;
            }
            else
            {
            mediaConfig.Audio = true;
            mediaConfig.Video = true;
            }
        // Asynchronous; the result arrives as ConfigurationComplete or ConfigurationFailed.
        mCall.Configure(mediaConfig);

        mState = SimpleCallState.Config;
        Log("Configure media devices");
    }

    void Update() // 每帧更新时调用
    {
        if (mCall != null)
        {
            // Drives the call each frame; connection state advances only while this runs.
            mCall.Update();  // 更新call（用于更新网络连接状态）

            // p2p 连接后 每 30 秒 重新发送 return_msg_update(通话期间也要一直发送，不然存储过程会认为对方不在线了)
            if (call_ok_bit == true)
            {
                // Example: accepted at t=0, the first keep-alive goes on the first frame at or
                // after t=30 s, then again about 30 s after that send.
                if ((System.DateTime.Now - dt_start).TotalSeconds >= 30)
                {
                    dt_start = System.DateTime.Now;
                    // Status "2" is the periodic presence report; the last argument is true here.
                    string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "2", Jump_date_all.Instance_data.call_sock_sessionid, "2", true);
                    Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
                    // Marks on mainstart that a send just happened and when, so its delay logic
                    // can wait.
                    mainstart.show_return_code_run = true;
                    mainstart.show_return_code_time_run = System.DateTime.Now;// 给发送数据加个延迟
                }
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
            mCall.Dispose();  // 释放call相关资源
            // Nulled after Dispose so a second Cleanup or a later Update does nothing.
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
            // Every failure or end event raises the shared shutdown flag and stops the keep-alive.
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

            // With video off, the local placeholder stays visible because no camera frames will
            // replace it.
            if (mediaConfig.Video)
            {
                show_me_pic.gameObject.SetActive(false);
            }
            else
            {
                show_me_pic.gameObject.SetActive(true);
            }

            show_you_pic.gameObject.SetActive(false);
            //物理小红
            Jump_date_all.Instance_data.call_OK_line = true;

            // Same message in both branches; only the last argument changes, false when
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
            // Restarts the 30-second clock from acceptance.
            dt_start = System.DateTime.Now;

        }
        else if (args.Type == CallEventType.FrameUpdate)
        {
            // 有新的图像提供，切换
            FrameUpdateEventArgs frame_args = args as FrameUpdateEventArgs;
            // ConnectionId.INVALID marks a frame from the local camera; any other id is the remote
            // peer.
            if (frame_args.ConnectionId == ConnectionId.INVALID)
            {//本地摄像头画面
                // Local frames are drawn only when video was enabled in Configure.
                if (mediaConfig.Video)
                {
                    UnityMediaHelper.UpdateRawImage(_LocalImage, frame_args.Frame);
                    // Example: a frame with Rotation 90 gets a 90° turn on the Z axis.
                    _LocalImage.transform.localRotation = Quaternion.Euler(0, 0, frame_args.Frame.Rotation);
                }
            }
            else
            {
                UnityMediaHelper.UpdateRawImage(_RemoteImage, frame_args.Frame);
                // The 180° turn around Y mirrors the remote image. Z is negated because of that
                // flip: Rotation 90 becomes −90.
                _RemoteImage.transform.localRotation = Quaternion.Euler(0, 180, frame_args.Frame.Rotation * -1);
            }
        }
    }
    //发起通话
    private void Call()
    {
        // Must equal the address the sending side listens on: "mainlogin" plus the shared session
        // id.
        string Listen_adress = "mainlogin" + Jump_date_all.Instance_data.call_sock_sessionid;
        mCall.Call(Listen_adress);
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
