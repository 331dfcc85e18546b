/*
 * Updates the user config XML at Tabbles_globals.User_configPath in two passes. The first pass
 * makes the confid_tag_0_owner, confid_tag_1_owner and confid_tag_2_owner attributes on the first
 * Tabbles element match the udIdOwnerConfidTag0, udIdOwnerConfidTag1 and udIdOwnerConfidTag2
 * options of ud, then saves. The second pass reloads the file and writes uid, x and y into
 * owner_uid, x_pos and y_pos under the first Confid_tags_owner element, then saves again. No state
 * is kept between calls; each call reads the file, edits it and writes it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Forms;
using Microsoft.FSharp.Core;

namespace TaggerLogic {
    using OptionModule = global::Microsoft.FSharp.Core.OptionModule;

    public static partial class configFile {
        //Write Confid Tags to XML file

        public static async Task storeOwnerConfidTags(String uid, string x, string y, FSharpOption<Tabbles_decl.userData> ud) {
            XDocument doc = XDocument.Load(Tabbles_globals.User_configPath);
            IEnumerable<XElement> rootVar = doc.Root.Elements("Tabbles");
            // rootVar is a lazy query, so each FirstOrDefault reads the root again. The first
            // Tabbles element must exist, because Attribute is called on the result with no null
            // check. OfObj turns a missing attribute into None, so this branch runs when tag 0 has
            // no owner attribute yet.
            if (!OptionModule.IsSome(OptionModule.OfObj<XAttribute>(rootVar.FirstOrDefault<XElement>().Attribute("confid_tag_0_owner")))) {
                XElement root = doc.Root.Elements("Tabbles").FirstOrDefault<XElement>();
                // Nothing is added when ud is None or its tag 0 id is None, so the attribute stays
                // absent.
                if (OptionModule.IsSome(ud)) {
                    Tabbles_decl.userData ud2 = ud.Value;
                    if (OptionModule.IsSome(ud2.udIdOwnerConfidTag0)) {
                        FSharpOption<int> udIdOwnerConfidTag0 = ud2.udIdOwnerConfidTag0;
                        int val = udIdOwnerConfidTag0.Value;
                        XAttribute rootVar1 = new XAttribute(XName.Get("confid_tag_0_owner"), val);
                        root.Add(rootVar1);
                    }
                }
            } else {
                // Here the attribute already exists, so it is removed first and added back only if
                // the new id is Some; this keeps the element from holding two copies. For example,
                // an old value 3 with udIdOwnerConfidTag0 = Some 5 ends as 5. With None, or with
                // ud None, the attribute is dropped.
                XElement root = doc.Root.Elements("Tabbles").FirstOrDefault<XElement>();
                if (root.Attribute(XName.Get("confid_tag_0_owner")) != null) {
                    XAttribute element = root.Attribute(XName.Get("confid_tag_0_owner"));
                    element.Remove();
                }
                if (OptionModule.IsSome(ud)) {
                    Tabbles_decl.userData ud2 = ud.Value;
                    if (OptionModule.IsSome(ud2.udIdOwnerConfidTag0)) {
                        FSharpOption<int> udIdOwnerConfidTag0 = ud2.udIdOwnerConfidTag0;
                        int val = udIdOwnerConfidTag0.Value;
                        XAttribute rootVar1 = new XAttribute(XName.Get("confid_tag_0_owner"), val);
                        root.Add(rootVar1);
                    }
                }
            }

            // Tag 1 follows the same add-or-replace rule as tag 0, reading udIdOwnerConfidTag1.
            if (!OptionModule.IsSome(OptionModule.OfObj<XAttribute>(rootVar.FirstOrDefault<XElement>().Attribute("confid_tag_1_owner")))) {
                XElement root = doc.Root.Elements("Tabbles").FirstOrDefault<XElement>();
                if (OptionModule.IsSome(ud)) {
                    Tabbles_decl.userData ud2 = ud.Value;
                    if (OptionModule.IsSome(ud2.udIdOwnerConfidTag1)) {
                        FSharpOption<int> udIdOwnerConfidTag1 = ud2.udIdOwnerConfidTag1;
                        int val = udIdOwnerConfidTag1.Value;
                        XAttribute rootVar1 = new XAttribute(XName.Get("confid_tag_1_owner"), val);
                        root.Add(rootVar1);
                    }
                }
            } else {
                XElement root = doc.Root.Elements("Tabbles").FirstOrDefault<XElement>();
                if (root.Attribute(XName.Get("confid_tag_1_owner")) != null) {
                    XAttribute element = root.Attribute(XName.Get("confid_tag_1_owner"));
                    element.Remove();
                }               
                if (OptionModule.IsSome(ud)) {
                    Tabbles_decl.userData ud2 = ud.Value;
                    if (OptionModule.IsSome(ud2.udIdOwnerConfidTag1)) {
                        FSharpOption<int> udIdOwnerConfidTag1 = ud2.udIdOwnerConfidTag1;
                        int val = udIdOwnerConfidTag1.Value;
                        XAttribute rootVar1 = new XAttribute(XName.Get("confid_tag_1_owner"), val);
                        root.Add(rootVar1);
                    }
                }
            }
            
            // Tag 2 follows the same rule, reading udIdOwnerConfidTag2.
            if (!OptionModule.IsSome(OptionModule.OfObj<XAttribute>(rootVar.FirstOrDefault<XElement>().Attribute("confid_tag_2_owner")))) {
                XElement root = doc.Root.Elements("Tabbles").FirstOrDefault<XElement>();
                if (OptionModule.IsSome(ud)) {
                    Tabbles_decl.userData ud2 = ud.Value;
                    if (OptionModule.IsSome(ud2.udIdOwnerConfidTag2)) {
                        FSharpOption<int> udIdOwnerConfidTag2 = ud2.udIdOwnerConfidTag2;
                        int val = udIdOwnerConfidTag2.Value;
                        XAttribute rootVar1 = new XAttribute(XName.Get("confid_tag_2_owner"), val);
                        root.Add(rootVar1);
                    }
                }
            } else {
                XElement root = doc.Root.Elements("Tabbles").FirstOrDefault<XElement>();
                if (root.Attribute(XName.Get("confid_tag_2_owner")) != null) {
                    XAttribute element = root.Attribute(XName.Get("confid_tag_2_owner"));
                    element.Remove();
                }
                if (OptionModule.IsSome(ud)) {
                    Tabbles_decl.userData ud2 = ud.Value;
                    if (OptionModule.IsSome(ud2.udIdOwnerConfidTag2)) {
                        FSharpOption<int> udIdOwnerConfidTag2 = ud2.udIdOwnerConfidTag2;
                        int val = udIdOwnerConfidTag2.Value;
                        XAttribute rootVar1 = new XAttribute(XName.Get("confid_tag_2_owner"), val);
                        root.Add(rootVar1);
                    }
                }
            }

            // The attribute changes are written before the owner elements are touched, so a
            // failure in the second pass leaves them already saved.
            doc.Save(Tabbles_globals.User_configPath);
            // The second pass works on a fresh load of the file just saved, not on the edited
            // in-memory document.
            doc = XDocument.Load(Tabbles_globals.User_configPath);
            // el holds the children of the document element, and Elements("Confid_tags_owner")
            // below searches their children. Its first match must exist, or the lookups that
            // follow dereference null and throw.
            IEnumerable<XElement> el = doc.Element("config").Element("savedIndex").Element("index").Element("document").Elements();
            // Each of owner_uid, x_pos and y_pos is overwritten when present and appended only
            // when absent, so repeated calls never add a second copy of one.
            if (OptionModule.IsSome( OptionModule.OfObj<XElement>(el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Element("owner_uid")))) {
                // An existing owner_uid takes the uid argument.
                el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Element("owner_uid").Value = uid;
            } else {
                // A new one takes the uid argument too.
                el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Add(new XElement(XName.Get("owner_uid"), uid));
            }
            // x and y are stored as the text given, with no parsing or range check.
            if (OptionModule.IsSome(OptionModule.OfObj<XElement>(el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Element("x_pos")))) {
                el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Element("x_pos").Value = x;
            } else {
                el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Add(new XElement(XName.Get("x_pos"), x.ToString()));
            }
            if (OptionModule.IsSome(OptionModule.OfObj<XElement>(el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Element("y_pos")))) {
                el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Element("y_pos").Value = y;
            } else {
                el.Elements("Confid_tags_owner").FirstOrDefault<XElement>().Add(new XElement(XName.Get("y_pos"), y.ToString()));
            }
           
            // The second save writes the owner elements together with the attribute state read
            // back from the first save.
            doc.Save(Tabbles_globals.User_configPath);
        }
    }
}
