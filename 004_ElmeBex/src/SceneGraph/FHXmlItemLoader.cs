/*
 * Builds an item tree from an XML file. Load walks every node depth-first and turns each "item"
 * element whose type FHItem.Invoke recognises into an FHItem, collecting them in document order.
 * Their "child" elements and FHItemParam values hold indices into that list. A second pass
 * resolves the indices to items. Every loaded item never listed as a child is attached under a new
 * root item, which Load returns.
 */
using ElmeBex.Geometry;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ElmeBex.SceneGraph
{
    public class FHXmlItemLoader
    {
        public FHXmlItemLoader()
        {
            // The instances themselves are discarded. They are created only so their constructors
            // run, as FHShaderItem's registers its type name.
            var lMeshItem = new FHMeshItem();
            var lShaderItem = new FHShaderItem();
        }

        public void LoadRec(System.Xml.XmlNode inNode, List<FHItem> loadedItems)
        {
            if (inNode.Name == "item")
            {
                String lItemTypeStr = "";

                // The last "type" attribute wins. Without one, the empty string is passed to
                // Invoke.
                foreach (System.Xml.XmlAttribute attr in inNode.Attributes)
                {
                    if (attr.Name == "type")
                    {
                        lItemTypeStr = attr.InnerText;
                    }
                }

                // When Invoke returns null, the element is skipped, but its descendants are still
                // searched by the loop at the end of the method.
                var fhItem = FHItem.Invoke(lItemTypeStr);
                if(fhItem != null)
                {
                    foreach (XmlNode lChildNode in inNode.ChildNodes)
                    {
                        if (lChildNode.Name == "child")
                        {
                            int lItemIndex = -1;
                            if (int.TryParse(lChildNode.InnerText, out lItemIndex))
                            {
                                fhItem.ChildsIndex.Add(lItemIndex);
                            }
                        }
                        else
                        {
                            foreach (var param in fhItem.Parameters)
                            {
                                // Only the first parameter whose name matches the element name
                                // receives the text. A matching parameter with no PropertyInfo
                                // gets no value.
                                if (param.Name == lChildNode.Name)
                                {
                                    if (param.PropertyInfo == null)
                                    {
                                        break;
                                    }
                                    param.SetValue(lChildNode.InnerText);
                                    break;
                                }
                            }
                        }
                    }

                    // Items are added in pre-order, so a child index counts items in document
                    // order. The third item read has index 2.
                    loadedItems.Add(fhItem);
                }
            }

            foreach (System.Xml.XmlNode node in inNode.ChildNodes)
            {
                LoadRec(node, loadedItems);
            }
        }

        public FHItem Load(String inFilePath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, no external entities or DTDs are fetched while the file loads.
            doc.XmlResolver = null;
            doc.Load(inFilePath);

            List<FHItem> loadedItems = new List<FHItem>();

            foreach (XmlNode node in doc.ChildNodes)
            {
                LoadRec(node, loadedItems);
            }

            // Starts with every item. Each item referenced as a child is removed, so only
            // top-level items remain.
            List<FHItem> usedItems = new List<FHItem>(loadedItems);

            foreach (FHItem item in loadedItems)
            {
                foreach (FHParam param in item.Parameters)
                {
                    if (param is FHItemParam)
                    {
                        FHItemParam itemParam = param as FHItemParam;
                        if (itemParam.ItemIndex >= 0 && itemParam.ItemIndex < loadedItems.Count)
                        {
                            itemParam.SetValue(loadedItems[itemParam.ItemIndex]);
                        }
                    }
                }

                if (item.ChildsIndex.Count > 0)
                {
                    foreach (int childIndex in item.ChildsIndex)
                    {
                        // Indices outside the list are skipped.
                        if (childIndex >= 0 && childIndex < loadedItems.Count)
                        {
                            item.Childs.Add(loadedItems[childIndex]);
                            // Items are matched by UniqueId. A child listed twice is removed only
                            // once, and the second search finds nothing.
                            FHItem findOne = usedItems.Find((x) => { return x.UniqueId == loadedItems[childIndex].UniqueId; });
                            if (findOne != null)
                            {
                                usedItems.Remove(findOne);
                            }
                        }
                    }
                }
            }

            // If item 0 lists item 1 as its child, the root receives only item 0, with item 1
            // under it.
            FHItem rootItem = new FHItem();

            foreach (FHItem item in usedItems)
            {
                rootItem.Childs.Add(item);
            }

            return rootItem;
        }

    }
}
