/*
 * Each frame, sizes a RawImage to the largest box in its parent's rect that keeps the texture's
 * aspect ratio, then centers it there.
 */
using UnityEngine;
using UnityEngine.UI;
using Byn.Awrtc.Unity;

public class ImgFitter : MonoBehaviour
{

    void Update () {
        RawImage raw = this.GetComponent<RawImage>();
        RectTransform thisRectTransform =  this.GetComponent<RectTransform>();

        if (thisRectTransform == null || raw == null || raw.texture == null)
            return;

        RectTransform rectTransform = thisRectTransform.parent.GetComponent<RectTransform>();
        if (rectTransform == null)
            return;


        Vector2 parentRectSize = new Vector2(rectTransform.rect.width, rectTransform.rect.height);
        // Rotating the parent size into this element's frame swaps the axes at 90 degrees, e.g.
        // (800, 600) becomes (-600, 800), hence the Abs.
        Vector2 thisRectSize = thisRectTransform.localRotation * parentRectSize;
        thisRectSize = Abs(thisRectSize);

        float factor = 1;
        if (raw.material != null && raw.material.name == "I420_one_buffer")
        {
            // With this material only two thirds of the texture height count as picture, so a
            // 480-high texture fits as 320.
            factor = 2.0f/3.0f;
        }
        int texWidth = raw.texture.width;
        int texHeight = (int)(raw.texture.height * factor);
        float texFactor = ((float)texWidth / texHeight);
        Vector2 imgSize;        
        // The smaller scale wins: a 600x800 rect and 640x480 texture give 0.94 against 1.67, so
        // width fills at 600 and height becomes 450.
        if (thisRectSize.x/ texWidth < thisRectSize.y / texHeight)
        {
            imgSize.x = thisRectSize.x;
            imgSize.y = thisRectSize.x / texFactor;
        }
        else
        {
            imgSize.x = thisRectSize.y * texFactor;
            imgSize.y = thisRectSize.y;
        }
        thisRectTransform.sizeDelta = imgSize;

        // With both anchors at one point, sizeDelta is the element's actual size.
        thisRectTransform.anchorMin = new Vector2(0.5f,0.5f);
        thisRectTransform.anchorMax = new Vector2(0.5f,0.5f);
        thisRectTransform.pivot = new Vector2(0.5f,0.5f);
    }
    Vector2 Abs(Vector2 v)
    {
        v.x = Mathf.Abs(v.x);
        v.y = Mathf.Abs(v.y);
        return v;
    }
}
