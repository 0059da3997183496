/*
 * Checks the carnival button in the event menu against the dates of XmasEvent. Each test sets the
 * start and end days and builds a fresh menu. It then reads the button's label, its interactable
 * flag and the countdown text, and checks what a click does. Dispose restores the shipped event
 * dates after every test, so a changed date never carries into other tests in the Engine
 * collection.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EventButtonTests : IDisposable
{
    const string Box = "UI-Event/boxUICarnival";

    public void Dispose() => TestScene.ShippedEvents();

    /// <summary>The event with its start and end this many days from now, then a new menu.</summary>
    static void EventDays(double start, double end)
    {
        TestScene.EventDays("XmasEvent", start, end);
        TestScene.Fresh();
    }

    static string Label => Shell.Find(Box + "/btnOpenUICarnival/txtLabel").GetComponent<TMPro.TextMeshProUGUI>().text;

    [Fact]
    public void DuringTheEventTheButtonOpensTheCarnivalAndFollowsTheLanguage()
    {
        EventDays(-1, 1);
        // During the event the carnival box is expected to be the first child of UI-Event.
        Assert.Equal(Shell.Find(Box), Shell.Find("UI-Event").transform.GetChild(0).gameObject);
        Assert.Contains("clicked", TestScene.Run("click " + Box + "/btnOpenUICarnival"));
        Assert.True(Shell.Find("UI-EventCarnival").activeSelf);

        // The language is switched through the shell, so the label is expected to re-read its text
        // without a rebuild.
        TestScene.Run("call ClientClassConverter.SetLanguage \"fr\"");
        Assert.Equal("Ouvrir", Label);
    }

    [Theory]
    [InlineData(3, 10, "Coming soon", false, "2d ")]
    [InlineData(-10, -3, "Off", false, "")]
    public void TheButtonShowsTheStateOfTheEventDates(double start, double end, string label, bool during, string countdown)
    {
        EventDays(start, end);
        Assert.Equal(label, Label);
        Assert.Equal(during, Shell.Find(Box + "/btnOpenUICarnival").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.StartsWith(countdown, Shell.Find(Box + "/txtTimerCarnival").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(during, XmasEventManager.Instance.GetOffer() == OfferKind.EventMerryChristmas);
        // IsHasEvent is expected true when either the Xmas event or the combat event is running,
        // so the expectation for this row also depends on whatever combat event dates are in
        // effect.
        Assert.Equal(during || CombatEventManager.Instance.IsInEvent(), GameStatistic.Instance.IsHasEvent());
        Assert.Equal(during, TestScene.Run("click " + Box + "/btnOpenUICarnival").StartsWith("clicked"));
    }
}
