/*
 * Shows a picture in a panel whose close_this button destroys the panel's whole game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class rawimgaw_manghe_pu : MonoBehaviour
{
    public RawImage show_image;
    public Button jump_image_show;
    public Button close_this;
    void Start()
    {
        close_this.onClick.AddListener(close_this_fun);
    }

    void close_this_fun()
    {
        Destroy(this.gameObject);
    }
}
