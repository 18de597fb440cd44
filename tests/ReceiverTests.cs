/*
 * Drives the feature receiver and the list item receiver directly with the stub property objects,
 * and checks each outcome through the newest entry in the Windows Application event log. Each
 * check therefore depends on the call just before it being the last thing logged. The feature test
 * runs install, activate, deactivate, activate again and uninstall, in that order, on one web.
 */
using System.Diagnostics;
using System.Linq;
using BridaZa.Demo.WSSV3;
using Microsoft.SharePoint;
using Xunit;

public class ReceiverTests
{
    /// <summary>
    /// Matches only the start of "Source: Message" of the last entry, so text after the expected
    /// part, such as the rest of an exception dump, is allowed.
    /// </summary>
    static void Logged(string expected)
    {
        var entry = new EventLog("Application").Entries.Cast<EventLogEntry>().Last();
        Assert.StartsWith(expected, entry.Source + ": " + entry.Message);
    }

    /// <summary>
    /// Created by type name from the assembly holding FeatureReceiver; Assembly.CreateInstance
    /// gives null for an unknown name, and the item tests would then fail on a null receiver.
    /// </summary>
    SPItemEventReceiver receiver = (SPItemEventReceiver)typeof(FeatureReceiver).Assembly.CreateInstance("BridaZa.Demo.WSSV3.ListItemReceiver");

    [Fact]
    public void FeatureAddsOptionalDemoFieldAndLogs()
    {
        var web = new SPWeb();
        web.Lists["Tasks"] = new SPList();
        var properties = new SPFeatureReceiverProperties();
        properties.Feature.Parent = web;
        // Install and uninstall get properties whose Feature is null, so these tests require that
        // those two handlers never read the feature's parent.
        var farm = new SPFeatureReceiverProperties { Feature = null };
        var feature = new FeatureReceiver();
        feature.FeatureInstalled(farm);
        Logged("FeatureDemo: FeatureInstalled");
        feature.FeatureActivated(properties);
        Logged("FeatureDemo: Feature Activated DemoField Added.");
        feature.FeatureDeactivating(properties);
        Logged("FeatureDemo: FeatureDeactivating");
        // Activating a second time after deactivation must still succeed, and DemoField must be
        // stored with required set to false.
        feature.FeatureActivated(properties);
        Assert.False(web.Lists["Tasks"].Fields["DemoField"]);
        feature.FeatureUninstalling(farm);
        Logged("FeatureDemo: FeatureUnInstalling");
    }

    [Fact]
    public void ItemAddingLogsFindsDemoAndGoesAheadOnError()
    {
        var properties = new SPItemEventProperties();
        properties.AfterProperties["Title"] = "Demo review";
        receiver.ItemAdding(properties);
        Logged("Demo: Found Demo");
        // The lowercase title makes the fired message, not "Found Demo", the last entry, so the
        // receiver's check distinguishes case.
        properties.AfterProperties["Title"] = "demo review";
        receiver.ItemAdding(properties);
        Logged("Demo: ItemAdding event is fired.");
        // A missing key makes the Hashtable return null; the receiver must catch the resulting
        // NullReferenceException, log it, and leave Cancel false.
        properties.AfterProperties.Remove("Title");
        receiver.ItemAdding(properties);
        Logged("Demo: Error occurred in Event receiver demo.\nSystem.NullReferenceException");
        Assert.False(properties.Cancel);
    }

    [Fact]
    public void ItemDeletingIsCancelled()
    {
        var properties = new SPItemEventProperties();
        // An empty properties object is enough, since deletion is refused whatever the item holds.
        receiver.ItemDeleting(properties);
        Assert.True(properties.Cancel);
        Assert.Equal("Cannot delete tasks once added. Please contact Jordan Reyes for more information.", properties.ErrorMessage);
    }
}
