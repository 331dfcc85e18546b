/*
 * Defines fifteen nested case classes of the abstract command2 type, each holding the arguments of
 * one command in readonly fields exposed through read-only properties. Every case has an internal
 * constructor that stores its arguments unchanged and passes a fixed integer tag, 1 through 15, to
 * the command2 base constructor. That same integer appears as the case index in the
 * CompilationMapping attribute on each property, so the two numbers must be kept equal when a case
 * is added or renumbered. Payloads are fileInDbFormat values, lists of ctInDbFormat values, single
 * ctInDbFormat values, plain strings, a logicalUrl or a logicalGeneric. A consumer tells cases
 * apart by class or tag and reads Item, or Item1 to Item3 for the one three-field case.
 */
using System;
using Microsoft.FSharp.Collections;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
#nullable enable

public static partial class Misc
{
    public abstract partial class command2 : IEquatable<command2>,
        System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// C2_enter_dir is the only case here with more than one field. Its three values keep
        /// declaration order, and the field indices 0, 1 and 2 in the attributes below follow that
        /// order. Because of [Serializable], an instance serializes with binary formatters only if
        /// all three field types are serializable too.
        /// </summary>
        [System.Serializable]
        public class C2_enter_dir : command2
        {
            /// <summary>
            /// Hidden from debugger variable windows so that only the Item1 property shows. Every
            /// backing field in this file uses the same pattern.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.fileInDbFormat item1;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly bool item2;

            /// <summary>
            /// System.Windows.Point is a struct, so the position is copied into the instance, and
            /// later changes to the caller's variable do not reach it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Point item3;

            /// <summary>
            /// DynamicDependency tells the IL trimmer to keep all public and non-public fields and
            /// properties of command2 whenever this constructor is kept, so reflection over the
            /// type still finds them after trimming. The 1 passed to base is this case's tag.
            /// </summary>
            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields 
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties 
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_enter_dir(
                Tabbles_decl.fileInDbFormat item1, bool item2, Point item3)
                : base(1)
            {
                // Arguments are stored exactly as given, with no validation or conversion. Each
                // constructor in this file follows the same rule.
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            /// <summary>
            /// Case 1, field 0. FSharp.Core reflection uses this pair to map Item1 back to the
            /// first field of this case, so changing either number breaks that mapping.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.fileInDbFormat Item1 => item1;

            [Microsoft.FSharp.Core.CompilationMapping(
                 Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public bool Item2 => item2;

            /// <summary>
            /// Field index 2. Reading it returns a copy of the stored struct, so callers cannot
            /// alter the position held in item3.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                 Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
            [System.Diagnostics.DebuggerNonUserCode]
            public System.Windows.Point Item3
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item3;
                }
            }
        }
        /// <summary>
        /// Tag 2 case carrying a whole FSharpList of ctInDbFormat values. FSharpList is immutable,
        /// so the list exposed through Item cannot change after construction. An empty list is a
        /// valid value, and nothing here rejects it.
        /// </summary>
        [System.Serializable]
        public class C2_special_attach_tabbles_to_cts : command2
        {
            /// <summary>
            /// Holds only the list reference. Its elements are shared with the caller's list rather
            /// than copied.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tabbles_decl.ctInDbFormat> item;

            /// <summary>
            /// Same trimming rule as the tag 1 constructor. The only differences are the payload
            /// type and the 2 passed to base.
            /// </summary>
            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_special_attach_tabbles_to_cts(
                FSharpList<Tabbles_decl.ctInDbFormat> item) : base(2)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 2, field index 0. This must stay equal to the base(2) call above, or F#
            /// reflection will attribute the field to the wrong case.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpList<Tabbles_decl.ctInDbFormat> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Tag 3 case holding a single ctInDbFormat instead of a list, unlike the tag 2, 4 and 5
        /// cases next to it.
        /// </summary>
        [System.Serializable]
        public class C2_special_rename_ct : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.ctInDbFormat item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_special_rename_ct(Tabbles_decl.ctInDbFormat item)
                : base(3)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 3 with field index 0. Every single-field case in this file uses field
            /// index 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.ctInDbFormat Item => item;
        }
        /// <summary>
        /// Tag 4 case with the same list payload as tags 2 and 5. These three differ only in class
        /// and tag, so code that looks only at the payload cannot tell them apart.
        /// </summary>
        [System.Serializable]
        public class C2_special_delete_cts : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tabbles_decl.ctInDbFormat> item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_special_delete_cts(
                FSharpList<Tabbles_decl.ctInDbFormat> item) : base(4)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 4 must match the base(4) call in the constructor.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpList<Tabbles_decl.ctInDbFormat> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Tag 5 case, again a list of ctInDbFormat values. Like tag 2, it keeps the caller's list
        /// reference as given.
        /// </summary>
        [System.Serializable]
        public class C2_special_detach_tabbles_from_cts : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tabbles_decl.ctInDbFormat> item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_special_detach_tabbles_from_cts(
                FSharpList<Tabbles_decl.ctInDbFormat> item) : base(5)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 5, field 0, paired with base(5).
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                 Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpList<Tabbles_decl.ctInDbFormat> Item => item;
        }
        /// <summary>
        /// Tag 6 case taking one ctInDbFormat, the same payload type as tag 3.
        /// </summary>
        [System.Serializable]
        public class C2_open_with_explorer : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.ctInDbFormat item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_open_with_explorer(Tabbles_decl.ctInDbFormat item)
                : base(6)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 6 must stay equal to the base(6) tag.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.ctInDbFormat Item => item;
        }
        /// <summary>
        /// Tag 7 case holding a fileInDbFormat. Tags 7, 8, 11, 12 and 15 share this payload type,
        /// and tag 1 uses it as its first field, so only the class or tag distinguishes them.
        /// </summary>
        [System.Serializable]
        public class C2_locate_in_explorer : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.fileInDbFormat item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_locate_in_explorer(Tabbles_decl.fileInDbFormat item)
                : base(7)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 7, field 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.fileInDbFormat Item => item;
        }
        /// <summary>
        /// Tag 8 case with the same single fileInDbFormat shape as tag 7.
        /// </summary>
        [System.Serializable]
        public class C2_locate_in_tabbles : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.fileInDbFormat item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_locate_in_tabbles(Tabbles_decl.fileInDbFormat item)
                : base(8)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 8 must match base(8).
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.fileInDbFormat Item => item;
        }
        /// <summary>
        /// Tag 9 case carrying a plain string rather than a typed value. Under #nullable enable the
        /// parameter is declared non-nullable, but nothing here checks it at run time.
        /// </summary>
        [System.Serializable]
        public class C2_copy_path_to_clipboard : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_copy_path_to_clipboard(string item) : base(9)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 9, field 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item => item;
        }
        /// <summary>
        /// Tag 10 case, also a plain string payload, with the same shape as tag 9. Only the class
        /// and tag separate the two.
        /// </summary>
        [System.Serializable]
        public class C2_set_wallpaper : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_set_wallpaper(string item) : base(10)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 10 must stay equal to base(10).
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item => item;
        }
        /// <summary>
        /// Tag 11 case holding one fileInDbFormat.
        /// </summary>
        [System.Serializable]
        public class C2_open_folder_of_file : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.fileInDbFormat item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_open_folder_of_file(Tabbles_decl.fileInDbFormat item)
                : base(11)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 11, field 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.fileInDbFormat Item => item;
        }
        /// <summary>
        /// Tag 12 case, another single fileInDbFormat payload.
        /// </summary>
        [System.Serializable]
        public class C2_show_properties_dialog : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.fileInDbFormat item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_show_properties_dialog(Tabbles_decl.fileInDbFormat item)
                : base(12)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 12 must match base(12).
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.fileInDbFormat Item => item;
        }
        /// <summary>
        /// Tag 13 case, the only case in this file holding a logicalUrl.
        /// </summary>
        [System.Serializable]
        public class C2_open_url_in_browser : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.logicalUrl item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_open_url_in_browser(Tabbles_decl.logicalUrl item)
                : base(13)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 13, field 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.logicalUrl Item => item;
        }
        /// <summary>
        /// Tag 14 case, the only case in this file holding a logicalGeneric.
        /// </summary>
        [System.Serializable]
        public class C2_open_generic : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.logicalGeneric item;

            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_open_generic(Tabbles_decl.logicalGeneric item)
                : base(14)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 14 must stay equal to base(14).
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.logicalGeneric Item => item;
        }

        /// <summary>
        /// Tag 15 is the highest tag in this file. A case added after it would need 16 both in its
        /// base call and in its CompilationMapping case index.
        /// </summary>
        [System.Serializable]
        public class 
            C2_displayAllShadowFilesInThisFolder : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.fileInDbFormat item;

            /// <summary>
            /// Same DynamicDependency rule as the other constructors, so trimming keeps command2's
            /// fields and properties whenever this case is reachable.
            /// </summary>
            [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(command2))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal C2_displayAllShadowFilesInThisFolder(
                Tabbles_decl.fileInDbFormat item)
                : base(15)
            {
                this.item = item;
            }

            /// <summary>
            /// Case index 15, field 0, matching base(15).
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(
                 Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public Tabbles_decl.fileInDbFormat Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
    }
}
