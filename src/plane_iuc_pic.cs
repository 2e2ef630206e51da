/*
 * Scrolls cards for the listed boxes from right to left across the panel, one after another. Start
 * uses the cached mainstart.showboxdata or requests it. add_gameobj then downloads each qualifying
 * box picture and builds a hidden card into the iuc_img_old pool. Update moves pooled cards into
 * the moving iuc_img list: a new one starts when the newest moving card passes x=322, and a card
 * that passes x=-500 is hidden and returned to the pool. Tapping a card's icon shows its picture
 * large on the parent object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class plane_iuc_pic : MonoBehaviour
{
    public GameObject iuc_pic;
    public Text iuc_info;
    private List<GameObject> iuc_img_old = new List<GameObject>();
    private List<GameObject> iuc_img = new List<GameObject>();

    void Start()
    {
       
        iuc_info.text = mainstart.show_exp_app[220];
        if (mainstart.showboxdata== null)
        {
            HttpHelper.Request(this, web_api.loadbox, HttpHelper.MethodType.GET, mainstart.sign_data_ret.start_box(), (value) =>
            {
                show_box reply = (show_box)Newtonsoft.Json.JsonConvert.DeserializeObject(value.ToString(), typeof(show_box));

                // Only a good reply is kept, so after a failed one the next screen asks again.
                if (reply.code == 200)
                {
                    mainstart.showboxdata = reply;
                    for (int i=0;i< mainstart.showboxdata.data.Count;i++)
                    {
                        mainstart.GetPic_Tex2d(mainstart.showboxdata.data[i].box_items_pic);
                    }
                    add_gameobj();
                }
            }, "TEXT");
        }
        else
        {
            add_gameobj();
        }
    }
    void add_gameobj()
    {
        for (int i = 0; i < mainstart.showboxdata.data.Count; i++)
        {
            // Only boxes whose one_data_state is false and whose box_money is above 500 get a
            // card.
            if (!mainstart.showboxdata.data[i].one_data_state && mainstart.showboxdata.data[i].box_money>500)
            {
                // Copies i so each download callback reads its own box's picture rather than the
                // shared loop variable's later value.
                int index = i;
                StartCoroutine(mainstart.DownloadImage(mainstart.showboxdata.data[i].box_items_pic, tex => {


                    GameObject one = Instantiate(iuc_pic);
                    one.transform.SetParent(transform, false);
                    one.transform.localPosition = new Vector3(500, -20, 0f);
                    one.transform.Find("RawImage_icon").GetComponent<RawImage>().texture = tex;

                    Button imgbj = one.transform.Find("RawImage_icon").GetComponent<Button>();
                    var pic_url = mainstart.showboxdata.data[index].box_items_pic;
                    imgbj.onClick.AddListener(() => {
                        show_big_pic(pic_url);
                    });

                    // Name "0" marks a card that has not yet passed x=322, and "1" marks one that
                    // has passed and already started the next card.
                    one.name = "0";
                    one.SetActive(false);
                    iuc_img_old.Add(one);

                }));
            }
        }
    }

    void show_big_pic(string show_big_pic)
    {
        mainstart.show_images_all(transform.parent.gameObject, show_big_pic);
    }

    void add_gjo()
    {
        if (iuc_img_old.Count > 0)
        {
            iuc_img_old[0].transform.localPosition = new Vector3(500, -20, 0f);
            iuc_img_old[0].name = "0";
            iuc_img_old[0].SetActive(true);
            iuc_img.Add(iuc_img_old[0]);
            iuc_img_old.RemoveAt(0);

        }
    }
    // Update is called once per frame
    void Update()
    {
        if (iuc_img_old.Count > 0 && (iuc_img.Count == 0 || iuc_img[iuc_img.Count - 1].name == "1"))
        {
            // A spare card starts whenever none is on its way to x=322: the first card once the
            // downloads (they finish after Start) fill the pool, and a returned card when the
            // pool was empty as the newest passed x=322.
            add_gjo();

        }
        for (int i = 0; i < iuc_img.Count; i++)
        {
            Transform one = iuc_img[i].transform;
            // The step is scaled by frame time and by mainstart.void_size_cha(), so the distance
            // moved per second stays fixed for a given factor.
            one.Translate(Vector3.left * Time.deltaTime* mainstart.void_size_cha());
            if (i + 1 == iuc_img.Count && one.localPosition.x<322 && iuc_img[i].name=="0")
            {
                iuc_img[i].name = "1";
                add_gjo();
            }
            // Past x=-500 the card is hidden and goes back to the pool, so the same cards cycle
            // without new instances.
            if (one.localPosition.x < -500)
            {
                iuc_img[i].SetActive(false);
                iuc_img_old.Add(iuc_img[i]);
                iuc_img.RemoveAt(i);
            }
        }
    }
}
