/*
 * Signs a user in through WeChat and routes them to the next scene. A button press checks that the
 * agreement is accepted, that the platform code is 1 and that WeChat is installed, then subscribes
 * WeChatLogonCallback and starts the WeChat login. The callback posts the returned profile to the
 * registration API, stores the account in user_data and persists it. It then either shows a
 * message for a blocked or failed login or loads the sex-selection or index scene, and it
 * unsubscribes itself each time it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;



[System.Serializable]
public class WeChatData
{
	/// <summary>
	/// Token fields are all kept as strings, including expires_in.
	/// </summary>
	public string access_token;
	public string expires_in;
	public string refresh_token;
	public string openid;
	public string scope;
}

[System.Serializable]
public class WeChatUserData
{
	public string openid;

	public string nickname;

	public int sex;

	public string province;

	public string city;

	public string country;

	public string headimgurl;

	public string[] privilege;

	public string unionid;
}



public class WeChatLogonTest : MonoBehaviour
{
	private WeChatComponent weChatComponent;
	/// <summary>
	/// Wired to TestWechatLogon in Start, so it must be assigned before Start runs.
	/// </summary>
	public Button reg_load_button;
	// Use this for initialization  
	void Start()
	{
		reg_load_button.onClick.AddListener(TestWechatLogon);
		// If no object named WeChatComponent exists, Find returns null and this line throws.
		weChatComponent = (GameObject.Find("WeChatComponent")).GetComponent<WeChatComponent>();
	}

	private void TestWechatLogon()
	{

		if (mainstart.bit_ok == true)
		{
			if (mainstart.run_system_platform ==1)
			{
				if (weChatComponent.IsWechatInstalled())
				{
					// Removed again at the end of WeChatLogonCallback.
					weChatComponent.weChatLogonCallback += this.WeChatLogonCallback;
					weChatComponent.WeChatLogon("china");
				}
				else
				{
					mainstart.show_messagebox_ok_button(gameObject, "请先安装微信");
				}
			}
			else
			{
				mainstart.show_messagebox_ok_button(gameObject, "平台不支持");
			}
		}
		else
		{
			mainstart.show_messagebox_ok_button(gameObject, "请先阅读协议且同意协议");
		}

	}


	/// <summary>
	/// A null userData is treated as a cancelled login.
	/// </summary>
	private void WeChatLogonCallback(WeChatUserData userData)
	{
		if (userData != null)
		{
			WWWForm infos = mainstart.sign_data_ret.SDK_login_REG(userData.openid,userData.nickname,userData.sex.ToString(),userData.headimgurl);
			HttpHelper.Request(this, web_api.regSDKwx,
			HttpHelper.MethodType.POST,
			infos,
			(value) =>
			{
				user_auto_login_one jsondata = (user_auto_login_one)JsonConvert.DeserializeObject(value.ToString(), typeof(user_auto_login_one));
				if (jsondata.code == 200)
				{
					user_data.userid = jsondata.data.userid;
					user_data.user_toke = userData.openid;
					user_data.username = jsondata.data.username;
					user_data.password = jsondata.data.userpassword;
					// WeChat sex 0 becomes 2, 1 stays 1, and any other value becomes 0; for
					// example, 2 maps to 0.
					if (userData.sex == 0)
					{
						user_data.user_sex = 2;
					}
					else if (userData.sex == 1)
					{
						user_data.user_sex = 1;
					}
					else
					{
						user_data.user_sex = 0;
					}
					user_data.user_announcer = jsondata.data.user_announcer;
					GameData_head gamedata = new GameData_head();
					// Runs before the disabled and state checks, so the account is saved even when
					// login is then refused.
					gamedata.wr_xml();
					// Account status is checked before device and IP state, so a disabled account
					// reports that even when state_login is also 3 or 4.
					if (jsondata.data.user_disabled == 1)
					{
						mainstart.show_messagebox_ok_button(this.gameObject, "帐号被禁用");
					}
					else if (jsondata.data.user_disabled == 2)
					{
						mainstart.show_messagebox_ok_button(this.gameObject, "帐号已注销");
					}
					else if (jsondata.data.state_login == 3)
					{
						mainstart.show_messagebox_ok_button(this.gameObject, "设备号被禁");
					}
					else if (jsondata.data.state_login == 4)
					{
						mainstart.show_messagebox_ok_button(this.gameObject, "ip禁止登陆");
					}
					else
					{
						if ((jsondata.data.state_login == 5))
						{
							mainstart.show_messagebox_ok_button(this.gameObject, "此设备已登陆或注册过");
						}
						else
						{

							// Only this combination counts as success; any other state_login
							// value, such as 0 or 2, shows the login-failed message.
							if (user_data.userid > 0 && jsondata.data.user_disabled == 0 && jsondata.data.state_login == 1)
							{
								PlayerPrefs.SetInt("fist_add", 1);
								PlayerPrefs.SetInt("user_xy_love_bit", 1);
								mainstart.wx_bit_regedit = true;
								if (jsondata.data.isnew == 1)
								{
									// New users whose sex mapped to 2 (WeChat value 0) choose
									// their sex first; everyone else goes to the index scene.
									if (user_data.user_sex == 2)
									{
										//性别
										SceneManager.LoadScene(scenes_def.sele_sex);
									}
									else
									{
										SceneManager.LoadScene(scenes_def.index);
									}
								}
								else
								{
									SceneManager.LoadScene(scenes_def.index);
								}
							}
							else
							{

								mainstart.show_messagebox_ok_button(this.gameObject, "登陆失败");
							}
						}
					}

				}
				else
				{
					mainstart.show_messagebox_ok_button(this.gameObject, "平台登陆失败");
				}
			}, "TEXT");

		}

		else
		{
			mainstart.show_messagebox_ok_button(this.gameObject, "取消登录");
		}
		// Runs right after the request is started, not when it finishes; the HTTP callback does
		// not rely on the subscription.
		weChatComponent.weChatLogonCallback -= this.WeChatLogonCallback;
	}
}
