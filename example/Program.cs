// Does SharePoint's part: runs the receivers that feature.xml and elements.xml name.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.SharePoint;

class Program
{
    /// <summary>
    /// Namespace for the Receiver, Type, Assembly and Class elements read from elements.xml.
    /// </summary>
    static XNamespace sp = "http://schemas.microsoft.com/sharepoint/";

    static void Main(string[] args)
    {
        var feature = XElement.Load("feature.xml");
        // Assembly.CreateInstance gives null when ReceiverClass is not found, so a bad name
        // surfaces as a NullReferenceException at the first feature call.
        var featureReceiver = (SPFeatureReceiver)Assembly.Load((string)feature.Attribute("ReceiverAssembly")).CreateInstance((string)feature.Attribute("ReceiverClass"));
        // Keys each receiver by its Type text; ToDictionary throws on a repeated Type, and both
        // "ItemAdding" and "ItemDeleting" entries must exist for the loop below.
        var itemReceivers = XElement.Load("elements.xml").Descendants(sp + "Receiver").ToDictionary(r => (string)r.Element(sp + "Type"),
            r => (SPItemEventReceiver)Assembly.Load((string)r.Element(sp + "Assembly")).CreateInstance((string)r.Element(sp + "Class")));
        var web = new SPWeb();
        // Activation reads the Tasks list from the web set as the feature's parent, so the list is
        // registered first.
        web.Lists["Tasks"] = new SPList();
        var properties = new SPFeatureReceiverProperties();
        properties.Feature.Parent = web;
        featureReceiver.FeatureInstalled(properties);
        featureReceiver.FeatureActivated(properties);
        Console.WriteLine("Tasks columns: " + string.Join(", ", web.Lists["Tasks"].Fields.Keys));
        foreach (var title in args)
        {
            var item = new SPItemEventProperties();
            // An empty argument is stored as null, which the receiver sees just as it would a
            // missing title, since the Hashtable returns null for both.
            item.AfterProperties["Title"] = title == "" ? null : title;
            itemReceivers["ItemAdding"].ItemAdding(item);
            itemReceivers["ItemDeleting"].ItemDeleting(item);
            if (item.Cancel) Console.WriteLine(item.ErrorMessage);
        }
        featureReceiver.FeatureDeactivating(properties);
        featureReceiver.FeatureUninstalling(properties);
        // Prints the whole Application log, including entries from earlier runs.
        foreach (EventLogEntry entry in new EventLog("Application").Entries)
        {
            Console.WriteLine(entry.Source + ": " + entry.Message);
        }
    }
}
