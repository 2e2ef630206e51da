using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the name, text and pictures of one prize row; it has no behaviour of its own.
/// </summary>
public class piao_zhibang : MonoBehaviour
{
    public Text username;
    public Text show_box_info;
    public RawImage user_pic;
    public RawImage box_pic;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
