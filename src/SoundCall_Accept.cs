/*
 * Runs the side of a two-party, audio-only call that dials a shared address, and reports call
 * status to the other user through Jump_date_all's messaging. Start requests permissions and waits
 * for UnityCallFactory. Once it is ready, InitExample builds the network config and SetupReceiver
 * creates and configures the call, whose ConfigurationComplete event then dials. Update drives the
 * call each frame, mirrors the global mute flag and, after acceptance, sends a status message
 * every 40 seconds. Failures and the end of the call only raise the shared shutdown_call flag, and
 * Cleanup or OnDestroy disposes the call.
 */
using Byn.Awrtc;
using Byn.Awrtc.Unity;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Byn.Awrtc.Unity.UnityCallFactory;

/**
 * Example receiver that accepts incoming calls.
 * */
public class SoundCall_Accept : MonoBehaviour
{
	/// <summary>
	/// Null until SetupReceiver runs and again after disposal; Update and both dispose paths check
	/// it before use.
	/// </summary>
	ICall receiver;
	NetworkConfig netConf;
	string address;
	/// <summary>
	/// Set on CallAccepted and never cleared here, so the 40-second status messages continue until
	/// the call is disposed.
	/// </summary>
	bool call_ok_bit = false;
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
		// Both ends build the address from the same session id, so this must match the address the
		// listening side opens.
		address = "mainlogin"+Jump_date_all.Instance_data.call_sock_sessionid;
		netConf = new NetworkConfig();
		
		netConf.SignalingUrl = "ws://203.0.113.10:12776/callapp";
		// ICE servers are added in order: primary STUN, the default server, then a backup STUN.
		netConf.IceServers.Add(new IceServer(ExampleGlobals.StunUrl, "", ""));
		netConf.IceServers.Add(ExampleGlobals.DefaultIceServer);
		netConf.IceServers.Add(new IceServer(ExampleGlobals.BackupStunUrl, "", ""));
		SetupReceiver();
	}


	void SetupReceiver()
	{
		Debug.Log("receiver setup");
		MediaConfig mediaConf = new MediaConfig();
		mediaConf.Video = false;
		mediaConf.Audio = true;
		receiver = UnityCallFactory.Instance.Create(netConf);
		//see ReceiverEvent
		receiver.CallEvent += Receiver_CallEvent;
		// Configure only starts setup; its outcome arrives as a CallEvent handled in
		// Receiver_CallEvent, which dials on success.
		receiver.Configure(mediaConf);
	}



	// Update is called once per frame
	void Update()
	{
		if (receiver != null)
		{
			receiver.Update();//Keeps the receiver working.

			if (call_ok_bit == true)
			{
				// dt_start is reset on acceptance, so with acceptance at time 0, messages go out
				// on the first frames at or after 40 s, 80 s and so on, each with status "2".
				if ((DateTime.Now - dt_start).TotalSeconds >= 40)
				{
					dt_start = DateTime.Now;
					string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "2", Jump_date_all.Instance_data.call_sock_sessionid, "1", true);
					Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
					mainstart.show_return_code_run = true;
					mainstart.show_return_code_time_run = System.DateTime.Now;
				}
			}

			// Applied every frame, so a change to mainstart.mac_mute anywhere takes effect on the
			// next frame.
			receiver.SetMute(mainstart.mac_mute);
		}
	}

	/**
 * Receiver configuration done: Start listening on the passed address.
 * */
	void Receiver_CallEvent(object sender, CallEventArgs e)
	{
		if (e.Type == CallEventType.ConfigurationComplete)
		{
			Debug.Log("receiver configuration done. Listening on address " + address);
			// Dials the shared address, so the other side must already be listening on it for the
			// connection to succeed.
			receiver.Call(address);
		}
		else if (e.Type == CallEventType.WaitForIncomingCall)
		{
			Debug.Log("receiver is ready to accept incoming calls");
		}
		else if (e.Type == CallEventType.ListeningFailed || e.Type == CallEventType.ConnectionFailed || e.Type == CallEventType.ConfigurationFailed)
		{
			// All three failure kinds are handled alike: only the shared flag is raised, and the
			// call is not disposed here.
			Jump_date_all.Instance_data.shutdown_call = true;
		}
		else if (e.Type == CallEventType.CallAccepted)
		{
			Jump_date_all.Instance_data.call_OK_line = true;
			// Status "0" marks acceptance; the last argument is true on this side and false in
			// SoundCall_Send.
			string json = mainstart.show_call_data_json(Jump_date_all.Instance_data.user_id_call, "0", Jump_date_all.Instance_data.call_sock_sessionid, "1", true);
			Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-" + Jump_date_all.Instance_data.user_id_call, "M76", json);
			call_ok_bit = true;
			dt_start = DateTime.Now;

		}
		else if (e.Type == CallEventType.CallEnded)
		{
			Jump_date_all.Instance_data.shutdown_call = true;
		}
	}

	void OnDestroy()
	{
		if (receiver != null)
		{
			// OnDestroy and Cleanup do the same work, so calling Cleanup first leaves OnDestroy
			// with nothing to do.
			receiver.Dispose();
			receiver = null;
			GC.Collect(); // Collect C# resources asap.
			GC.WaitForPendingFinalizers(); // wait for C# resources to be collected.
		}
	}
	public void Cleanup()
	{
		if (receiver != null)
		{
			receiver.Dispose();
			receiver = null;
			GC.Collect(); // Collect C# resources asap.
			GC.WaitForPendingFinalizers(); // wait for C# resources to be collected.
		}
	}

	private DateTime dt_start = DateTime.Now;
}
