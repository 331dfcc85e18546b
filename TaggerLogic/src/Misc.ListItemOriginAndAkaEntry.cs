/*
 * Holds three value types used by the tagger UI, each written in the F# style: structural
 * equality, a hash that agrees with that equality, and %A-based text output. dataRebuildFilePanel
 * bundles a request to rebuild a file panel: an id, a rebuild option, a percent flag, the target
 * panel and an optional pair to highlight. ListItemOrigin is a three-case union: a Point from the
 * main window, a Point from the file panel, or a payload-free singleton for anything else. Its
 * integer Tag orders the cases so that equality and hashing compare the case first and the Point
 * second. AkaEntry pairs a tabble with its canvas target, a ListItemOrigin anchor, init data and a
 * combinable flag, all exposed through read-only properties.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;

public static partial class Misc
{
    public sealed partial class dataRebuildFilePanel : IEquatable<dataRebuildFilePanel>, IStructuralEquatable
    {
        /// <summary>
        /// Returns the panel the constructor stored. It also takes part in Equals and GetHashCode,
        /// so two requests aimed at panels that do not compare equal are never equal.
        /// </summary>
        public TaggerLibCSharp.wnd_file_panel FilePanel
        {
            [DebuggerNonUserCode]
            get
            {
                return filePanel;
            }
        }
        /// <summary>
        /// Optional pair of a tag in database form and a flag. When it is None, F# represents it as
        /// null, and the generic hash and equality helpers below accept that value.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpOption<Tuple<Tabbles_decl.ctInDbFormat, bool>> drfCtToHighlight
        {
            [DebuggerNonUserCode]
            get
            {
                return ctToHighlight;
            }
        }

        /// <summary>
        /// drfRicalcFiles goes to recalcFiles, drfStampaPerc to printPercent and drfFpa to filePanel. No
        /// argument is checked, so a null panel is stored as is.
        /// </summary>
        public dataRebuildFilePanel(int drfId, file_panel_rebuild_option drfRicalcFiles, bool drfStampaPerc, TaggerLibCSharp.wnd_file_panel drfFpa, Microsoft.FSharp.Core.FSharpOption<Tuple<Tabbles_decl.ctInDbFormat, bool>> drfCtToHighlight)
        {
            id = drfId;
            recalcFiles = drfRicalcFiles;
            printPercent = drfStampaPerc;
            filePanel = drfFpa;
            ctToHighlight = drfCtToHighlight;
        }

        public override string ToString()
        {
            // Formats the record with F#'s structured %A printer and its + flag. The output is
            // meant for reading by people, not for parsing.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<dataRebuildFilePanel, string>, Microsoft.FSharp.Core.Unit, string, string, dataRebuildFilePanel>("%+A")).
                Invoke(this);
        }

        /// <summary>
        /// Folds the fields into one int in a fixed order: ctToHighlight, filePanel, printPercent,
        /// recalcFiles, id. Each step computes a = -1640531527 + (fieldHash + (a &lt;&lt; 6) + (a
        /// &gt;&gt; 2)). On the first step a is 0, so a becomes -1640531527 + hash(ctToHighlight).
        /// Overflow wraps silently in the default unchecked context. Changing the field order
        /// changes every hash, but equality is unaffected.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int a = 0;
                // Passes comp on so that nested F# values inside the option hash the same way
                // Equals(object, comp) compares them.
                a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.
                    GenericHashWithComparerIntrinsic<
                    Microsoft.FSharp.Core.FSharpOption<Tuple<Tabbles_decl.ctInDbFormat, bool>>>(comp, ctToHighlight) + ((a << 6) + (a >> 2)));
                a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.
                    GenericHashWithComparerIntrinsic<TaggerLibCSharp.wnd_file_panel>(comp, filePanel) + ((a << 6) + (a >> 2)));
                // The bool contributes 1 for true and 0 for false.
                a = -1640531527 + ((printPercent ? 1 : 0) + ((a << 6) + (a >> 2)));
                a = -1640531527 + (recalcFiles.GetHashCode(comp) + ((a << 6) + (a >> 2)));
                a = -1640531527 + (id + ((a << 6) + (a >> 2)));
                return a;
            }

            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer so that the plain hash follows the same structural
        /// rules as the comparer-based overload.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false when obj is null or is not a dataRebuildFilePanel. Otherwise it compares
        /// id, recalcFiles, printPercent, filePanel and ctToHighlight in that order and stops at
        /// the first field that differs, so the cheap value checks run before the generic helper
        /// calls.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                dataRebuildFilePanel a = obj as dataRebuildFilePanel;
                if (a != null)
                {
                    if (id == a.id)
                    {
                        file_panel_rebuild_option b = recalcFiles;
                        file_panel_rebuild_option c = a.recalcFiles;
                        if (b.Equals(c, comp))
                        {
                            if (printPercent == a.printPercent)
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.
                                    GenericEqualityWithComparerIntrinsic<TaggerLibCSharp.wnd_file_panel>(comp, filePanel, a.filePanel))
                                {
                                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.
                                        GenericEqualityWithComparerIntrinsic<
                                        Microsoft.FSharp.Core.FSharpOption<Tuple<Tabbles_decl.ctInDbFormat, bool>>>(comp, ctToHighlight, a.ctToHighlight);
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return !(obj != null);
        }

        /// <summary>
        /// Same field order as the comparer overload, but it uses the ER intrinsics with no
        /// comparer. Under ER equality a NaN found inside a compared value counts as equal to
        /// itself, which keeps x.Equals(x) true.
        /// </summary>
        public bool Equals(dataRebuildFilePanel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (id == obj.id)
                    {
                        if (recalcFiles.Equals(obj.recalcFiles))
                        {
                            if (printPercent == obj.printPercent)
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.
                                    GenericEqualityERIntrinsic<TaggerLibCSharp.wnd_file_panel>(filePanel, obj.filePanel))
                                {
                                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.
                                        GenericEqualityERIntrinsic<
                                        Microsoft.FSharp.Core.FSharpOption<Tuple<Tabbles_decl.ctInDbFormat, bool>>>(ctToHighlight, obj.ctToHighlight);
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return !(obj != null);
        }

        /// <summary>
        /// Casts and delegates to the typed Equals. A null obj or one of another type yields false
        /// instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            dataRebuildFilePanel a = obj as dataRebuildFilePanel;
            if (a != null)
            {
                return Equals(a);
            }

            return false;
        }
    }

    /// <summary>
    /// Three-case union. AkpMainWindow and AkpFilePanel each carry a Point, and AkpOther carries
    /// nothing. The internal constructor keeps subclasses inside this assembly, and the nested
    /// cases shown are the ones that Tag, Equals and GetHashCode test for.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public abstract class ListItemOrigin : IEquatable<ListItemOrigin>, IStructuralEquatable
    {
        /// <summary>
        /// A single shared instance backs every use of AkpOther, so callers do not allocate a new
        /// one each time.
        /// </summary>
        internal static readonly ListItemOrigin _unique_AkpOther = new _AkpOther();
        [DebuggerNonUserCode]
        internal ListItemOrigin()
        {
        }

        /// <summary>
        /// Each call allocates a new case object. Two results built from the same Point still
        /// compare equal, because Equals compares the payload and not the reference.
        /// </summary>
        public static ListItemOrigin NewAkpMainWindow(Point item)
        {
            return new AkpMainWindow(item);
        }

        public bool IsAkpMainWindow
        {
            [DebuggerNonUserCode]
            get
            {
                return this is AkpMainWindow;
            }
        }

        /// <summary>
        /// Same as NewAkpMainWindow, but the file-panel case gets tag 1 instead of 0.
        /// </summary>
        public static ListItemOrigin NewAkpFilePanel(Point item)
        {
            return new AkpFilePanel(item);
        }

        public bool IsAkpFilePanel
        {
            [DebuggerNonUserCode]
            get
            {
                return this is AkpFilePanel;
            }
        }

        public static ListItemOrigin AkpOther
        {
            [DebuggerNonUserCode]
            get
            {
                {
                    return _unique_AkpOther;
                }
            }
        }

        /// <summary>
        /// Tests the type rather than the reference, so it is true for any _AkpOther instance and
        /// not only the shared singleton.
        /// </summary>
        public bool IsAkpOther
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _AkpOther;
            }
        }

        /// <summary>
        /// Maps the case to 0 for main window, 1 for file panel and 2 for other by checking the
        /// type. For example, NewAkpFilePanel(p).Tag is 1. Any case not caught by the two tests
        /// falls through to 0.
        /// </summary>
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _AkpOther
                    ? (2)
                    : this is AkpFilePanel
                    ? (1)
                    : 0;
            }
        }

        /// <summary>
        /// Called through the DebuggerDisplay attribute to label values in the debugger. The 0.8
        /// width and precision flags shorten the %A output.
        /// </summary>
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.
                PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<
                    Microsoft.FSharp.Core.FSharpFunc<ListItemOrigin, string>, Microsoft.FSharp.Core.Unit, string, string>(
                    "%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return
                Microsoft.FSharp.Core.ExtraTopLevelOperators.
                    PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<
                        Microsoft.FSharp.Core.FSharpFunc<ListItemOrigin, string>, Microsoft.FSharp.Core.Unit, string, string, ListItemOrigin
                        >(
                        "%+A")).Invoke(this);
        }

        /// <summary>
        /// The two Point cases seed a with their tag and then mix in the Point hash. Main window:
        /// -1640531527 + h. File panel: -1640531527 + (h + 64 + 0), because 1 &lt;&lt; 6 = 64 and 1
        /// &gt;&gt; 2 = 0. So the same Point hashes 64 apart in the two cases.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int a = 0;
                AkpMainWindow b = this as AkpMainWindow;
                if (b != null)
                {
                    a = 0;
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Point>(comp, b.item)
                        + ((a << 6) + (a >> 2)));
                    return a;
                }

                AkpFilePanel c = this as AkpFilePanel;
                if (c != null)
                {
                    a = 1;
                    a = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Point>(comp, c.item)
                        + ((a << 6) + (a >> 2)));
                    return a;
                }

                // Both Point cases have returned by this point, so for _AkpOther the hash is just
                // its tag, 2.
                return this is _AkpOther
                    ? (2)
                    : this is AkpFilePanel
                    ? (1)
                    : 0;
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Computes the tag of each side first, so values from different cases are unequal before
        /// any Point is read. Only when the tags match does it compare the Points through comp. A
        /// null obj or a non-ListItemOrigin yields false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                ListItemOrigin a = obj as ListItemOrigin;
                if (a != null)
                {
                    int a1 = this is _AkpOther
                        ? (2)
                        : this is AkpFilePanel
                        ? (1)
                        : 0;

                    int b =
                        a is _AkpOther
                            ? (2)
                            : a is AkpFilePanel
                                ? (1)
                                : 0;

                    if (a1 == b)
                    {
                        AkpMainWindow b2 = this as AkpMainWindow;
                        if (b2 != null)
                        {
                            // The cast cannot fail, since equal tags mean obj is the same case as
                            // this.
                            AkpMainWindow c = (AkpMainWindow)a;
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Point>(comp, b2.item, c.item);
                        }

                        AkpFilePanel c2 = this as AkpFilePanel;
                        if (c2 != null)
                        {
                            AkpFilePanel d = (AkpFilePanel)a;
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Point>(comp, c2.item, d.item);
                        }

                        // Both sides are AkpOther, which has no payload, so the tags matching is
                        // enough.
                        return true;
                    }

                    return false;
                }

                return false;
            }

            return !(obj != null);
        }

        /// <summary>
        /// Same case-then-payload logic as the comparer overload, but Points are compared with ER
        /// equality. Under that rule a Point with a NaN coordinate still equals itself.
        /// </summary>
        public bool Equals(ListItemOrigin obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int a = this is _AkpOther
                        ? (2)
                        : this is AkpFilePanel
                        ? (1)
                        : 0;

                    int b =
                        obj is _AkpOther
                            ? (2)
                            : obj is AkpFilePanel
                                ? (1)
                                : 0;

                    if (a == b)
                    {
                        AkpMainWindow b2 = this as AkpMainWindow;
                        if (b2 != null)
                        {
                            AkpMainWindow c = (AkpMainWindow)obj;
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Point>(b2.item, c.item);
                        }

                        AkpFilePanel c2 = this as AkpFilePanel;
                        if (c2 != null)
                        {
                            AkpFilePanel d = (AkpFilePanel)obj;
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Point>(c2.item, d.item);
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }

            return !(obj != null);
        }

        /// <summary>
        /// Returns false for null or foreign types and otherwise delegates to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            ListItemOrigin a = obj as ListItemOrigin;
            if (a != null)
            {
                return Equals(a);
            }

            return false;
        }

        /// <summary>
        /// Main-window case. Its Point is readonly, so the hash of an instance cannot change after
        /// construction. The debugger shows it through MainWindowProxy.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(MainWindowProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class AkpMainWindow : ListItemOrigin
        {
            internal readonly Point item;

            [DebuggerNonUserCode]
            internal AkpMainWindow(Point item)
            {
                this.item = item;
            }

            public Point Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// File-panel case with the same readonly Point layout. Only its tag, 1, separates it from
        /// AkpMainWindow in equality and hashing.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(FilePanelProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class AkpFilePanel : ListItemOrigin
        {
            internal readonly Point item;

            [DebuggerNonUserCode]
            internal AkpFilePanel(Point item)
            {
                this.item = item;
            }

            public Point Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Payload-free case. Callers reach it only through the AkpOther property, since both the
        /// type and its constructor are internal.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(OtherProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _AkpOther : ListItemOrigin
        {
            [DebuggerNonUserCode]
            internal _AkpOther()
            {
            }
        }

        /// <summary>
        /// Debugger view for AkpMainWindow that exposes just the Point, read from the stored
        /// instance.
        /// </summary>
        internal class MainWindowProxy
        {
            internal AkpMainWindow _obj;

            [DebuggerNonUserCode]
            public MainWindowProxy(AkpMainWindow obj)
            {
                _obj = obj;
            }

            public Point Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for AkpFilePanel that exposes just its Point.
        /// </summary>
        internal class FilePanelProxy
        {
            internal AkpFilePanel _obj;

            [DebuggerNonUserCode]
            public FilePanelProxy(AkpFilePanel obj)
            {
                _obj = obj;
            }

            public Point Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for the other case. It exposes no members, because the case carries no
        /// data.
        /// </summary>
        internal class OtherProxy
        {
            internal _AkpOther _obj;

            [DebuggerNonUserCode]
            public OtherProxy(_AkpOther obj)
            {
                _obj = obj;
            }
        }
    }

    [Serializable]
    public sealed partial class AkaEntry : IEquatable<AkaEntry>, IStructuralEquatable
    {
        /// <summary>
        /// Internal fields behind the read-only properties. Code in this assembly can set them,
        /// while other callers can only read them.
        /// </summary>
        internal Tabbles_decl.phTabble tabble;
        internal Tabbles_decl.what_canvas_to_put_tabble_into canvasTarget;
        /// <summary>
        /// Records where the entry came from: a Point in the main window, a Point in the file
        /// panel, or the other case.
        /// </summary>
        internal ListItemOrigin anchor;
        internal Tabbles_decl.initTabbleElementData initData;
        internal bool isCombinable;

        public Tabbles_decl.phTabble Tabble
        {
            [DebuggerNonUserCode]
            get
            {
                return tabble;
            }
        }

        public Tabbles_decl.what_canvas_to_put_tabble_into CanvasTarget
        {
            [DebuggerNonUserCode]
            get
            {
                return canvasTarget;
            }
        }

        /// <summary>
        /// The property name differs from the field: akaPos returns anchor.
        /// </summary>
        public ListItemOrigin akaPos
        {
            [DebuggerNonUserCode]
            get
            {
                return anchor;
            }
        }

        public Tabbles_decl.initTabbleElementData InitData
        {
            [DebuggerNonUserCode]
            get
            {
                return initData;
            }
        }

        /// <summary>
        /// The property name differs from the field: akaIsCombinable returns isCombinable.
        /// </summary>
        public bool akaIsCombinable
        {
            [DebuggerNonUserCode]
            get
            {
                return isCombinable;
            }
        }
    }
}
