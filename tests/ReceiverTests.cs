using System;
using System.Diagnostics;
using BridaZa.Demo.WSSV3;
using Microsoft.SharePoint;
using Xunit;

public class ReceiverTests
{
    // The newest event-log entry, or the one "back" entries before it.
    static string Logged(int back = 0)
    {
        var entries = new EventLog("Application").Entries;
        var entry = entries[entries.Count - 1 - back];
        return entry.Source + ": " + entry.Message;
    }

    // As SharePoint does: by its full name from the assembly.
    static SPItemEventReceiver ItemReceiver()
    {
        return (SPItemEventReceiver)typeof(FeatureReceiver).Assembly.CreateInstance("BridaZa.Demo.WSSV3.ListItemReceiver");
    }

    [Fact]
    public void FeatureAddsOptionalDemoFieldAndLogs()
    {
        var web = new SPWeb();
        web.Lists["Tasks"] = new SPList();
        var properties = new SPFeatureReceiverProperties();
        properties.Feature.Parent = web;
        var receiver = new FeatureReceiver();
        receiver.FeatureInstalled(properties);
        Assert.Equal("FeatureDemo: FeatureInstalled", Logged());
        receiver.FeatureActivated(properties);
        Assert.Equal("FeatureDemo: Feature Activated DemoField Added.", Logged());
        receiver.FeatureDeactivating(properties);
        Assert.Equal("FeatureDemo: FeatureDeactivating", Logged());
        Assert.False(web.Lists["Tasks"].Fields["DemoField"]);
        receiver.FeatureUninstalling(properties);
        Assert.Equal("FeatureDemo: FeatureUnInstalling", Logged());
    }

    [Fact]
    public void ItemAddingLogsFindsDemoAndGoesAheadOnError()
    {
        var properties = new SPItemEventProperties();
        properties.AfterProperties["Title"] = "Demo review";
        ItemReceiver().ItemAdding(properties);
        Assert.Equal("Demo: ItemAdding event is fired.", Logged(1));
        Assert.Equal("Demo: Found Demo", Logged());
        properties.AfterProperties["Title"] = "demo review";
        ItemReceiver().ItemAdding(properties);
        Assert.Equal("Demo: ItemAdding event is fired.", Logged());
        properties.AfterProperties.Remove("Title");
        ItemReceiver().ItemAdding(properties);
        Assert.StartsWith("Demo: Error occurred in Event receiver demo." + Environment.NewLine + "System.NullReferenceException", Logged());
        Assert.False(properties.Cancel);
    }

    [Fact]
    public void ItemDeletingIsCancelled()
    {
        var properties = new SPItemEventProperties();
        ItemReceiver().ItemDeleting(properties);
        Assert.True(properties.Cancel);
        Assert.Equal("Cannot delete tasks once added. Please contact Jordan Reyes for more information.", properties.ErrorMessage);
    }
}
