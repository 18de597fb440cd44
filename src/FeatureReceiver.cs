/*
 * Adds an optional DemoField text column to a site's Tasks list on activation and logs each
 * feature lifecycle event under the FeatureDemo event source.
 */
using Microsoft.SharePoint;
using System.Diagnostics;
namespace BridaZa.Demo.WSSV3
{ 
      /// <summary>
      /// This class handles events raised during feature activation, deactivation, installation, and uninstallation.
      /// </summary>
      public class FeatureReceiver : SPFeatureReceiver
      {
            public override void FeatureActivated(SPFeatureReceiverProperties properties)
            {
                  // Holds only for a site-scoped feature; any other parent scope makes this cast
                  // throw.
                  SPWeb web = (SPWeb)properties.Feature.Parent;
                  // The check stops reactivation from adding DemoField twice.
                  if (!web.Lists["Tasks"].Fields.ContainsField("DemoField"))
                        web.Lists["Tasks"].Fields.Add("DemoField",SPFieldType.Text,false);
                  // Logged even when the column already existed.
                  EventLog.WriteEntry("FeatureDemo", "Feature Activated DemoField Added."); 
            }
            public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
            {
                  // DemoField is not removed on deactivation.
                  EventLog.WriteEntry("FeatureDemo", "FeatureDeactivating"); 
                  
            }
            public override void FeatureInstalled(SPFeatureReceiverProperties properties)
            {
                  EventLog.WriteEntry("FeatureDemo", "FeatureInstalled"); 
            }
            public override void FeatureUninstalling(SPFeatureReceiverProperties properties)
            {
                  EventLog.WriteEntry("FeatureDemo", "FeatureUnInstalling"); 
            }
      }
}
