/*
 * Forms a tree of scene items, each with child items and named parameters bound by reflection to
 * its own properties. Precompute, selection, highlighting and lookup by visual walk the tree
 * depth-first from the item they are called on. A static table maps type names to classes so
 * Invoke can build the right subclass by name.
 */
using ElmeBex.UI.Xaml;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace ElmeBex.SceneGraph
{
    public class FHItem
    {
        /// <summary>
        /// Shared by all items; the first registration of a name wins.
        /// </summary>
        public static Dictionary<string, Type> sRegisterTypes = new Dictionary<string, Type>();
        public string Name { get; set; }
        public string UniqueId { get; set; }
        public List<FHItem> Childs { get; set; }
        public List<int> ChildsIndex { get; set; }
        public List<FHParam> Parameters { get; set; }
        public bool IsSelected { get; private set; }

        
        public FHItem()
        {
            ChildsIndex = new List<int>();
            Childs = new List<FHItem>();
            Parameters = new List<FHParam>();
            Type type = typeof(FHItem);
            // If GetProperty finds no such property, PropertyInfo is null and the parameter's
            // writes are ignored.
            Parameters.Add(new FHStringParam("name", this, type.GetProperty("Name")));
            Parameters.Add(new FHStringParam("unique_id", this, type.GetProperty("UniqueId")));
        }
        
        public virtual void Precompute(FH3DRenderer inRdr)
        {
            foreach (FHItem c in Childs)
            {
                c.Precompute(inRdr);
            }
        }

        /// <summary>
        /// Returns the first non-null match in child order, searching each child's whole subtree
        /// before the next; the base item itself never matches.
        /// </summary>
        public virtual object FindFromObject(DependencyObject inObject)
        {
            foreach (FHItem c in Childs)
            {
                object o = c.FindFromObject(inObject);
                if (o != null)
                {
                    return o;
                }
            }
            return null;
        }

        public virtual void SetSelected(bool value)
        {
            IsSelected = value;
        }

        /// <summary>
        /// The item this is called on is not tested. A child whose hash code equals the item's is
        /// set and ends the loop at that level; otherwise that child's subtree is searched and the
        /// loop goes on to its siblings.
        /// </summary>
        public void SelectItem(FHItem item, bool value)
        {
            foreach(FHItem c in Childs)
            {
                if (c.GetHashCode() == item.GetHashCode())
                {
                    c.SetSelected(value);
                    break;
                } else
                {
                    c.SelectItem(item, value);
                }
            }
        }

        /// <summary>
        /// Clears the whole tree below the root, grandchildren included.
        /// </summary>
        public static void UnSelectAllItems(FHItem rootItem)
        {
            foreach (FHItem c in rootItem.Childs)
            {
                c.SetSelected(false);
                UnSelectAllItems(c);
            }
        }

        public virtual void SetHilighted(bool value)
        {
        }

        /// <summary>
        /// Same walk as SelectItem; on the base class SetHilighted does nothing.
        /// </summary>
        public void HilightItem(FHItem item, bool value)
        {
            foreach (FHItem c in Childs)
            {
                if (c.GetHashCode() == item.GetHashCode())
                {
                    c.SetHilighted(value);
                    break;
                }
                else
                {
                    c.HilightItem(item, value);
                }
            }
        }

        /// <summary>
        /// Unknown names, or a registered type without a public parameterless constructor, yield a
        /// plain FHItem.
        /// </summary>
        public static FHItem Invoke(string inTypeName)
        {
            if (sRegisterTypes.ContainsKey(inTypeName))
            {
                ConstructorInfo constInfo = sRegisterTypes[inTypeName].GetConstructor(new Type[] { });
                if (constInfo != null)
                {
                    return constInfo.Invoke(new Type[] { }) as FHItem;
                }
            }
            return new FHItem();
        }

        public static void RegisterItemType(string inFhTypeName, Type inItemType)
        {
            if (!sRegisterTypes.ContainsKey(inFhTypeName))
            {
                sRegisterTypes.Add(inFhTypeName, inItemType);
            }
        }
    }
}
