using Byn.Awrtc;
using Byn.Awrtc.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores this object in the static Instance, so the last one to wake replaces any earlier
/// one.
/// </summary>
public class Call_data_list : MonoBehaviour {
    public static Call_data_list Instance = null;

    NetworkConfig netConf;

    string address = "";
    public ICall mCall;
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        //Request platform dependent permissions needed by this example.
        StartCoroutine(ExampleGlobals.RequestPermissions(true, true));

        // The call is only created once the factory reports ready. If it fails, mCall stays null
        // and Update and OnDestroy do nothing.
        UnityCallFactory.EnsureInit(OnCallFactoryReady, OnCallFactoryFailed);
    }
    /// <summary>
    /// The call factory is ready and everything can be started.
    /// </summary>
    private void OnCallFactoryReady()
    {
        UnityCallFactory.Instance.RequestLogLevel(UnityCallFactory.LogLevel.Debug);

        InitExample();
    }

    /// <summary>
    /// The call factory failed to initialize.
    /// </summary>
    /// <param name="error">A description of the error if provided.</param>
    private void OnCallFactoryFailed(string error)
    {
        Debug.LogError(typeof(CallApp).Name + " can't start. The " + typeof(UnityCallFactory).Name + " failed to initialize with following error: " + error);
    }

    private void InitExample()
    {
        netConf = new NetworkConfig();
        // Conference mode lets several peers join one address instead of a single one-to-one
        // connection.
        netConf.IsConference = true;

        netConf.SignalingUrl = "ws://203.0.113.10:12776/testshared";
        netConf.IceServers.Add(new IceServer(ExampleGlobals.StunUrl, "", ""));
        netConf.IceServers.Add(ExampleGlobals.DefaultIceServer);
        netConf.IceServers.Add(new IceServer(ExampleGlobals.BackupStunUrl, "", ""));

        // Every client with the same session id builds the same address, so they all end up in one
        // shared room.
        address = "mainlogin"+ Jump_date_all.Instance_data.call_sock_sessionid;

        //Setup the call object to send local audio but no video
        MediaConfig config = new MediaConfig();
        config.Video = false;
        config.Audio = true;

        //Create a call object based on the configuration settings. 
        mCall = Byn.Awrtc.Unity.UnityCallFactory.Instance.Create(netConf);

        //Register for events like incoming calls.
        //Use this.OnCallEvent if your using a derived class to OnCallEvent.
        //Make sure unity is fully restartet when done. 
        //Editor/playmode and multiple builds are sharing data quite a bit. 
        mCall.CallEvent += new CallEventHandler(OnCallEvent);

        //Apply configuration settings from above.
        mCall.Configure(config);
    }
    /// <summary>
    /// Event handler for the configuration result and listening errors.
    /// </summary>
    void OnCallEvent(object src, CallEventArgs args)
    {
        ICall call = (src as ICall);

        if (args.Type == CallEventType.ConfigurationComplete)
        {
            // Listen has to wait for ConfigurationComplete. The address is read here, when the
            // event fires.
            call.Listen(address);
            // Mute is set right after Listen, so the local microphone starts muted.
            call.SetMute(true);

        }
        else if (args.Type == CallEventType.CallAccepted)
        {
            
        }
        else if (args.Type == CallEventType.ConfigurationFailed || args.Type == CallEventType.ListeningFailed)
        {
            Debug.LogError(": failed" );
        }
    }
    /// <summary>
    /// Shutting down listeners and calls.
    /// </summary>
    void OnDestroy()
    {
        if (mCall != null)
        {
            mCall.Dispose();
            // Clearing the field stops Update from using the call after it has been disposed.
            mCall = null;
        }
    }
    void Update()
    {
        //Update the call to trigger queued up events either your OnCallEvent. 
        //If you don't update the call won't do anything and OnCallEvent won't be triggered.
        if (mCall != null)
        {
            mCall.Update();
        }
    }

}
