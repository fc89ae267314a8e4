/*
 * Binds a named text value to a property of an owner object: each subclass parses the string into
 * its own type and writes it through reflection, skipping the write when no PropertyInfo was
 * given.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ElmeBex.SceneGraph
{
    public abstract class FHParam
    {
        public string Name { get; set; }
        public object Owner { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
        public abstract void SetValue(string inValueStr);

        /// <summary>
        /// inPropertyInfo may be omitted; the parameter then keeps its name and owner but writes
        /// nothing.
        /// </summary>
        public FHParam(string inName, object inOwner, PropertyInfo inPropertyInfo = null)
        {
            Name = inName;
            Owner = inOwner;
            PropertyInfo = inPropertyInfo;
        }
        protected void InternalSetValue(object inValue)
        {
            if (PropertyInfo != null)
            {
                PropertyInfo.SetValue(Owner, inValue);
            }
        }
    }
    
    public class FHStringParam : FHParam
    {
        public FHStringParam(string inName, object inOwner, PropertyInfo inPropertyInfo = null) : base(inName, inOwner, inPropertyInfo)
        {
        }

        public override void SetValue(string inValueStr)
        {
            InternalSetValue(inValueStr);
        }
    }

    public class FHIntParam : FHParam
    {
        public FHIntParam(string inName, object inOwner, PropertyInfo inPropertyInfo = null) : base(inName, inOwner, inPropertyInfo)
        {
        }

        /// <summary>
        /// Text that is not a valid Int32, including empty text or an overflowing number, leaves
        /// the property unchanged.
        /// </summary>
        public override void SetValue(string inValueStr)
        {
            int intValue = -1;
            if (Int32.TryParse(inValueStr, out intValue))
            {
                InternalSetValue(intValue);
            }
        }
    }

    public class FHIntListParam : FHParam
    {
        public FHIntListParam(string inName, object inOwner, PropertyInfo inPropertyInfo = null) : base(inName, inOwner, inPropertyInfo)
        {
        }
        /// <summary>
        /// Splits on commas and keeps only entries that parse, e.g. "1, 2,x,3" gives [1, 2, 3]
        /// since surrounding spaces are allowed; an empty string yields an empty list, which still
        /// replaces the property.
        /// </summary>
        public override void SetValue(string inValueStr)
        {
            List<int> intValues = new List<int>();
            foreach (string intStr in inValueStr.Split(','))
            {
                int intValue = -1;
                if (Int32.TryParse(intStr, out intValue))
                {
                    intValues.Add(intValue);
                }
            }
            InternalSetValue(intValues);
        }
    }
}
