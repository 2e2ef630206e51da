/*
 * Keeps one TCP connection to a service, reads text frames from it on a background thread and
 * turns each frame into changes to static state in mainstart and user_data. Awake stores the
 * instance, connects through Init and schedules sock_ling_ag to send a T0 frame every 10 seconds
 * after a 30-second delay. The receive loop appends decoded text to a buffer, cuts whole frames at
 * the end marker and hands each to Sp_Smessage. Sp_Smessage switches on the frame's type field:
 * most cases set flags or fill lists for other code to act on, and some reply at once through
 * Send_Message. Text meant for a message box is passed through message_info, which Update reads on
 * the main thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;

public class load_show_sock : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened component.
	/// </summary>
	public static load_show_sock Instance_data;

	/// <summary>
	/// Written by the receive thread in the A7, GIFTM and GIFTMBAG cases and emptied by Update; an
	/// empty string means there is nothing to show.
	/// </summary>
	private string message_info = string.Empty;

	private Socket clientSocket;

	private string Message_Ent;

	/// <summary>
	/// Holds received text that has not yet been cut into frames. It can end with the start of a
	/// frame whose remaining bytes come in a later read.
	/// </summary>
	private string Message;

	/// <summary>
	/// Holds the frame just cut from Message; it is set to null once the frame has been dispatched.
	/// </summary>
	private string Message_two;

	/// <summary>
	/// Filled by the out parameter of Receive; that overload reports socket errors here instead of
	/// throwing them.
	/// </summary>
	private SocketError showcode = SocketError.NotConnected;

	/// <summary>
	/// Makes the A19 case build the reset copy of the seat list only the first time it runs for
	/// this component.
	/// </summary>
	private bool get_mac;

	/// <summary>
	/// One decoder serves every read, so its state carries over from one Receive call to the next.
	/// It is used only by the receive thread.
	/// </summary>
	private Decoder utf8_decoder = Encoding.UTF8.GetDecoder();

	private void Awake()
	{
		Instance_data = this;
		Init();
		// Unity finds the method by this string, so renaming sock_ling_ag without changing the
		// string stops the repeating send.
		InvokeRepeating("sock_ling_ag", 30f, 10f);
	}

	private void Update()
	{
		// Taken and cleared in one step, so a text the receive thread sets meanwhile is kept.
		string info = Interlocked.Exchange(ref message_info, string.Empty);
		if (info.Length > 0)
		{
			// Showing the box is UI work and stays on the main thread, which is why the receive
			// thread only sets message_info.
			mainstart.show_messagebox(mainstart.ret_canvase_act_name_obj().gameObject, info);
		}
	}

	private void sock_ling_ag()
	{
		// If the socket is closed or the send throws, Send_Message sets mainstart.login_sock_bool
		// to 2.
		Send_Message(user_data.userid + "-0", "T0", "777");
	}

	/// <summary>
	/// Connects synchronously on the main thread, starts the background receive loop and, when
	/// mainstart.ag_ling_sock is set, sends the L1 login with device number and version. A
	/// failure to connect closes the socket, so later sends fail.
	/// </summary>
	private void Init()
	{
		// Address and port are parsed before the try block, so an exception from parsing or from
		// Convert.ToInt32 is not caught here and leaves Init.
		IPAddress address = IPAddress.Parse(Jump_date_all.Instance_data.service_ip);
		IPEndPoint remoteEP = new IPEndPoint(address, Convert.ToInt32(Jump_date_all.Instance_data.service_prot));
		// InterNetwork limits the socket to IPv4 addresses.
		clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		try
		{
			clientSocket.Connect(remoteEP);
			// The thread starts only after Connect succeeds, because its loop ends at once while
			// Connected is false.
			Thread thread = new Thread(Accept_Star);
			thread.IsBackground = true;
			thread.Start();
			if (mainstart.ag_ling_sock)
			{
				// The login is sent after the receive thread has started, so the server's L1 reply
				// can be read and leads to the S8 step in Sp_Smessage.
				Send_Message(user_data.userid + "-" + user_data.password, "L1", mainstart.DeviceNumber + "-" + mainstart.ver);
			}
		}
		catch (Exception)
		{
			clientSocket.Close();
		}
	}

	private void Accept_Star()
	{
		// Connected becomes false after close_socke, and that ends the loop.
		while (clientSocket.Connected)
		{
			// A read returns at most 10240 bytes. A longer frame is put together across several
			// reads in Message.
			byte[] buffer = new byte[10240];
			try
			{
				// Blocks until data arrives, the peer closes or an error occurs.
				int count = clientSocket.Receive(buffer, 0, buffer.Length, SocketFlags.None, out showcode);
				if (showcode != SocketError.Success)
				{
					close_socke();
					break;
				}
				// Only the bytes read are decoded; the decoder keeps a character split across two
				// reads until its other bytes arrive.
				char[] chars = new char[buffer.Length];
				Message_Ent = new string(chars, 0, utf8_decoder.GetChars(buffer, 0, count, chars, 0));
				Message += Message_Ent;
				// An empty read is the peer closing the link, so the socket is closed and the
				// receive thread ends.
				if (count == 0)
				{
					close_socke();
					break;
				}
				// The body runs at least once and repeats while the buffer still holds both
				// markers. For example, with Message "α|1|S7|x|γα|1|A1" the first pass cuts
				// "α|1|S7|x|γ" and leaves "α|1|A1". That remainder has no end marker, so the loop
				// stops and waits for the next read.
				do
				{
					try
					{
						if (Message.IndexOf("γ") > -1)
						{
							Message_two = mainstart.GetFirstStr(Message, "γ");
							// The end marker is added back so that Message_two.Length also covers
							// the marker when it is removed from the front of Message.
							Message_two += "γ";
							if (Message != null && Message.Length > 0)
							{
								Message = Message.Remove(0, Message_two.Length);
							}
							// After the append, the end-marker test always passes, so this check
							// only requires a start marker inside the cut text.
							if (Message_two.IndexOf("α") > -1 && Message_two.IndexOf("γ") > -1)
							{
								// A frame has the form α|userid|type|message|γ, as built by
								// Build_Frame, so a well-formed frame splits into five fields with
								// the markers at index 0 and 4.
								string[] fields = Message_two.Split('|');
								string start_mark = fields[0];
								string end_mark = fields[4];
								// A payload that contains '|' moves the end marker past index 4,
								// and the frame is skipped. A frame with fewer than five fields
								// makes fields[4] throw, and the inner catch drops it.
								if (start_mark == "α" && end_mark == "γ")
								{
									// Dispatch runs on the receive thread, so each case writes
									// mainstart and user_data statics from this thread.
									Sp_Smessage(Message_two, Jump_date_all.Instance_data.service_ip);
									Message_two = null;
								}
							}
						}
					}
					catch (Exception ex)
					{
						// A frame that fails to parse or dispatch is dropped; the frames after it are
						// still read.
						Debug.Log(ex.StackTrace);
					}
				}
				while (Message.IndexOf("α") > -1 && Message.IndexOf("γ") > -1);
			}
			catch (Exception ex)
			{
				Debug.Log(ex.StackTrace);
				// The socket is closed only when the exception text contains one of these two
				// phrases. Any exception, matched or not, ends the receive loop through the break.
				if (ex.Message.IndexOf("远程主机强迫关闭了一个现有的连接") > -1)
				{
					close_socke();
				}
				if (ex.Message.IndexOf("关闭") > -1)
				{
					close_socke();
				}
				break;
			}
		}
	}

	private void Sp_Smessage(string messages, string ip)
	{
		// Field 2 is the frame type and field 3 is its payload; fields 0 and 1 are not read here.
		string[] array = messages.Split('|');
		string text = array[2];
		string text3 = array[3];
		if (text == null)
		{
			return;
		}
		switch (text)
		{
		case "L1":
		{
			// Login chain: the L1 reply sends S8 with "0-" and a timestamp from
			// ConvertDateTimeToInt. An S8 reply of "200" then sends A19 and QUPLAY.
			string userid = user_data.userid + "-" + Jump_date_all.Instance_data.service_id;
			string type = "S8";
			string message = "0-" + mainstart.ConvertDateTimeToInt(DateTime.Now);
			Send_Message(userid, type, message);
			break;
		}
		case "S8":
			Debug.Log("聊天室返回：" + text3);
			if (text3 == "200")
			{
				Send_Message(user_data.userid + "-" + Jump_date_all.Instance_data.service_id, "A19", "1");
				Send_Message(user_data.userid + "-0", "QUPLAY", "1");
				mainstart.on_user_list_game = true;
			}
			break;
		case "PUSHINFO":
			mainstart.PUSHINFO.Add(text3);
			break;
		case "WIN":
		{
			// The payload is comma-separated as uid,state,userid. For example "5,1,42" gives
			// message_uid 5, back_service_state 1 and userid 42.
			string[] parts = text3.Split(',');
			send_accpet_text win_item = new send_accpet_text
			{
				userid = parts[2],
				message_uid = parts[0],
				back_service_state = parts[1]
			};
			mainstart.win_item_show.Add(win_item);
			mainstart.win_item_start.Add(parts[2]);
			mainstart.lev_win_get_item_bool = true;
			mainstart.point_start = true;
			break;
		}
		case "POINTFOOD":
			mainstart.lev_win_run_item = JsonConvert.DeserializeObject<List<lev_win_run>>(text3);
			mainstart.lev_win_run_item_bool = true;
			break;
		case "USERFOOD":
			mainstart.game_win_user = JsonConvert.DeserializeObject<List<game_win>>(text3);
			mainstart.game_win_user_bool = true;
			break;
		case "A15":
			mainstart.room_bit_quit = true;
			break;
		case "A21":
			if (text3 == "200")
			{
				mainstart.room_mai_xiamai = true;
			}
			break;
		case "A19":
			// The live seat list is replaced on every A19 frame.
			mainstart.mac_disp_zuowei_list = JsonConvert.DeserializeObject<List<mac_disp_zuowei>>(text3);
			if (!get_mac)
			{
				mainstart.mac_disp_zuowei_list_temp.Clear();
				get_mac = true;
				// The copy is deserialized separately, so clearing the fields below leaves
				// mac_disp_zuowei_list unchanged.
				mainstart.mac_disp_zuowei_list_temp = JsonConvert.DeserializeObject<List<mac_disp_zuowei>>(text3);
				for (int i = 0; i < mainstart.mac_disp_zuowei_list_temp.Count; i++)
				{
					mac_disp_zuowei mac_disp_zuowei = mainstart.mac_disp_zuowei_list_temp[i];
					mac_disp_zuowei.state = "0";
					mac_disp_zuowei.userid = "0";
					mac_disp_zuowei.userid_show = "";
					mac_disp_zuowei.userpic = "";
					mac_disp_zuowei.usernmae = "";
					mac_disp_zuowei.macsound = "0";
					mac_disp_zuowei.user_employ_frame = "";
					mac_disp_zuowei.at_type = 0;
					mac_disp_zuowei.game_type = 0;
					mac_disp_zuowei.love_int = 0;
				}
			}
			mainstart.accpet_mac_json = true;
			break;
		case "MUTIME":
			// Replies with the current play time to two decimals, a dash and the received payload.
			// For example, 12.5 with payload "9" sends "12.50-9".
			Send_Message(user_data.userid + "-0", "PYTIME", mainstart.play_music_time_number.ToString("F2") + "-" + text3);
			break;
		case "PYTIME":
			if (text3.Length > 0)
			{
				mainstart.play_music_time_number = (float)Convert.ToDouble(text3);
			}
			// The flag is raised whenever the stored time is positive, even if this frame's
			// payload was empty.
			if (mainstart.play_music_time_number > 0f)
			{
				mainstart.play_room_bit_time = true;
			}
			break;
		case "PLAYSOU":
			if (text3.Length != 0)
			{
				mainstart.play_music_soumd_number = (float)Convert.ToDouble(text3);
			}
			break;
		case "QUPLAY":
		{
			// The payload must split into exactly four parts: name, url, volume and flag. A url
			// that contains '-' changes the count, and the frame is ignored.
			string[] parts = text3.Split('-');
			if (parts.Length != 4)
			{
				return;
			}
			if (parts[2].Length > 0)
			{
				mainstart.play_music_soumd_number = (float)Convert.ToDouble(parts[2]);
			}
			mainstart.play_music_url = parts[1];
			mainstart.play_music_name = parts[0];
			if (parts[3].Length > 0)
			{
				// Convert.ToBoolean accepts only "True" or "False" text, ignoring case.
				mainstart.musi_Btn_pay_sound_close = Convert.ToBoolean(parts[3]);
			}
			mainstart.play_room_bit_url = true;
			break;
		}
		case "PLAY":
		{
			// The payload is index,time with an optional third field. Only the presence of the
			// third field counts; its value is not read.
			string[] parts = text3.Split(',');
			mainstart.play_music_int = Convert.ToInt32(parts[0]);
			mainstart.play_music_time = (float)Convert.ToDouble(parts[1]);
			if (parts.Length == 3)
			{
				mainstart.py_gamemus_f = true;
			}
			mainstart.py_gamemusbg = true;
			break;
		}
		case "DEISOUND":
			mainstart.py_gamemusicorbg = true;
			mainstart.play_gamemusic_index = Convert.ToInt32(text3);
			break;
		case "ZSOUND":
			mainstart.py_ZSOUND = true;
			break;
		case "ROLELEV":
			mainstart.ag_user_lev_info = true;
			break;
		case "PLAYAT":
			if (text3 != "0")
			{
				mainstart.py_gamemusicorbg = true;
				mainstart.play_gamemusic_index = Convert.ToInt32(text3);
			}
			break;
		case "A7":
		{
			// The payload is code-position. Only code 200 reads parts[1]; a code not listed leaves
			// message_info as it was.
			string[] parts = text3.Split('-');
			if (parts[0] == "200")
			{
				mainstart.mac_up_bit = true;
				mainstart.weiz_shang_mac.Add(Convert.ToInt32(parts[1]));
				message_info = "成功";
			}
			else if (parts[0] == "201")
			{
				message_info = "参数个数不对";
			}
			else if (parts[0] == "202")
			{
				message_info = "格式错误";
			}
			else if (parts[0] == "203")
			{
				message_info = "上麦方式错误";
			}
			else if (parts[0] == "204")
			{
				message_info = "麦上有人";
			}
			else if (parts[0] == "205")
			{
				message_info = "用户不在线";
			}
			else if (parts[0] == "206")
			{
				message_info = "不是管理员或房主";
			}
			else if (parts[0] == "209")
			{
				message_info = "麦被锁";
			}
			break;
		}
		case "S73":
			Send_Message(user_data.userid + "-" + Jump_date_all.Instance_data.service_id, "A19", "1");
			break;
		case "POINT_S":
			mainstart.point_s_item.Add(text3);
			break;
		case "S3":
			mainstart.close_room_accpet.Add(text3);
			break;
		case "S7":
			mainstart.on_user_list_game = true;
			break;
		case "S4":
		{
			string[] parts = text3.Split('-');
			// Only a code-200 payload with exactly eight parts adds a user; parts 5 and 6 are not
			// read.
			if (parts.Length != 8 || !(parts[0] == "200"))
			{
				return;
			}
			room_in_calss room_user = new room_in_calss
			{
				Userid = parts[1],
				UserName = parts[2],
				user_pic = parts[4],
				user_in_room = parts[3],
				user_sex = parts[7]
			};
			mainstart.room_list_come_in.Add(room_user);
			break;
		}
		case "S5":
		{
			Message_Format message_Format = JsonConvert.DeserializeObject<Message_Format>(text3);
			mainstart.mess_list_accpet_temp_room.Add(message_Format);
			// Every message is queued, but only a nonzero userid also adds an entry to
			// room_list_say.
			if (message_Format.userid != 0)
			{
				mainstart.room_list_say.Add(new user_line_show
				{
					userid = message_Format.userid,
					user_pic = message_Format.user_pic,
					username = message_Format.username,
					user_sex = message_Format.message_text
				});
			}
			mainstart.show_message_box_accpet = true;
			break;
		}
		case "GIFTM":
		{
			// The payload is code-messageid. Code 300 marks the send as done; every other code
			// marks it as failed and picks its text from show_exp_app.
			string[] parts = text3.Split('-');
			if (parts.Length != 2)
			{
				return;
			}
			mainstart.update_gift_state_accpet(parts[0], parts[1]);
			send_back_sock_info send_back_sock_info = new send_back_sock_info();
			send_back_sock_info.message_id = parts[1];
			if (parts[0] == "300")
			{
				message_info = mainstart.show_exp_app[42];
				send_back_sock_info.send_bit = true;
			}
			else if (parts[0] == "316")
			{
				send_back_sock_info.send_bit = false;
				message_info = mainstart.show_exp_app[40];
			}
			else if (parts[0] == "307")
			{
				send_back_sock_info.send_bit = false;
				message_info = mainstart.show_exp_app[43];
			}
			else
			{
				message_info = mainstart.show_exp_app[44];
				send_back_sock_info.send_bit = false;
			}
			send_back_sock_info.accpet_info = message_info;
			send_back_sock_info.code = "GIFTM";
			mainstart.send_sock_info.Add(send_back_sock_info);
			break;
		}
		case "GIFTMBAG":
		{
			string[] parts = text3.Split('-');
			if (parts.Length != 2)
			{
				return;
			}
			mainstart.update_gift_state_accpet(parts[0], parts[1]);
			send_back_sock_info send_back_sock_info = new send_back_sock_info();
			send_back_sock_info.message_id = parts[1];
			if (parts[0] == "300")
			{
				message_info = mainstart.show_exp_app[42];
				send_back_sock_info.send_bit = true;
			}
			else if (parts[0] == "316")
			{
				send_back_sock_info.send_bit = false;
				message_info = mainstart.show_exp_app[40];
			}
			else if (parts[0] == "307")
			{
				send_back_sock_info.send_bit = false;
				message_info = "背包不足";
			}
			else if (parts[0] == "308")
			{
				send_back_sock_info.send_bit = false;
				message_info = "没有此礼物";
			}
			else
			{
				message_info = mainstart.show_exp_app[44];
				send_back_sock_info.send_bit = false;
			}
			send_back_sock_info.accpet_info = message_info;
			// GIFTMBAG results are queued with the code GIFTM as well, so they are handled the
			// same way as GIFTM results.
			send_back_sock_info.code = "GIFTM";
			mainstart.send_sock_info.Add(send_back_sock_info);
			break;
		}
		case "M34":
		{
			Debug.Log(text3);
			// The payload is giftid:number, for example "12:3".
			string[] parts = text3.Split(':');
			if (parts.Length != 2)
			{
				return;
			}
			user_bag_number user_bag_number = new user_bag_number();
			user_bag_number.giftid = Convert.ToInt32(parts[0]);
			user_bag_number.number = Convert.ToInt32(parts[1]);
			mainstart.user_bag_accpet_number.Add(user_bag_number);
			break;
		}
		case "M13":
			user_data.user_money = Convert.ToDouble(text3);
			break;
		case "M14":
			user_data.user_diamond_money = Convert.ToDouble(text3);
			break;
		case "GIFTMACCPET":
			mainstart.add_send_face_gift_svga_data(Convert.ToInt32(text3), 1, 1);
			break;
		case "MACSTATE":
			mainstart.accpet_mac_json_sound = true;
			mainstart.mac_state_list = JsonConvert.DeserializeObject<List<mac_state>>(text3);
			break;
		case "BUYG1":
			// Only the exact text "200" gives true.
			mainstart.buy_role_one = ((text3 == "200") ? true : false);
			break;
		case "BUYGMONEY":
			mainstart.buy_role_one = ((text3 == "200") ? true : false);
			break;
		case "EFFSEND":
			mainstart.eff_show_die = JsonConvert.DeserializeObject<List<eff_show_clien_show>>(text3);
			break;
		case "NODES":
			// A payload of five characters or fewer, such as "[]", is treated as no nodes: the
			// list is cleared and the flag is lowered.
			if (text3.Length > 5)
			{
				mainstart.food_check_all = JsonConvert.DeserializeObject<List<nodes_food>>(text3);
				mainstart.food_check_update = true;
			}
			else
			{
				mainstart.food_check_all.Clear();
				mainstart.food_check_update = false;
			}
			break;
		case "BOID":
			mainstart.bomd_id.Add(text3);
			break;
		case "FIREDELE":
		{
			string[] parts = text3.Split('-');
			if (parts.Length != 2)
			{
				return;
			}
			fire_dele dele_item = new fire_dele
			{
				eff_id = Convert.ToInt32(parts[0]),
				userid = Convert.ToInt32(parts[1])
			};
			mainstart.dele_one.Add(dele_item);
			break;
		}
		case "ROLENOW":
		{
			string[] parts = text3.Split('-');
			// The payload is room-userid-pic-name; a first field of "0" adds nothing.
			if (parts[0] != "0")
			{
				room_in_calss room_in_calss = new room_in_calss();
				room_in_calss.user_in_room = parts[0];
				room_in_calss.Userid = parts[1];
				room_in_calss.user_pic = parts[2];
				room_in_calss.UserName = parts[3];
				mainstart.run_role_list.Add(room_in_calss);
			}
			break;
		}
		case "BUYGD":
			mainstart.BUYGD_buy_play.Add(text3);
			mainstart.BUYGD_buy_reback = true;
			break;
		case "POINTPLAN":
			mainstart.plan_data_reback_info = JsonConvert.DeserializeObject<List<plan_info>>(text3);
			// Two separate deserializations give two list objects, so changing one list leaves the
			// other as it is.
			mainstart.plan_data_reback = JsonConvert.DeserializeObject<List<plan_info>>(text3);
			break;
		case "POINTDAO":
		{
			diao_info diao_info = JsonConvert.DeserializeObject<diao_info>(text3);
			mainstart.accpet_shend_dao.Add(diao_info);
			break;
		}
		case "DELEPLAN":
			mainstart.dele_plan.Add(text3);
			break;
		case "DWIN":
		{
			string[] parts = text3.Split(',');
			send_accpet_text win_item = new send_accpet_text
			{
				userid = parts[1],
				message_uid = parts[0]
			};
			mainstart.win_item_show.Add(win_item);
			mainstart.lev_win_get_item_bool = true;
			break;
		}
		case "LOST":
		{
			string[] parts = text3.Split(',');
			send_accpet_text lost_item = new send_accpet_text
			{
				userid = parts[1],
				message_uid = parts[0]
			};
			mainstart.lost_item_show.Add(lost_item);
			mainstart.lev_lost_get_item_bool = true;
			mainstart.win_item_start.Add(parts[1]);
			mainstart.point_start = true;
			break;
		}
		case "EFFBOX":
		{
			List<box_eff_time> list = JsonConvert.DeserializeObject<List<box_eff_time>>(text3);
			// A null or empty list adds nothing.
			if (list == null || list.Count <= 0)
			{
				return;
			}
			for (int j = 0; j < list.Count; j++)
			{
				mainstart.box_eff_data.Add(list[j]);
			}
			break;
		}
		case "DELEBOX":
			mainstart.delebox_eff_data.Add(text3);
			break;
		case "GETDAO":
			mainstart.butt_doao = Convert.ToInt32(text3);
			mainstart.butt_doao_bit = true;
			break;
		case "EFFSHOW":
		{
			List<send_eff_time> list = JsonConvert.DeserializeObject<List<send_eff_time>>(text3);
			if (list == null || list.Count <= 0)
			{
				return;
			}
			for (int k = 0; k < list.Count; k++)
			{
				mainstart.duizhang_eff_data.Add(list[k]);
			}
			break;
		}
		case "DELEFFSHOW":
			mainstart.dele_eff_all.Add(text3);
			break;
		case "BUYWIN":
			mainstart.WIN_role = true;
			break;
		case "INFOGN":
			mainstart.mac_disp_zuowei_list = JsonConvert.DeserializeObject<List<mac_disp_zuowei>>(text3);
			mainstart.INFOGN_f5 = true;
			break;
		case "INFOGNDEI":
			mainstart.mac_disp_zuowei_list = JsonConvert.DeserializeObject<List<mac_disp_zuowei>>(text3);
			mainstart.INFOGN_f5_dei = true;
			break;
		case "GOLEDELE":
			mainstart.grid_dele.Add(Convert.ToInt32(text3));
			break;
		case "GOLEONEADD":
		{
			game_win_room_list game_win_room_list = JsonConvert.DeserializeObject<game_win_room_list>(text3);
			mainstart.game_win_room_addone.Add(game_win_room_list);
			break;
		}
		case "GAMEDIAO":
			mainstart.diao_box.Add(Convert.ToInt32(text3));
			break;
		case "GAMEWINSJB":
		{
			string[] parts = text3.Split('-');
			if (parts.Length != 2)
			{
				return;
			}
			gest_user_quang gest_user_quang = new gest_user_quang();
			gest_user_quang.scissor_number = Convert.ToInt32(parts[0]);
			gest_user_quang.food_pic = parts[1];
			mainstart.ges_shituo.Add(gest_user_quang);
			break;
		}
		case "GMMEWINRESTONE":
		{
			game_win_SJB win_sjb = JsonConvert.DeserializeObject<game_win_SJB>(text3);
			mainstart.game_win_SJB_rest_one.Add(win_sjb);
			break;
		}
		case "GMMEWINREST":
		{
			game_win_SJB win_sjb = JsonConvert.DeserializeObject<game_win_SJB>(text3);
			mainstart.game_win_SJB_rest.Add(win_sjb);
			mainstart.game_win_SJB_rest_one.Add(win_sjb);
			break;
		}
		case "GAMEWINFOODGET":
		{
			game_win_SJB win_sjb = JsonConvert.DeserializeObject<game_win_SJB>(text3);
			mainstart.game_winget_food_one.Add(win_sjb);
			break;
		}
		case "GAMEWINFOODGETUSER":
		{
			game_win_SJB win_sjb = JsonConvert.DeserializeObject<game_win_SJB>(text3);
			mainstart.game_winget_food_userall.Add(win_sjb);
			break;
		}
		case "A10":
			mainstart.on_user_list_game = true;
			break;
		case "GAWINBUYFIRE":
			mainstart.game_win_fire_numbet = Convert.ToInt32(text3);
			break;
		case "GETFIREGAMENUMBER":
			mainstart.game_fire_number = Convert.ToInt32(text3);
			break;
		case "RULELOSTWIN":
		{
			Debug.Log(text3);
			user_role_lost_win user_role_lost_win = JsonConvert.DeserializeObject<user_role_lost_win>(text3);
			mainstart.lost_win_all.Add(user_role_lost_win);
			mainstart.lost_all_ui.Add(user_role_lost_win);
			mainstart.win_all_ui.Add(user_role_lost_win);
			break;
		}
		case "JOINPLAY":
			mainstart.play_user_plan = JsonConvert.DeserializeObject<zhuobao_join_plan_play>(text3);
			break;
		case "GAMEMOQI":
			if (text3 == "0")
			{
				mainstart.show_bool_pop = true;
			}
			else
			{
				mainstart.show_bool_pop = false;
			}
			break;
		case "JOINPLAYONE":
			if (text3 == "1")
			{
				// Changes the object that the last JOINPLAY frame deserialized.
				mainstart.play_user_plan.send_money_state = 1;
				mainstart.join_plan_info = true;
			}
			break;
		case "M660":
			mainstart.accpet_add.Add(text3);
			break;
		case "M665":
		case "M668":
			mainstart.send_box_reback.Add(text3);
			break;
		case "G5":
			mainstart.accpet_diang_love.Add(text3);
			break;
		case "APPWXN":
		{
			string[] array_wx = text3.Split(',');
			mainstart.wx_number = array_wx[0];
			mainstart.wx_PIC_addres = array_wx[1];
			mainstart.wx_bit = true;
			break;
		}
		case "ROLERUN":
			if (text3 == "200")
			{
				mainstart.run_role_data = true;
			}
			break;
		case "BUYROLE":
			if (text3 == "200")
			{
				mainstart.ag_role_data = true;
				mainstart.f5_role = true;
			}
			break;
		case "DUHUAN":
			if (text3 == "200")
			{
				mainstart.f5_role = true;
			}
			break;
		}
	}

	private string Build_Frame(string userid, string type, string message)
	{
		// For example, ("7-0", "T0", "777") becomes "α|7-0|T0|777|γ", which splits into the five
		// fields that Accept_Star checks.
		return "α|" + userid + "|" + type + "|" + message + "|γ";
	}

	/// <summary>
	/// Sends synchronously on the caller's thread. It is called from the main thread (Init and the
	/// repeating send) and from the receive thread (replies in Sp_Smessage). Any exception,
	/// including one from a socket already closed by close_socke, returns false and sets
	/// mainstart.login_sock_bool to 2.
	/// </summary>
	public bool Send_Message(string userid, string type, string message)
	{
		bool result = false;
		try
		{
			byte[] bytes = Encoding.UTF8.GetBytes(Build_Frame(userid, type, message));
			clientSocket.Send(bytes);
			result = true;
		}
		catch
		{
			mainstart.login_sock_bool = 2;
			result = false;
		}
		return result;
	}

	public void close_socke()
	{
		// Only the null case is skipped. Calling this again on a closed socket calls Close and
		// Dispose a second time.
		if (clientSocket != null)
		{
			clientSocket.Close();
			clientSocket.Dispose();
			GC.Collect();
			GC.SuppressFinalize(this);
		}
	}
}
