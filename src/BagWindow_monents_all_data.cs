/*
 * Shows a single moment from a shared list in a panel and keeps that panel's images and like count
 * up to date. On Start, the panel is filled from the first entry of
 * mainstart.monents_all_data_one, or an error box is shown if the list is empty. Each frame after
 * a successful load, the post picture and avatar textures are re-applied from that same entry.
 * Each frame also handles one pending id from mainstart.accpet_diang_love by raising its counters
 * in mainstart.monents_all_data. If that id is the moment on screen, the like button changes too.
 * The button handlers open the author's page, send a like message or open a full-size photo
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//动态
public class BagWindow_monents_all_data : MonoBehaviour
{
    /// <summary>
    /// Set only when Start found data. It gates the texture refresh in Update but not the like
    /// handling that follows it.
    /// </summary>
    private bool load_start = false;
    private void Start()
    {
        start_two_page();
   
    }
    /// <summary>
    /// Only index 0 of the list is ever shown. The list is checked first so an empty list gives a
    /// message box instead of an index error.
    /// </summary>
    private void start_two_page() {
        if (mainstart.monents_all_data_one.Count > 0)
        {
            InitSellCellDataEvent(transform, mainstart.monents_all_data_one[0]);
            load_start = true;
        }
        else
        {
            mainstart.show_messagebox_ok_button(this.gameObject, "获取数据失败");
        }
    }
    private void Update()
    {

        if (load_start)
        {
        // Checked again every frame because the shared list can change after Start.
        if (mainstart.monents_all_data_one.Count > 0)
        {
            ConfigGoods b = mainstart.monents_all_data_one[0];
            // Both children are looked up by name every frame. A renamed child in the prefab makes
            // GetComponent fail here.
            RawImage R_image_child = FindGameObject.FindChild(transform, "Raw_img").GetComponent<RawImage>();
            RawImage R_image_child_pic = FindGameObject.FindChild(transform, "RawImage_user_pic").GetComponent<RawImage>();
          

                // Until the flag is set, a local placeholder texture is shown, so the panel never
                // shows an empty image while a download is pending.
                if (b.down_bool == true) R_image_child.texture = b.sp;
                else
                     R_image_child.texture = Resources.Load<Texture2D>("images/rom");
           

                if (b.down_bool_pic == true) R_image_child_pic.texture = b.send_accpet_pic;
                else
                    R_image_child_pic.texture = Resources.Load<Texture2D>("images/1 (20)");

        }
        }

        // Only one queued id is handled per frame. It is removed at the end whether or not a
        // matching entry was found.
        if (mainstart.accpet_diang_love.Count > 0)
        {
            for (int yd = 0; yd < mainstart.monents_all_data.Count; yd++)
            {
                // The comparison is done on strings, because order_id is stored as text and the
                // queued value is converted with ToString.
                if (mainstart.monents_all_data[yd].order_id == mainstart.accpet_diang_love[0].ToString())
                {
                    // Counters are kept as strings and round-tripped through Convert.ToInt32, so
                    // "7" becomes "8". A non-numeric value throws here.
                    mainstart.monents_all_data[yd].look_number = (Convert.ToInt32(mainstart.monents_all_data[yd].look_number) + 1).ToString();
                    mainstart.monents_all_data[yd].forward_number = (Convert.ToInt32(mainstart.monents_all_data[yd].forward_number) + 1).ToString();
                    //如果是这条订单信息
                    if (FindGameObject.FindChild(transform, "order_id").GetComponent<Text>().text == mainstart.accpet_diang_love[0].ToString())
                    {
                        Image Img_love = FindGameObject.FindChild(transform, "Button_love_bit").GetComponent<Image>();
                        Text Text_love = Img_love.transform.Find("Text").GetComponent<Text>();                
                        Img_love.sprite = Resources.Load<Sprite>("images/1 (23)");
                        // The count is refreshed from look_number, while InitSellCellDataEvent
                        // first filled it from lovesum.
                        Text_love.text = mainstart.monents_all_data[yd].look_number;
                    }              
                    // Only the first matching entry is updated.
                    break;
                }
            }
            mainstart.accpet_diang_love.RemoveAt(0);
        }
    }
    //点击商品内容图片
    public void InitSellItemClickEvent(DynamicInfinityItem objItem)
    {
        Transform tran = objItem.transform;
        Transform mask_pic = FindGameObject.FindChild(tran, "Mask");
        Button mask_pic_button = mask_pic.GetComponent<Button>();
        // Listeners are cleared first, so a reused item does not collect one extra handler on each
        // bind.
        mask_pic_button.onClick.RemoveAllListeners();
        mask_pic_button.onClick.AddListener(delegate ()
        {
            Texture T = FindGameObject.FindChild(tran, "Raw_img").GetComponent<RawImage>().texture;       
            big_photo_fun(T);          
        });
    }

    //填充动态数据
    public void InitSellCellDataEvent(Transform tran, ConfigGoods cfGoods)
    {

        // Cleared on every fill. It is set again further down only if this moment's address
        // contains "http".
        mainstart.play_load_addres = "";

        Text TextTime = tran.Find("Time").GetComponent<Text>();
        Text TextTime_body = FindGameObject.FindChild(tran, "body").GetComponent<Text>();
        Text order_id = FindGameObject.FindChild(tran, "order_id").GetComponent<Text>();
        RawImage raw_img = FindGameObject.FindChild(tran, "Raw_img").GetComponent<RawImage>();
        RawImage user_pic = FindGameObject.FindChild(tran, "RawImage_user_pic").GetComponent<RawImage>();

        Button user_pic_button = user_pic.GetComponent<Button>();
        user_pic_button.onClick.RemoveAllListeners();
        // The closure captures cfGoods, so the click uses the user id of the entry bound last.
        user_pic_button.onClick.AddListener(delegate () {
            jump_user_index(cfGoods.user_id);
        });

        Image Img_love = FindGameObject.FindChild(tran, "Button_love_bit").GetComponent<Image>();
        Text Text_love = Img_love.transform.Find("Text").GetComponent<Text>();

        Button love = Img_love.GetComponent<Button>();
        love.onClick.RemoveAllListeners();

        user_pic.texture = cfGoods.send_accpet_pic;
        raw_img.texture = cfGoods.sp;
        order_id.text = cfGoods.id.ToString();
        TextTime_body.text = cfGoods.name;

        // Relative age, e.g. 2 minutes gives "刚刚", 90 minutes has TotalHours 1.5 and rounds to
        // "2小时前", and 30 hours has TotalDays 1.25 and gives "1天前". Math.Round uses banker's
        // rounding, so 2.5 gives 2. A timestamp in the future gives a negative span and falls into
        // the "刚刚" branch.
        TimeSpan day = DateTime.Now - mainstart.ToDateTime(cfGoods.time_data);
        if (day.TotalHours < 24)
        {
            if (day.TotalHours < 1)
            {
                if (day.TotalMinutes <= 3)
                    TextTime.text = "刚刚";
                else
                    TextTime.text = Convert.ToInt32(Math.Round(day.TotalMinutes)).ToString() + "分钟前";
            }
            else
                TextTime.text = Convert.ToInt32(Math.Round(day.TotalHours)).ToString() + "小时前";
        }
        else
            TextTime.text = Convert.ToInt32(Math.Round(day.TotalDays)).ToString() + "天前";

        // A state above zero is treated as already liked. The same sprite is used by Update after
        // a like arrives, and clicking then only shows a notice.
        if (cfGoods.state > 0)
        {
            Img_love.sprite = Resources.Load<Sprite>("images/1 (23)");
         
            love.onClick.AddListener(delegate ()
            {
                mainstart.show_messagebox(this.gameObject, "已点过赞");
            });
        }
        else
        {
            Img_love.sprite = Resources.Load<Sprite>("images/1 (22)");

            // Not yet liked, so a click sends the like request for this moment and its author.
            love.onClick.AddListener(delegate ()
            {
                jump_order_index(cfGoods.id, cfGoods.user_id);
            });
        }
        Text_love.text = cfGoods.lovesum.ToString();


        // Expects a non-null string. IndexOf matches "http" anywhere in the text, not only at the
        // start.
        if (cfGoods.accpet_send_pic_addres.Length > 0)
        {
            if (cfGoods.accpet_send_pic_addres.IndexOf("http") > -1)
                 mainstart.play_load_addres = cfGoods.accpet_send_pic_addres;
        }

    }

    /// <summary>
    /// The target user id is stored in the shared Jump_date_all instance before the canvas switch,
    /// so the next canvas can read it.
    /// </summary>
    private void jump_user_index(int userid)
    {
        Jump_date_all.Instance_data.userid = userid;
        mainstart.swich_canvase_data(Canvas_def.Canvas_my_data);      
    }

    private void jump_order_index(int id , int userid )
    {
        // E.g. own user id 12, moment 34 and author 56 send "12-0" with "G5" and "34-56".
        Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "G5", id.ToString() + "-" + userid.ToString());    
    }

    /// <summary>
    /// Opens a full-screen overlay next to this panel with the given texture. SetNativeSize runs
    /// first so the rect takes the texture's pixel size. That gives the ratio, e.g. 800x600 gives
    /// 1.333, which FitInParent keeps while scaling. Clicking the overlay destroys it.
    /// </summary>
    private void big_photo_fun(Texture T)
    {
        GameObject messg = Resources.Load<GameObject>("Prefab/Big_Photo");
        GameObject mess_Big_Photo = Instantiate(messg);
        mess_Big_Photo.transform.SetParent(this.transform.parent, false);
        GameObject imgGo = new GameObject();
        RawImage raw_image = imgGo.AddComponent<RawImage>();
        raw_image.name = "big_pic_team";
        raw_image.texture = T;
        raw_image.transform.SetParent(mess_Big_Photo.transform, false);
        raw_image.GetComponent<RawImage>().SetNativeSize();
        float width = raw_image.GetComponent<RectTransform>().rect.width;
        float height = raw_image.GetComponent<RectTransform>().rect.height;
        var ratioFitter = raw_image.gameObject.AddComponent<AspectRatioFitter>();
        ratioFitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
        ratioFitter.aspectRatio = width / height;
        mess_Big_Photo.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(mess_Big_Photo);
        });
    }
}
