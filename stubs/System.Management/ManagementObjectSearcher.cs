// Stand-in for WMI's System.Management, which Mono does not implement. Only the members that
// CdDrive/checker.cs calls. These machines have no CD drive, so a query yields no object and the
// programs fall back to checking folders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object GetPropertyValue(string propertyName)
        {
            object value;
            properties.TryGetValue(propertyName, out value);
            return value;
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects = new List<ManagementObject>();

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        /// <summary>No device answers on these machines: the collection is empty.</summary>
        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection();
        }

        public void Dispose()
        {
        }
    }
}
