/*
 * Logs SharePoint list item add and delete events to the "Demo" event log source. Adding only
 * logs, plus a note when the new title mentions "Demo". Deleting is always refused with a message
 * for the user. Each handler logs any exception instead of letting it escape.
 */
using System;
using System.Security.Permissions;
using Microsoft.SharePoint;
using System.Diagnostics;

namespace BridaZa.Demo.WSSV3
{
    class ListItemReceiver : SPItemEventReceiver
    {
        public override void ItemAdding(SPItemEventProperties properties)
        {
            base.ItemAdding(properties);
            EventLog.WriteEntry("Demo", "ItemAdding event is fired.");

            try
            {
                // Contains is case-sensitive, so a title such as "demo list" is not logged.
                if (properties.AfterProperties["Title"].ToString().Contains("Demo"))
                {
                    EventLog.WriteEntry("Demo", "Found Demo");
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Demo", "Error occurred in Event receiver demo." + System.Environment.NewLine + ex.ToString());
            }
        }
        
  
        public override void ItemDeleting(SPItemEventProperties properties)
        {
            base.ItemDeleting(properties);
            EventLog.WriteEntry("Demo", "ItemDeleting was triggered.");

            try
            {
                EventLog.WriteEntry("Demo", "Canceling the event.");

                properties.ErrorMessage = "Cannot delete tasks once added. Please contact Jordan Reyes for more information.";
                // Setting Cancel blocks every deletion unconditionally, and SharePoint shows
                // ErrorMessage to the user.
                properties.Cancel = true;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Demo", "Error occurred in Event receiver demo." + System.Environment.NewLine + ex.ToString());
            }
        }
    }
}
