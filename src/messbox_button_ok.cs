using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box with one OK button (prefab Panel_back_messbox). The caller sets show_message's
/// text and calls startmessage, after which the OK button closes the box.
/// </summary>
public class messbox_button_ok : MonoBehaviour
{
    public Text show_message;
    public Button on_click_dele;

    public void startmessage()
    {
        on_click_dele.onClick.AddListener(() =>
        {
            Destroy(this.gameObject);
        });
    }
}
