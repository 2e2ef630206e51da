/*
 * Flies a piece along two legs, first to mTargetPos and then to mTargetPos_point, while it sinks
 * each frame until a box check at groundcheck touches layerMask. Update drives everything once
 * userid is set: it starts the shared plan clip, steps the movement through walk_run, and on each
 * arrival switches legs, hides and destroys mainstart's guide markers and flags buy_role_two.
 * Landing fixes the height and may hide the indicator, depending on mainstart's position value and
 * the object's tag.
 */
using UnityEngine;

public class plane_dirwag : MonoBehaviour
{
    public Vector3 mTargetPos = new Vector3(2,1,5);
    public Vector3 mTargetPos_point = new Vector3(3, 1, 1);
    private float movespeed = 2.0f;
    public Transform drawg;
    public int userid;
    private AudioSource play_start;
    void Start()
    {
        transform.LookAt(mTargetPos);
        // Update relies on this source; its volume follows the effect setting every frame.
        play_start =this.gameObject.AddComponent<AudioSource>();
    }

    public Transform groundcheck;
    public LayerMask layerMask;

    public int fire_one;
    public int fire_two;
    public int fire_three;
    public int fire_four;
    public GameObject one;
    public GameObject two;
    public GameObject three;
    public GameObject four;

    public GameObject pland_show_bit;

    public MeshRenderer show_reads;

    private bool show_stat;
    private int point_one;
    private bool floor;
    void Update()
    {
        // A zero userid keeps the piece still and silent until an owner is assigned.
        if (userid == 0) return;
        if (user_data.userid != 0 && userid != 0 && mainstart.plan_state == 1 && user_data.userid == userid && mainstart.game_type()==true)
        {
            mainstart.plan_state = 3;
        }
        play_start.volume = mainstart.music_number_set_effsound;
        // show_stat starts the looping clip once, on the first frame a clip exists.
        if (show_stat == false && mainstart.sound_clip_plan != null)
        {
            show_stat = true;
            play_start.clip = mainstart.sound_clip_plan;
            play_start.loop = true;
            play_start.Play();
        }
        // point_one counts legs: 0 first, 1 second, 2 done. walk_run moves the piece as a side
        // effect, and short-circuiting keeps it to one call per frame.
        if (point_one==0&&walk_run() == false)
        {
            // A piece that landed on the first leg keeps its landing height on the second.
            mTargetPos = new Vector3(mTargetPos_point.x, floor ? mTargetPos.y : mTargetPos_point.y, mTargetPos_point.z);
            transform.LookAt(mTargetPos);
            point_one = 1;
            if (mainstart.start_point_stop != null && mainstart.start_point_stop.Count>0)
            {
                mainstart.start_point_stop[0].transform.Find("GuideArrow_start").gameObject.SetActive(false);
            }
        }else if (point_one == 1 && walk_run() == false)
        {
            mainstart.buy_role_two = true;
            point_one = 2;
            if (mainstart.start_point_stop != null && mainstart.start_point_stop.Count > 0)
            {
                mainstart.start_point_stop[0].transform.Find("GuideArrow_stop").gameObject.SetActive(false);
                for(int i = 0; i < mainstart.start_point_stop.Count; i++)
                {
                    Destroy(mainstart.start_point_stop[i]);
                }
                mainstart.start_point_stop.Clear();
            }
            if (mainstart.sound_clip_plan!=null)
            {
                play_start.Stop();
            }
        }

        if (floor == false)
        {
            // Half the local scale serves as the box's half-extents, rotated with the piece.
            if (Physics.CheckBox(groundcheck.position, transform.localScale / 2, transform.rotation, layerMask))
            {
                floor = true;
                // Keeping the landing height stops later targets from lifting the piece off the
                // ground.
                mTargetPos.y = transform.position.y;
                int wei=mainstart.game_type_weizhi();
                // The indicator and renderer hide for wei of -1, for wei 2 to 4 on "you_play"
                // pieces, or for wei above 4 on "me_play" pieces; otherwise they stay.
                if (wei == -1)
                {
                    pland_show_bit.SetActive(false);
                    show_reads.enabled = false;
                }
                else if (wei > 1 && wei < 5 && this.gameObject.tag == "you_play")
                {
                    pland_show_bit.SetActive(false);
                    show_reads.enabled = false;
                }
                else if (wei > 4 && this.gameObject.tag == "me_play")
                {
                    pland_show_bit.SetActive(false);
                    show_reads.enabled = false;
                }
            }
            else
            {
                // At y 1.0 the test gives 1.2 > 1.12, so it sinks at 0.2 per second; at y 0.9 it
                // gives 1.1, so 0.1.
                if(transform.position.y+0.2 > 1.12)
                {
                    transform.Translate(Vector3.down * 0.2f * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.down * 0.1f * Time.deltaTime);
                }
            }
        }
        // Fire flags only ever switch objects on, never off.
        if(fire_one == 1)
        {
            one.SetActive(true);
        }
        if (fire_two == 1)
        {
            two.SetActive(true);
        }
        if (fire_three == 1)
        {
            three.SetActive(true);
        }
        if (fire_four == 1)
        {
            four.SetActive(true);
        }
        // The spin is 30 degrees per frame, not scaled by deltaTime, so its speed follows the
        // frame rate.
        drawg.Rotate(new Vector3(0f, 0f, 30f));
    }

    /// <summary>
    /// Returns true after one step toward the target; within 0.1 it snaps onto the target and
    /// returns false.
    /// </summary>
    private bool walk_run()
    {
        if (Vector3.Distance(mTargetPos, transform.position) < 0.1f)
        {
            transform.position = mTargetPos;
            return false;
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, mTargetPos, movespeed * Time.deltaTime);
        }
        return true;
    }
}
