/*
 * Tests plane_iuc_pic, which fetches the box list from /loadbox into mainstart.showboxdata and
 * scrolls prize cards, cloned from an inactive card template, from right to left across a strip.
 * Strip builds the template, the strip and an info label under panel; Cards lists the strip's
 * children in order. The tests expect the info text from show_exp_app[220], card reuse, an icon
 * tap opening a picture pop-up, a successful list fetched only once, and a failed list fetched
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrizeStripTests : SceneTest
{
    GameObject panel;

    GameObject Strip()
    {
        var card = Obj("card", panel);
        var icon = Obj("RawImage_icon", card);
        icon.AddComponent<RawImage>();
        icon.AddComponent<Button>();
        card.SetActive(false);
        var strip = Obj("strip", panel);
        var s = strip.AddComponent<plane_iuc_pic>();
        s.iuc_pic = card;
        s.iuc_info = Label("info", panel);
        return strip;
    }

    static List<Transform> Cards(GameObject strip) => Enumerable.Range(0, strip.transform.childCount).Select(i => strip.transform.GetChild(i)).ToList();

    [Fact]
    public void ScrollsCostlyPrizeCardsAndOpensTheBigPicture()
    {
        // The info label reads index 220, so the texts table must hold at least 221 entries.
        for (int i = 0; i < 221; i++) mainstart.show_exp_app.Add("t" + i);
        mainstart.show_exp_app[220] = "以下奖品价值超过500金条";
        // Box 6 sits at 500 and box 7 has one_data_state true; of these seven boxes, five cards
        // are expected.
        string boxes = string.Join(",", Enumerable.Range(1, 7).Select(i =>
            "{\"id\":" + i + ",\"box_money\":" + (i == 6 ? 500 : 800) + ",\"one_data_state\":" + (i == 7 ? "true" : "false") +
            ",\"box_items_pic\":\"" + server.BaseUrl + "files/item" + i + ".png\"}"));
        server.SetReply("loadbox", "{\"code\":200,\"data\":[" + boxes + "]}");
        panel = Obj("panel", Canvas("Canvas_Hot"));
        var strip = Strip();
        Until(() => strip.transform.childCount == 5);
        Assert.Equal("以下奖品价值超过500金条", panel.transform.Find("info").GetComponent<Text>().text);
        Assert.Equal(7, mainstart.showboxdata.data.Count);
        var cards = Cards(strip);
        // Every card's icon texture must already be downloaded once the five cards exist.
        Assert.All(cards, c => Assert.NotNull(c.Find("RawImage_icon").GetComponent<RawImage>().texture));
        Until(() => cards.Count(c => c.gameObject.activeSelf) == 1);
        var first = cards.First(c => c.gameObject.activeSelf);
        Until(() => cards.Count(c => c.gameObject.activeSelf) == 2);
        var second = cards.First(c => c != first && c.gameObject.activeSelf);
        // The first card is between 300 and 322 when the second appears near the right edge, which
        // spaces entries about 170 to 200 apart.
        Assert.InRange(first.localPosition.x, 300f, 322f);
        Assert.InRange(second.localPosition.x, 490f, 500f);
        Until(() => !first.gameObject.activeSelf);
        // A card is hidden only after it has passed x=-500.
        Assert.True(first.localPosition.x < -500f);
        // five cards: the pool was empty as the newest passed x=322, so the returned card comes round again
        Until(() => first.gameObject.activeSelf);
        // The returned card re-enters near the right edge, between 480 and 500.
        Assert.InRange(first.localPosition.x, 480f, 500f);
        // An icon tap must open a rawimgaw_manghe_pu under panel that downloads the item picture,
        // while the strip keeps its five cards.
        second.Find("RawImage_icon").GetComponent<Button>().onClick.Invoke();
        var popup = panel.GetComponentInChildren<rawimgaw_manghe_pu>();
        Until(() => popup.show_image.texture != null);
        Assert.Equal(5, strip.transform.childCount);
        Assert.Contains("/files/item", server.HttpLog.Last());
        // A second strip reuses the box list already stored in mainstart.showboxdata, so /loadbox
        // is asked only once in total.
        var again = Strip();
        Until(() => again.transform.childCount == 5);
        Assert.Single(server.HttpLog, l => l.Contains("/loadbox"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FailedBoxListIsNotKeptAndAskedAgain()
    {
        for (int i = 0; i < 221; i++) mainstart.show_exp_app.Add("t" + i);
        // A code 300 reply must leave showboxdata null, which is why the next strip sends a second
        // request.
        server.SetReply("loadbox", "{\"code\":300,\"msg\":\"busy\"}");
        panel = Obj("panel", Canvas("Canvas_Hot"));
        Strip();
        Until(() => server.HttpLog.Exists(l => l.Contains("/loadbox")));
        EngineHost.Frames(3);
        Assert.Null(mainstart.showboxdata);
        server.SetReply("loadbox", "{\"code\":200,\"data\":[{\"id\":1,\"box_money\":800,\"box_items_pic\":\"" + server.BaseUrl + "files/item1.png\"}]}");
        var again = Strip();
        Until(() => again.transform.childCount == 1);
        Assert.Equal(2, server.HttpLog.FindAll(l => l.Contains("/loadbox")).Count);
        Assert.Empty(EngineHost.Exceptions);
    }
}
