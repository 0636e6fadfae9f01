/*
 * Checks the MVC event bus. A registered command type runs before the views that listen for the
 * event, and registering a view under a name already in use replaces the earlier view.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MvcTests
{
    private static readonly List<string> s_calls = new List<string>();

    private class ProbeCommand : Controller
    {
        public static int Instances;
        private int m_runs;

        /// <summary>
        /// Counting constructions shows that each SendEvent builds a fresh command.
        /// </summary>
        public ProbeCommand()
        {
            Instances++;
        }

        public override void Execute(object data)
        {
            // The count is 1 on every instance, since each event builds a new command.
            m_runs++;
            s_calls.Add("command " + data + " " + m_runs);
        }
    }

    private class ProbeView : View
    {
        public string Label;

        public override string Name
        {
            get { return "V_Probe"; }
        }

        public override void RegisterEvents()
        {
            AttentionEvents.Add("E_Probe");
        }

        public override void HandleEvent(string eventName, object data)
        {
            s_calls.Add(Label + " " + data);
        }
    }

    [Fact]
    public void SendEventRunsANewCommandThenTheListeningViewsAndRegisterViewReplacesByName()
    {
        Engine.Reset();
        MVC.Views.Clear();
        MVC.CommandMap.Clear();
        s_calls.Clear();
        MVC.RegisterController("E_Probe", typeof(ProbeCommand));
        ProbeView first = new GameObject("first").AddComponent<ProbeView>();
        first.Label = "first";
        MVC.RegisterView(first);
        ProbeView second = new GameObject("second").AddComponent<ProbeView>();
        second.Label = "second";

        MVC.SendEvent("E_Probe", 1);
        // This replaces first because both views report the name V_Probe, so event 2 reaches only
        // second.
        MVC.RegisterView(second);
        MVC.SendEvent("E_Probe", 2);
        // No command or view listens for E_Other, so nothing is recorded.
        MVC.SendEvent("E_Other", 3);

        Assert.Equal(new[] { "command 1 1", "first 1", "command 2 1", "second 2" }, s_calls);
        Assert.Equal(2, ProbeCommand.Instances);
        Assert.Same(second, MVC.Views["V_Probe"]);
    }
}
