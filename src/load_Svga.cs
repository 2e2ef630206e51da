using Svga;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Networking;
using Newtonsoft.Json;


public class load_Svga : MonoBehaviour
{
    public SvgaPlayer Player;
    private bool bit_one = true;
    void Awake()
    {
  
    }
    /// <summary>
    /// When playback ends, the callback clears play_svga_bit and destroys this object, so each
    /// instance plays at most one effect.
    /// </summary>
    public void play_svga(byte[] data)
    {
        using (var stream = new MemoryStream(data))
        {
            Player.LoadSvgaFileData(stream);
            Player.Play(1, () =>
            {
                data = null;
                mainstart.play_svga_bit = 0;
                Destroy(this.gameObject);

            }
);

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mainstart.play_face_gift_temp.Count > 0)
        {
            // bit_one is never set back to true, so this instance takes only the first queued
            // gift. Later items wait for another instance.
            if(bit_one==true)
            {
                bit_one = false;
                send_face_gift_svga_info data_info= mainstart.play_face_gift_temp[0];
                play_svga(data_info.file_data);
                // The item is dequeued only after play_svga has loaded it and started playback.
                mainstart.play_face_gift_temp.RemoveAt(0);

            }
        }
    }
}
