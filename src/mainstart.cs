using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 全局数据: the app's shared state (filled by the screens and by the room socket's receive
/// thread) and its small helpers. Static only.
/// </summary>
public class mainstart
{
    // 版本与设备
    public static string ver = "1.0.0";
    public static string DeviceNumber = device_id();

    // 请求签名
    public static sign_data_form sign_data_ret = new sign_data_form();

    // 服务器回复
    public static Base_key results;
    public static Base_key_appexp appexp;
    public static base_json_key_date base_key_date;
    public static GameData local_GameData;
    public static zhuobao_join_plan_play play_user_plan;
    public static show_box showboxdata;

    /// <summary>
    /// 面板配置: the scene's canvases (Canvas_def names). The scene fills it; when it is empty the
    /// scene's canvases named as in Canvas_def are taken.
    /// </summary>
    public static List<all_scenes_data> all_scenes_data = new List<all_scenes_data>();

    // 列表
    public static List<string> accpet_add = new List<string>();
    public static List<string> accpet_diang_love = new List<string>();  //点赞回复: the moment's id
    public static List<diao_info> accpet_shend_dao = new List<diao_info>();
    public static List<base_gift_key_date> base_key_gift_date = new List<base_gift_key_date>();
    public static List<base_sysface_key_data> base_key_sysface_date = new List<base_sysface_key_data>();
    public static List<string> bomd_id = new List<string>();
    public static List<box_eff_time> box_eff_data = new List<box_eff_time>();
    public static List<role_user> buy_type_role = new List<role_user>();
    public static List<string> BUYGD_buy_play = new List<string>();
    public static List<string> close_room_accpet = new List<string>();
    public static List<string> dele_eff_all = new List<string>();
    public static List<fire_dele> dele_one = new List<fire_dele>();
    public static List<string> dele_plan = new List<string>();
    public static List<string> delebox_eff_data = new List<string>();
    public static List<int> diao_box = new List<int>();
    public static List<send_eff_time> duizhang_eff_data = new List<send_eff_time>();
    public static List<eff_show_clien_show> eff_show_die = new List<eff_show_clien_show>();
    public static List<nodes_food> food_check_all = new List<nodes_food>();
    public static List<game_win_room_list> game_win_room_addone = new List<game_win_room_list>();
    public static List<game_win_SJB> game_win_SJB_rest = new List<game_win_SJB>();
    public static List<game_win_SJB> game_win_SJB_rest_one = new List<game_win_SJB>();
    public static List<game_win> game_win_user = new List<game_win>();
    public static List<game_win_SJB> game_winget_food_one = new List<game_win_SJB>();
    public static List<game_win_SJB> game_winget_food_userall = new List<game_win_SJB>();
    public static List<gest_user_quang> ges_shituo = new List<gest_user_quang>();
    public static List<send_accpet_gift> gift_state_accpet = new List<send_accpet_gift>();  //礼物发送状态
    public static List<int> grid_dele = new List<int>();
    public static List<lev_win_run> lev_win_run_item = new List<lev_win_run>();
    public static List<user_role_lost_win> lost_all_ui = new List<user_role_lost_win>();
    public static List<send_accpet_text> lost_item_show = new List<send_accpet_text>();
    public static List<user_role_lost_win> lost_win_all = new List<user_role_lost_win>();
    public static List<mac_disp_zuowei> mac_disp_zuowei_list = new List<mac_disp_zuowei>();
    public static List<mac_disp_zuowei> mac_disp_zuowei_list_temp = new List<mac_disp_zuowei>();
    public static List<mac_state> mac_state_list = new List<mac_state>();
    public static List<Message_Format> mess_list_accpet_temp_room = new List<Message_Format>();
    public static List<monents_all_item> monents_all_data = new List<monents_all_item>();
    public static List<ConfigGoods> monents_all_data_one = new List<ConfigGoods>();
    public static List<plan_info> plan_data_reback = new List<plan_info>();
    public static List<plan_info> plan_data_reback_info = new List<plan_info>();
    public static List<send_face_gift_svga_info> play_face_gift_temp = new List<send_face_gift_svga_info>();
    public static List<string> point_s_item = new List<string>();
    public static List<string> PUSHINFO = new List<string>();
    public static List<room_in_calss> room_list_come_in = new List<room_in_calss>();
    public static List<user_line_show> room_list_say = new List<user_line_show>();
    public static List<room_in_calss> run_role_list = new List<room_in_calss>();
    public static List<sele_box_info_open> sele_box_number_view = new List<sele_box_info_open>();
    public static List<string> send_box_reback = new List<string>();
    public static List<get_box_info_send> send_one_box_fire = new List<get_box_info_send>();
    public static List<send_back_sock_info> send_sock_info = new List<send_back_sock_info>();
    public static List<string> show_exp_app = new List<string>();  //界面文字
    public static List<GameObject> start_point_stop = new List<GameObject>();
    public static List<Vector3> tag_duizh = new List<Vector3>();
    public static List<v3_name> tag_point_bo = new List<v3_name>();
    public static List<user_bag_number> user_bag_accpet_number = new List<user_bag_number>();
    public static List<int> weiz_shang_mac = new List<int>();
    public static List<user_role_lost_win> win_all_ui = new List<user_role_lost_win>();
    public static List<send_accpet_text> win_item_show = new List<send_accpet_text>();
    public static List<string> win_item_start = new List<string>();

    // 状态
    public static bool accpet_mac_json;
    public static bool accpet_mac_json_sound;
    public static bool ag_ling_sock = true;  //房间连上后登录
    public static bool ag_mybag_list;
    public static bool ag_role_data;
    public static bool ag_user_lev_info;
    public static bool bit_ok;  //已同意协议
    public static bool butt_doao_bit;
    public static bool buy_role_one;
    public static bool buy_role_two;
    public static bool BUYGD_buy_reback;
    public static bool f5_role;
    public static bool food_check_update;
    public static bool game_win_user_bool;
    public static bool gondaon_onlien;
    public static bool INFOGN_f5;
    public static bool INFOGN_f5_dei;
    public static bool join_plan_info;
    public static bool lev_lost_get_item_bool;
    public static bool lev_win_get_item_bool;
    public static bool lev_win_run_item_bool;
    public static bool mac_mute;
    public static bool mac_up_bit;
    public static bool musi_Btn_pay_sound_close;
    public static bool on_user_list_game;
    public static bool play_room_bit_time;
    public static bool play_room_bit_url;
    public static bool point_start;
    public static bool py_gamemus_f;
    public static bool py_gamemusbg;
    public static bool py_gamemusicorbg;
    public static bool py_ZSOUND;
    public static bool room_bit_quit;
    public static bool room_mai_xiamai;
    public static bool run_role_data;
    public static bool show_bool_pop;
    public static bool show_message_box_accpet;
    public static bool show_return_code_run;
    public static bool WIN_role;
    public static bool wx_bit;
    public static bool wx_bit_regedit;

    // 数值
    public static int butt_doao;
    public static int game_fire_number;
    public static int game_win_fire_numbet;
    public static int login_sock_bool;
    public static float music_number_set_effsound = 1f;  //音效音量
    public static int plan_state;
    public static int play_gamemusic_index;
    public static int play_music_int;
    public static float play_music_soumd_number;
    public static float play_music_time;
    public static float play_music_time_number;
    public static int play_svga_bit;
    public static int run_system_platform;  //0 安卓 1 苹果 2 其他

    // 文字
    public static string chonck_cad = "";  //摄像头名, empty picks the default camera
    public static string play_load_addres = "";
    public static string play_music_name = "";
    public static string play_music_url = "";
    public static string run_system_platform_path = "";
    public static DateTime show_return_code_time_run;
    public static AudioClip sound_clip_daodan;
    public static AudioClip sound_clip_plan;
    public static AudioClip sound_clip_wecolw;
    public static string user_send_addres_food = "";
    public static string wx_number = "";
    public static string wx_PIC_addres = "";

    private static readonly System.Net.Http.HttpClient svga_http = new System.Net.Http.HttpClient();

    /// <summary>
    /// This device's id: a hash of the machine name, so it stays the same between runs.
    /// </summary>
    private static string device_id()
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
        return BitConverter.ToString(hash).Replace("-", "").Substring(0, 16);
    }

    /// <summary>
    /// 本地文件路径: the file in that folder under persistentDataPath; the folder is made when missing.
    /// </summary>
    public static string PathForFile(string fileName, string folder)
    {
        string dir = Path.Combine(Application.persistentDataPath, folder);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        return Path.Combine(dir, fileName);
    }

    /// <summary>
    /// Unix 秒 (text) -> local time.
    /// </summary>
    public static DateTime ToDateTime(string timeStamp)
    {
        return DateTime.UnixEpoch.AddSeconds(Convert.ToInt64(timeStamp)).ToLocalTime();
    }

    /// <summary>
    /// Time -> Unix 秒.
    /// </summary>
    public static long ConvertDateTimeToInt(DateTime time)
    {
        return (long)(time.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
    }

    /// <summary>
    /// The text before the first mark (all of it when there is none).
    /// </summary>
    public static string GetFirstStr(string s, string sep)
    {
        int index = s.IndexOf(sep);
        return index < 0 ? s : s.Substring(0, index);
    }

    /// <summary>
    /// 下载图片: a coroutine for the caller's StartCoroutine; the callback gets the texture only when
    /// the download worked.
    /// </summary>
    public static IEnumerator DownloadImage(string url, Action<Texture2D> callback)
    {
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }
        UnityWebRequest uwr = new UnityWebRequest(url);
        DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
        uwr.downloadHandler = downloadTexture;
        yield return uwr.SendWebRequest();
        if (string.IsNullOrEmpty(uwr.error))
        {
            callback(downloadTexture.texture);
        }
        else
        {
            Debug.Log("图片下载失败: " + url + " " + uwr.error);
        }
        uwr.Dispose();
    }

    /// <summary>
    /// 本地图片 -> Texture2D.
    /// </summary>
    public static Texture2D GetNativeFile(string path, int width, int height)
    {
        Texture2D tex = new Texture2D(width, height);
        tex.LoadImage(File.ReadAllBytes(path));
        return tex;
    }

    /// <summary>
    /// 预先缓存: the picture goes into CacheManager's cache, named after its file.
    /// </summary>
    public static void GetPic_Tex2d(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        string id = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
        CacheManager.GetCache().DownLoad(url, id, (Texture2D tex) => { });
    }

    /// <summary>
    /// 0 Android, 1 iPhone, 2 elsewhere.
    /// </summary>
    public static int bool_run_sys()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return 0;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// The prefix of local file addresses on this platform.
    /// </summary>
    public static string ret_system_platform_path()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://";
        }
        return "file:///";
    }

    /// <summary>
    /// 提示: a short notice under parent (child "messagebox" with a Text) that goes after 3 s.
    /// </summary>
    public static void show_messagebox(GameObject parent, string text)
    {
        GameObject obj = new GameObject("messagebox");
        obj.transform.SetParent(parent.transform, false);
        obj.transform.SetAsLastSibling();
        Text show = obj.AddComponent<Text>();
        show.text = text;
        UnityEngine.Object.Destroy(obj, 3f);
    }

    /// <summary>
    /// 自动提示 (no network and the like): the same notice.
    /// </summary>
    public static void show_auto_plan_exp(GameObject parent, string text)
    {
        show_messagebox(parent, text);
    }

    /// <summary>
    /// 确认框: Panel_back_messbox under parent with the text; its OK button closes it.
    /// </summary>
    public static void show_messagebox_ok_button(GameObject parent, string text)
    {
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Panel_back_messbox"));
        obj.transform.SetParent(parent.transform, false);
        obj.transform.SetAsLastSibling();
        messbox_button_ok mess_showbox = obj.GetComponent<messbox_button_ok>();
        mess_showbox.show_message.text = text;
        mess_showbox.startmessage();
    }

    /// <summary>
    /// 大图: the picture popup under parent, its picture downloaded into show_image.
    /// </summary>
    public static void show_images_all(GameObject parent, string url)
    {
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Panel_show_images"));
        obj.transform.SetParent(parent.transform, false);
        obj.transform.SetAsLastSibling();
        rawimgaw_manghe_pu show = obj.GetComponent<rawimgaw_manghe_pu>();
        show.StartCoroutine(DownloadImage(url, tex => show.show_image.texture = tex));
    }

    /// <summary>
    /// The scene's canvases; destroyed ones are dropped, and an empty list is filled from the
    /// canvases (shown or hidden) named as in Canvas_def.
    /// </summary>
    private static List<all_scenes_data> scenes_list()
    {
        all_scenes_data.RemoveAll(s => s == null || s.canvas_obj == null);
        if (all_scenes_data.Count == 0)
        {
            List<string> names = new List<string>();
            foreach (FieldInfo f in typeof(Canvas_def).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                names.Add((string)f.GetValue(null));
            }
            foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>(true))
            {
                GameObject root = canvas.gameObject;
                if (!names.Contains(root.name))
                {
                    continue;
                }
                all_scenes_data.Add(new all_scenes_data { canvas_obj = canvas, canvas_name = root.name, state_bit = root.activeSelf });
            }
        }
        return all_scenes_data;
    }

    /// <summary>
    /// 切换面板: shows the canvas of that name and hides the others; an unknown name changes nothing.
    /// </summary>
    public static void swich_canvase_data(string canvasName)
    {
        List<all_scenes_data> list = scenes_list();
        if (!list.Exists(s => s.canvas_name == canvasName))
        {
            Debug.Log("没有面板: " + canvasName);
            return;
        }
        foreach (all_scenes_data s in list)
        {
            s.state_bit = s.canvas_name == canvasName;
            s.canvas_obj.gameObject.SetActive(s.state_bit);
        }
    }

    /// <summary>
    /// 当前面板 (the shown one), null when none is shown.
    /// </summary>
    public static GameObject ret_canvase_act_name_obj()
    {
        foreach (all_scenes_data s in scenes_list())
        {
            if (s.canvas_obj.gameObject.activeSelf)
            {
                return s.canvas_obj.gameObject;
            }
        }
        return null;
    }

    public static string ret_canvase_act_name()
    {
        GameObject obj = ret_canvase_act_name_obj();
        return obj == null ? "" : obj.name;
    }

    /// <summary>
    /// 通话计费 JSON: the caller is this user, or the peer on the accepting side.
    /// </summary>
    public static string show_call_data_json(string user_id_call, string state, string sessionid, string typeid, bool accept_side)
    {
        string me = user_data.userid.ToString();
        call_tel_money call = new call_tel_money
        {
            sessionid = sessionid,
            typeid = typeid,
            type_call = state,
            userid_see = accept_side ? user_id_call : me,
            see_userid = accept_side ? me : user_id_call
        };
        return JsonConvert.SerializeObject(call);
    }

    /// <summary>
    /// 座位: the seat (weizi) held by the signed-in user, -1 without one.
    /// </summary>
    public static int game_type_weizhi()
    {
        mac_disp_zuowei seat = find_seat(user_data.userid.ToString());
        return seat == null ? -1 : Convert.ToInt32(seat.weizi);
    }

    /// <summary>
    /// The seat of the user whose id is the name's part before its first '-', -1 without one.
    /// </summary>
    public static int game_type_weizhi(string name)
    {
        mac_disp_zuowei seat = find_seat(GetFirstStr(name, "-"));
        return seat == null ? -1 : Convert.ToInt32(seat.weizi);
    }

    /// <summary>
    /// Whether the signed-in user holds a game seat.
    /// </summary>
    public static bool game_type()
    {
        mac_disp_zuowei seat = find_seat(user_data.userid.ToString());
        return seat != null && seat.game_type != 0;
    }

    private static mac_disp_zuowei find_seat(string userid)
    {
        // The socket thread replaces the list; this reads the one in place now.
        List<mac_disp_zuowei> list = mac_disp_zuowei_list;
        if (list == null)
        {
            return null;
        }
        return list.Find(s => s != null && s.userid == userid);
    }

    /// <summary>
    /// 移动速度 of notices, UI units a second, scaled against the 750-wide design.
    /// </summary>
    public static float void_size_cha()
    {
        return 200f * Screen.width / 750f;
    }

    /// <summary>
    /// 礼物发送状态 from the server (GIFTM / GIFTMBAG).
    /// </summary>
    public static void update_gift_state_accpet(string code, string message_uid)
    {
        lock (gift_state_accpet)
        {
            gift_state_accpet.Add(new send_accpet_gift { back_service_state = code, message_uid = message_uid });
        }
    }

    /// <summary>
    /// 礼物特效: fetches the gift's .svga (gift_effects) and queues it for load_Svga. Runs on the
    /// socket's receive thread, so the download blocks here.
    /// </summary>
    public static void add_send_face_gift_svga_data(int gift_id, int type, int number)
    {
        string addres = null;
        foreach (base_gift_key_date group in base_key_gift_date)
        {
            if (group == null || group.gift_value == null) continue;
            gift_value_date gift = group.gift_value.Find(g => g.id == gift_id);
            if (gift != null)
            {
                addres = gift.gift_effects;
                break;
            }
        }
        if (string.IsNullOrEmpty(addres))
        {
            Debug.Log("没有礼物特效: " + gift_id);
            return;
        }
        byte[] data;
        try
        {
            data = svga_http.GetByteArrayAsync(addres).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            Debug.Log("礼物特效下载失败: " + addres + " " + ex.Message);
            return;
        }
        send_face_gift_svga_info info = new send_face_gift_svga_info
        {
            file_data = data,
            files_id = gift_id,
            type_face_gift = type,
            gift_number = number,
            down_bool = true
        };
        lock (play_face_gift_temp)
        {
            play_face_gift_temp.Add(info);
        }
    }
}
