/*
 * Runs the listening side of a two-party, audio-only call and tells the other user to connect.
 * After permissions are requested and UnityCallFactory is ready, InitExample builds the network
 * config and SenderSetup creates and configures the call. On ConfigurationComplete it listens on
 * the session address and sends a CALLSOUND message carrying the session id. Update drives the
 * call, mirrors the global mute flag and, after acceptance, sends a status message every 40
 * seconds. Failures and the end of the call raise the shared shutdown_call flag rather than
 * disposing the call.
 */
using Byn.Awrtc;
using Byn.Awrtc.Unity;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Byn.Awrtc.Unity.UnityCallFactory;

/**
 * Small example that sends a call to another device / event.
 * */
public class SoundCall_Send : MonoBehaviour
{
	#region private vars
	/// <summary>
	/// Null before SenderSetup and after disposal; Update skips all work while it is null.
	/// </summary>
	ICall sender;
	NetworkConfig netConf;
	string address;
	bool call_ok_bit = false;
	#endregion
	// Use this for initialization
	void Start()
	{
		StartCoroutine(ExampleGlobals.RequestPermissions(true, true));
		UnityCallFactory.EnsureInit(OnCallFactoryReady, OnCallFactoryFailed);
	}

	void OnCallFactoryReady()
	{
		UnityCallFactory.Instance.RequestLogLevel(UnityCallFactory.LogLevel.Info);
		InitExample();
	}

	void OnCallFactoryFailed(string error)
	{
		Debug.LogError(nameof(CallApp) +
			" can't start. The " + typeof(UnityCallFactory).Name + " failed to initialize with following error: " +
			error);
	}

	void InitExample()
	{

		if (UnityCallFactory.Instance == null)
		{
			Debug.LogError("UnityCallFactory missing. Platform not supported / dll's missing?");
			return;
		}
		// Same "mainlogin" plus session id form as in SoundCall_Accept, which dials this address.
		address = "mainlogin"+Jump_date_all.Instance_data.call_sock_sessionid;
		netConf = new NetworkConfig();
		
		netConf.SignalingUrl = "ws://203.0.113.10:12776/callapp";
		netConf.IceServers.Add(new IceServer(ExampleGlobals.StunUrl, "", ""));
		netConf.IceServers.Add(ExampleGlobals.DefaultIceServer);
		netConf.IceServers.Add(new IceServer(ExampleGlobals.BackupStunUrl, "", ""));
		SenderSetup();
	}

	void Update()
	{
		if (sender != null)
		{
			sender.Update();//Keeps the sender working.
			if (call_ok_bit == true)
			{
				// The timer restarts on each send, so after acceptance at time 0, messages go at
				// about 40 s, 80 s and 120 s, each with status "2" and false as the last argument.
				if ((DateTime.Now - dt_start).TotalSeconds >= 40)
				{
					dt_start = DateTime.Now;
					string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "2", Jump_date_all.Instance_data.call_sock_sessionid,"1", false);
					Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
					mainstart.show_return_code_run = true;
					mainstart.show_return_code_time_run = System.DateTime.Now;
				}
			}

			// Re-applied every frame from mainstart.mac_mute.
			sender.SetMute(mainstart.mac_mute);
		}
	}

	void SenderSetup()
	{
		Debug.Log("sender setup");
		sender = UnityCallFactory.Instance.Create(netConf);
		MediaConfig mediaConf = new MediaConfig();
		mediaConf.Video = false;
		mediaConf.Audio = true;

		sender.CallEvent += Sender_CallEvent;
		sender.Configure(mediaConf);
		//listen for the configuration to complete - see Sender_CallEvent
	}
	

	/// <summary>
	/// The parameter named sender shadows the field, which is why the field is reached through
	/// this.sender below.
	/// </summary>
	void Sender_CallEvent(object sender, CallEventArgs e)
	{
		if (e.Type == CallEventType.ConfigurationComplete)
		{
			Debug.Log("sender configuration done. Listening on address " + address);
			// Listening starts before the CALLSOUND message goes out, so the peer is invited only
			// once the address is open.
			this.sender.Listen(address);
			Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "CALLSOUND", Jump_date_all.Instance_data.call_sock_sessionid);
		}
		else if (e.Type == CallEventType.ConfigurationFailed)
		{
			Jump_date_all.Instance_data.shutdown_call = true;
			Debug.LogError("sender failed to access the audio device");
		}
		else if (e.Type == CallEventType.ConnectionFailed || e.Type == CallEventType.ListeningFailed)
		{

		
			Jump_date_all.Instance_data.shutdown_call = true;
			Debug.LogError("sender failed to connect");
		}
		else if (e.Type == CallEventType.CallAccepted)
		{
			Jump_date_all.Instance_data.call_OK_line = true;
			// Stops the outgoing ring sound held by Calling once the peer accepts.
			Calling.Instance_Calling.audi_call.Stop();//止拨打声音
			// Status "0" announces acceptance; call_ok_bit and dt_start then start the periodic
			// updates in Update.
			string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "0", Jump_date_all.Instance_data.call_sock_sessionid, "1", false);
			Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
			call_ok_bit = true;
			dt_start = DateTime.Now;
			Debug.Log("sender CallAccepted");
		}
		else if (e.Type == CallEventType.CallEnded)
		{
			//通话结束
			Jump_date_all.Instance_data.shutdown_call = true;
			Debug.Log("sender received CallEnded event");
		}
	}

	void OnDestroy()
	{
		if (sender != null)
		{
			// Unlike Cleanup, this path does not force a garbage collection.
			sender.Dispose();
			sender = null;
		}
	}

	public void Cleanup()
	{
		if (sender != null)
		{
			sender.Dispose();
			sender = null;
			GC.Collect(); // Collect C# resources asap.
			GC.WaitForPendingFinalizers(); // wait for C# resources to be collected.
		}
	}

	private DateTime dt_start = DateTime.Now;
}
