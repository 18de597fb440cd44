// Stand-in for SharePoint, the host: only what src/ calls.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public enum SPFieldType { Text }

    public abstract class SPFeatureReceiver
    {
        public abstract void FeatureActivated(SPFeatureReceiverProperties properties);
        public abstract void FeatureDeactivating(SPFeatureReceiverProperties properties);
        public abstract void FeatureInstalled(SPFeatureReceiverProperties properties);
        public abstract void FeatureUninstalling(SPFeatureReceiverProperties properties);
    }

    public class SPFeatureReceiverProperties
    {
        public SPFeature Feature = new SPFeature();
    }

    public class SPFeature
    {
        public object Parent;
    }

    public class SPWeb
    {
        public Dictionary<string, SPList> Lists = new Dictionary<string, SPList>();
    }

    public class SPList
    {
        public SPFieldCollection Fields = new SPFieldCollection();
    }

    public class SPFieldCollection : Dictionary<string, bool>
    {
        /// <summary>
        /// The field type is ignored and only the required flag is stored; SharePoint's Add creates
        /// a field of that type and returns its internal name.
        /// </summary>
        public void Add(string name, SPFieldType type, bool required) => Add(name, required);
        public bool ContainsField(string name) => ContainsKey(name);
    }

    public class SPItemEventReceiver
    {
        public virtual void ItemAdding(SPItemEventProperties properties) { }
        public virtual void ItemDeleting(SPItemEventProperties properties) { }
    }

    public class SPItemEventProperties
    {
        public Hashtable AfterProperties = new Hashtable();
        public string ErrorMessage;
        public bool Cancel;
    }
}
