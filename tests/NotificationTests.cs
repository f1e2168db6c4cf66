/*
 * Checks that NotificationCenter delivers a sent notification only to registered actions whose
 * ListNotificationString holds that name, and that the extra arguments arrive as the
 * notification's Data array.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Notifications reach the actions that list their name, and only those.</summary>
public class NotificationTests
{
    /// <summary>
    /// Records the Data of every notification it handles, so the test can count deliveries and
    /// compare arguments.
    /// </summary>
    class Listener : BaseViewAction
    {
        public readonly List<string> names;
        public readonly List<object[]> received = new List<object[]>();

        public Listener(params string[] names) { this.names = new List<string>(names); }

        public override void HandleNotification(NotificationData notification) { received.Add(notification.Data); }

        public override List<string> ListNotificationString() { return names; }
    }

    [Fact]
    public void NotificationReachesOnlyTheActionsThatListIt()
    {
        NotificationCenter center = new NotificationCenter();
        Listener game = new Listener("OpenGameView", "CloseGameView");
        Listener shop = new Listener("OpenShopView");
        center.RegisterEventAction(game);
        center.RegisterEventAction(shop);

        center.SendNotification("OpenGameView", false, 3);
        // No listener lists this name, so it must reach neither listener.
        center.SendNotification("Nobody");

        Assert.Single(game.received);
        Assert.Equal(new object[] { false, 3 }, game.received[0]);
        Assert.Empty(shop.received);
    }
}
