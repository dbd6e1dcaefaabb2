// Stand-in for System.Management's WMI objects (WMI off Windows): a class name and named
// property values, filled by the stand-in searcher and watcher.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementPath
    {
        public string ClassName { get; private set; }

        internal ManagementPath(string className)
        {
            ClassName = className;
        }
    }

    public class PropertyData
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        internal readonly List<PropertyData> Items = new List<PropertyData>();

        public IEnumerator<PropertyData> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        public ManagementPath ClassPath { get; private set; }
        public PropertyDataCollection Properties { get; private set; }

        internal ManagementBaseObject(string className)
        {
            ClassPath = new ManagementPath(className);
            Properties = new PropertyDataCollection();
        }

        /// <summary>Like WMI, a name the class does not have is an error; a property without a value is null.</summary>
        public object this[string propertyName]
        {
            get
            {
                foreach (PropertyData p in Properties.Items)
                    if (string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                        return p.Value;
                // A name the object lacks throws ArgumentException in this stub, where
                // System.Management throws ManagementException with a not-found error code, so a
                // catch written for one does not catch the other.
                throw new ArgumentException("Not found: " + ClassPath.ClassName + "." + propertyName);
            }
        }

        internal ManagementBaseObject With(string name, object value)
        {
            Properties.Items.Add(new PropertyData(name, value));
            return this;
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string className)
            : base(className)
        {
        }
    }
}
