// Stand-in for WMI's System.Management, which Mono does not implement. Only the members that
// CdDrive/checker.cs calls. These machines have no CD drive, so a query yields no object and the
// programs fall back to checking folders.
using System;
using System.Collections;

namespace System.Management
{
    /// <summary>A device's WMI object; no device answers here, so none is ever made.</summary>
    public class ManagementObject
    {
        public object GetPropertyValue(string propertyName)
        {
            return null;
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        public IEnumerator GetEnumerator()
        {
            return new ManagementObject[0].GetEnumerator();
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
