/*
 * Runs the calling side of a one-to-one video call. Start requests camera and microphone
 * permission and initializes the call factory. InitExample creates the call, subscribes
 * Call_CallEvent and configures the devices. When configuration completes, Call listens on a
 * session address and sends a "CALLVIDEO" message so the peer can connect to that address. On
 * acceptance it stops the ringing audio, reports status "0" over "M76", and then keeps sending
 * status "2" every 40 seconds. Each frame it also mirrors the shared mute flag onto the call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Byn.Awrtc;
using Byn.Awrtc.Unity;

using UnityEngine.Events;

using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SimpleCall_send : MonoBehaviour
{
    /// <summary>
    /// Ringing audio; stopped when the peer connects.
    /// </summary>
    public AudioSource audi;
    public RawImage show_me_pic;
    public RawImage show_you_pic;

    /// <summary>
    /// Only stored and printed by Error; no code branches on it.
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

    /// <summary>
    /// Public field; it is null before factory init succeeds and after either cleanup method runs.
    /// </summary>
    public ICall mCall;

    /// <summary>
    /// Ideal portrait capture size requested in Configure; the device may return a different size.
    /// </summary>
    private int _Width = 750;
    private int _Height = 1334;
    /// <summary>
    /// True from CallAccepted until a failure or end event; gates the 40-second keep-alive.
    /// </summary>
    private bool call_ok_bit = false;

    /// <summary>
    /// Reset at acceptance and at each keep-alive, so every interval starts from the last send.
    /// </summary>
    System.DateTime dt_start = System.DateTime.Now;
    void Start()
    {
        StartCoroutine(ExampleGlobals.RequestPermissions(true, true));


        // Exactly one callback runs, depending on whether the factory started.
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
        // On failure no handler is attached and mCall stays null, so Update and Cleanup skip their
        // work.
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
    /// <summary>
    /// Cleans up all active connections and the UnityCall instance. This makes sure that UnityCall.Destroy will not assert.
    /// </summary>
    protected virtual void CleanupCall()
    {

        if (mCall != null)
        {
            Debug.Log("Destroying call!");
            // The handler is detached before Dispose, so no event reaches this object during
            // teardown.
            mCall.CallEvent -= Call_CallEvent;
            mCall.Dispose();
            mCall = null;

            //Garbage collect to make sure no references are left.
            Debug.Log("Triggering garbage collection");
            // Collecting and waiting for finalizers runs any pending finalizers before this method
            // returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Debug.Log("Call destroyed");
        }
    }

    public void Configure()
    {
        MediaConfig conf = new MediaConfig();
        conf.IdealWidth = _Width;
        conf.IdealHeight = _Height;
        conf.Audio = true;
        conf.Video = true;
        // An empty shared name selects the default camera; otherwise the stored name is used.
        if (mainstart.chonck_cad.Length == 0)
        {
            conf.VideoDeviceName = UnityCallFactory.Instance.GetDefaultVideoDevice();
        }
        else {
            conf.VideoDeviceName = mainstart.chonck_cad;
        }
        conf.Format = FramePixelFormat.RGBA;
        // Asynchronous; the result returns as ConfigurationComplete or ConfigurationFailed.
        mCall.Configure(conf);

        mState = SimpleCallState.Config;
        Log("Configure media devices");
    }


    public void UpdateVideoDropdown()
    {
     
    }

    void Update() // 每帧更新时调用
    {
        if (mCall != null)
        {
            // Drives the call every frame; listening and connection state advance only while this
            // runs.
            mCall.Update();  // 更新call（用于更新网络连接状态）
                             // p2p 连接后 每 40 秒 重新发送 return_msg_update(通话期间也要一直发送，不然存储过程会认为对方不在线了)
            if (call_ok_bit == true)
            {
                // Example: accepted at t=0, the first keep-alive goes on the first frame at or
                // after t=40 s.
                if ((System.DateTime.Now - dt_start).TotalSeconds >= 40)
                {
                    dt_start = System.DateTime.Now;
                    // Unlike the answering side, this keep-alive passes false as the last
                    // argument.
                    string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "2", Jump_date_all.Instance_data.call_sock_sessionid, "2", false);
                    Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
                    // Marks on mainstart that a send just happened and when, for its delay
                    // handling.
                    mainstart.show_return_code_run = true;
                    mainstart.show_return_code_time_run = System.DateTime.Now;// 给发送数据加个延迟
                }

            }

            // Applied each frame, so toggling mainstart.mac_mute takes effect on the next frame.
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
            mCall.Dispose();  // 释放call相关资源
            // Nulled so a repeated Cleanup or a later Update does nothing.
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
            Call();//在会话地址上监听来电
        }
        else if (args.Type == CallEventType.ConfigurationFailed) // 媒体配置失败
        {
            // Failure or end events raise the shared shutdown flag and stop the keep-alive.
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
        else if (args.Type == CallEventType.CallAccepted) // 通话成功（打电话）
        {
            // 在call并电话已经接通
            show_you_pic.gameObject.SetActive(false);
            mState = SimpleCallState.InCall;
            // The ringing stops only on acceptance; failure and end events do not stop it here.
            audi.Stop();

            Jump_date_all.Instance_data.call_OK_line = true;

            // Status "0" reports the connected call once; after that, Update sends "2".
            string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "0", Jump_date_all.Instance_data.call_sock_sessionid, "2", false);
            Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);


            call_ok_bit = true;
            // Starts the 40-second keep-alive clock from acceptance.
            dt_start = System.DateTime.Now;
        }
        else if (args.Type == CallEventType.FrameUpdate)
        {
            // 有新的图像提供，切换
            FrameUpdateEventArgs frame_args = args as FrameUpdateEventArgs;
            // ConnectionId.INVALID marks a local camera frame; other ids are the remote peer.
            if (frame_args.ConnectionId == ConnectionId.INVALID)//本地摄像头画面
            {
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

    //发起通话(因为第一步使用call.listen所以不用指定到某个地址) 
    private void Call()
    {
        string Listen_adress = "mainlogin" + Jump_date_all.Instance_data.call_sock_sessionid;
        // Listens rather than dials; the answering side connects by calling this same address.
        mCall.Listen(Listen_adress);
        mState = SimpleCallState.Calling;

        show_me_pic.gameObject.SetActive(false);
        //发送给对方套话说挂定电话响（让对方挂电话）(用于本地模式匹配对话)
        Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "CALLVIDEO", Jump_date_all.Instance_data.call_sock_sessionid);
    }

    private void Error(string errormsg)
    {
        Debug.LogError("Receiver: Error during state " + mState.ToString() + ": " + errormsg);
        mState = SimpleCallState.Error;
    }

    private void Log(string msg)
    {
        Debug.Log("Receiver: " + msg);
    }

}
