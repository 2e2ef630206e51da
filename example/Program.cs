// The start: does the host's part for the first scene (login) on the server stand-in and prints what the
// screen shows until the next scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main()
    {
        EngineHost.Reset();
        using var server = new stub_server.game_server();
        server.Start();
        web_api.base_addres = server.BaseUrl;
        Jump_date_all.Instance_data.service_ip = "127.0.0.1";
        Jump_date_all.Instance_data.service_prot = server.SocketPort.ToString();
        Console.WriteLine("server stand-in: " + server.BaseUrl + " (room socket " + server.SocketPort + ")");

        // the login scene: a canvas with the objects login's fields name
        var canvas = new GameObject("Canvas_login");
        canvas.AddComponent<Canvas>();
        var prompt = Child("obj_show", canvas);
        var screen = canvas.AddComponent<login>();
        screen.image_load = Child("image_load", canvas).AddComponent<RawImage>();
        screen.buton_yes = Child("buton_yes", prompt).AddComponent<Button>();
        screen.buton_no = Child("buton_no", prompt).AddComponent<Button>();
        screen.obj_show = prompt;
        Console.WriteLine("scene: " + scenes_def.senes_start_name);
        EngineHost.Frame(); // Start: the prompt shows on a first run

        var seen = new HashSet<Text>();
        bool tapped = false;
        EngineHost.RunUntil(() =>
        {
            if (canvas == null) return EngineHost.LoadedScene != null;
            if (!tapped && prompt.activeSelf)
            {
                Console.WriteLine("first-run prompt shown: tapping yes");
                screen.buton_yes.onClick.Invoke();
                tapped = true;
            }
            foreach (Text t in canvas.GetComponentsInChildren<Text>(false))
                if (seen.Add(t)) Console.WriteLine("shows: " + t.text);
            return EngineHost.LoadedScene != null;
        }, 60f);

        Console.WriteLine("app texts: " + mainstart.show_exp_app.Count);
        Console.WriteLine("scene loaded: " + (EngineHost.LoadedScene ?? "none (timed out)"));
        return EngineHost.LoadedScene == scenes_def.regedit ? 0 : 1;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
