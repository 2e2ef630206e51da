/*
 * Drives the Draw_exp income list. Open builds a hidden Canvas_MyComein and an active
 * Canvas_Draw_exp, whose list holds one inactive template row with Date, Details and explain
 * labels, and wires a back button into Draw_exp. The tests expect one cloned row per income record
 * after the template, rows rebuilt whenever the canvas is enabled again, and both back and Escape
 * returning to Canvas_MyComein.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IncomeTests : SceneTest
{
    GameObject canvas, home, list;

    void Open()
    {
        home = Canvas("Canvas_MyComein", false);
        canvas = Canvas("Canvas_Draw_exp");
        list = Obj("ListContent_Draw_money", canvas);
        var row = Obj("team1", list);
        foreach (var n in new[] { "Date", "Details", "explain" }) Label(n, row);
        row.SetActive(false);
        var back = Btn("back", canvas);
        canvas.AddComponent<Draw_exp>().back_btn = back;
    }

    /// <summary>
    /// Child 0 is the template row, so record rows start at index 1.
    /// </summary>
    string Text(int row, string child) => list.transform.GetChild(row).Find(child).GetComponent<Text>().text;

    [Fact]
    public void ListsOneRowPerRecordAndReplacesRowsOnReopening()
    {
        Open();
        // A count of 4 is the template plus the three records in the default reply.
        Until(() => list.transform.childCount == 4);
        Assert.Equal(mainstart.ToDateTime("1700000000").ToString(), Text(1, "Date"));
        Assert.Equal(new[] { "100  金条", "50  元宝", "30  金条" }, new[] { Text(1, "Details"), Text(2, "Details"), Text(3, "Details") });
        Assert.Equal("语音通话收益", Text(2, "explain"));
        // The reply is replaced before re-enabling, so the second fetch returns one record.
        server.SetReply("assessmoney", "{\"code\":200,\"data\":[{\"moneyall\":\"7\",\"typemoney\":\"1\",\"createtime\":\"1600000000\",\"explain\":\"x\"}]}");
        canvas.SetActive(false);
        canvas.SetActive(true);
        Until(() => list.transform.childCount == 2);
        // These extra frames make sure the old rows are not added back later and the list stays at
        // template plus one row.
        EngineHost.Frames(3);
        Assert.Equal(2, list.transform.childCount);
        Assert.Equal(new[] { "7  元宝", "x" }, new[] { Text(1, "Details"), Text(1, "explain") });
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BackButtonOrEscapeReturnsToMyComein()
    {
        Open();
        EngineHost.Frame();
        canvas.GetComponent<Draw_exp>().back_btn.onClick.Invoke();
        Assert.True(home.activeSelf);
        Assert.False(canvas.activeSelf);
        // This reopens the income canvas through mainstart so that the Escape check starts from
        // Canvas_Draw_exp being active.
        mainstart.swich_canvase_data(Canvas_def.Canvas_Draw_exp);
        EngineHost.Frame();
        Assert.True(canvas.activeSelf);
        // An Escape key held during the next frame must act exactly like the back button.
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        Assert.True(home.activeSelf);
        Assert.False(canvas.activeSelf);
    }
}
