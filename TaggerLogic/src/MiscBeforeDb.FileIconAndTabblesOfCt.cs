/*
 * Works out the image to show for a stored file entry, and defines the two-case value tabblesOfCt
 * with its equality, ordering and hashing. AuxIconAsync turns the requested icon size into two
 * pixel sizes, one for thumbnails and one for icons; when it has no explicit size, it uses the
 * global file view mode instead. If thumbnails are off, it returns IconWithFlagFallback straight
 * away. Otherwise it chains icon_of_file_from_thumb through BindThumbComputation into
 * ThumbnailFoundContinuation, which either returns the found bitmap or starts a shell thumbnail
 * handle lookup. ExtensionMatcher and the two constant async booleans are small reusable function
 * objects.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Unit = Microsoft.FSharp.Core.Unit;
using static Tabbles_decl;
using TaggerLibCSharp;


public static partial class 
    MiscBeforeDb
{
    [Serializable]
    internal sealed partial class ThumbnailFoundContinuation : FSharpFunc<thumb_trovato, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        /// <summary>
        /// Runs once the stored-thumbnail lookup has produced a thumb_trovato. A Tt_yes result ends
        /// the chain at once with its bitmap and true. Any other result goes on to a shell
        /// thumbnail request for SourceFile at sizePixelThumb.
        /// </summary>
        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(thumb_trovato tabblesThumb)
        {
            thumb_trovato.Tt_yes found = tabblesThumb as thumb_trovato.Tt_yes;
            if (found != null)
            {
                // A BitmapImage is an ImageSource, so the found bitmap is used as the result image
                // unchanged.
                BitmapImage bitmap = found.item;
                ImageSource image = bitmap;
                Tuple<ImageSource, bool> result = new Tuple<ImageSource, bool>(image, true);
                return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new TupleReturn(result));
            }

            // Delay postpones building the ShellThumbnailHandle computation until the returned
            // async is actually run, so no handle work happens while this continuation is only
            // being assembled.
            FSharpAsync<FSharpOption<IntPtr>> handle = Misc0.tryFinallyDisp<FSharpOption<IntPtr>>(
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<IntPtr>>(new ShellThumbnailHandle(SourceFile, sizePixelThumb)));
            // The selector carries the same SourceFile, loop flag and icon pixel size that this
            // continuation holds, so the next step decides the final image with the same settings.
            FSharpFunc<FSharpOption<IntPtr>, FSharpAsync<Tuple<ImageSource, bool>>> selector =
                new ThumbnailSourceSelector(SourceFile, neverBuildThumbnailToAvoidLoop, sizePixelIcon);
            // OptionalHandleBind feeds the optional handle into the selector, and the whole chain
            // is wrapped as one async that the caller runs.
            return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new OptionalHandleBind(handle, selector));
        }
    }

    /// <summary>
    /// Async body that sequences two steps: when started with an activation context, it runs
    /// computation and passes its thumb_trovato to binder, and the async binder returns is what
    /// completes the context.
    /// </summary>
    [Serializable]
    internal sealed class BindThumbComputation : FSharpFunc<AsyncActivation<Tuple<ImageSource, bool>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<thumb_trovato> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<thumb_trovato, FSharpAsync<Tuple<ImageSource, bool>>> binder;

        [DebuggerNonUserCode]
        internal BindThumbComputation(FSharpAsync<thumb_trovato> computation, FSharpFunc<thumb_trovato, FSharpAsync<Tuple<ImageSource, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ImageSource, bool>> ctxt)
        {
            // Bind runs binder only after computation has produced a value; an exception or
            // cancellation in computation reaches ctxt without calling binder.
            return AsyncPrimitives.Bind<Tuple<ImageSource, bool>, thumb_trovato>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Function from unit to the icon-or-thumbnail async for one file. The file, the size choice
    /// and both flags are captured at construction, so each Invoke uses the same settings.
    /// </summary>
    [Serializable]
    internal sealed class AuxIconAsync : FSharpFunc<Unit, FSharpAsync<Tuple<ImageSource, bool>>>
    {
        public fileInDbFormat FileInDb;
        public MiscBeforeDb.iconSize iconSize;
        public bool userWantsToShowThumbnails;
        public bool neverBuildThumbnailToAvoidLoop;

        [DebuggerNonUserCode]
        internal AuxIconAsync(fileInDbFormat fi, MiscBeforeDb.iconSize iconSize, bool userWantsToShowThumbnails, bool neverBuildThumbnailToAvoidLoop)
        {
            this.FileInDb = fi;
            this.iconSize = iconSize;
            this.userWantsToShowThumbnails = userWantsToShowThumbnails;
            this.neverBuildThumbnailToAvoidLoop = neverBuildThumbnailToAvoidLoop;
        }

        public override FSharpAsync<Tuple<ImageSource, bool>> Invoke(Unit unitVar)
        {
            Misc.getUid();

            c_icon_of_path.IconOrThumbSize size;
            // Tags 1 to 4 pick an explicit size. Any other tag falls to the default branch and
            // uses the current file view mode; for example, tag 0 with view mode tag 3 gives
            // Small.
            switch (this.iconSize.Tag)
            {
                case 1:
                    size = c_icon_of_path.IconOrThumbSize.Jumbo;
                    break;
                case 2:
                    size = c_icon_of_path.IconOrThumbSize.Large;
                    break;
                case 3:
                    size = c_icon_of_path.IconOrThumbSize.Medium;
                    break;
                case 4:
                    size = c_icon_of_path.IconOrThumbSize.Small;
                    break;
                default:
                    // View-mode tags 1 and 2 both give Large, tag 3 gives Small, and every other
                    // tag gives Jumbo. Medium is never chosen here.
                    switch (Misc.gFileViewMode.Tag)
                    {
                        case 1:
                        case 2:
                            size = c_icon_of_path.IconOrThumbSize.Large;
                            break;
                        case 3:
                            size = c_icon_of_path.IconOrThumbSize.Small;
                            break;
                        default:
                            size = c_icon_of_path.IconOrThumbSize.Jumbo;
                            break;
                    }
                    break;
            }

            // Edge length asked for a thumbnail: Jumbo 256, Large 128, Medium 32, and 18 for
            // everything else, which is only Small.
            int sizePixelThumb;
            if (size == c_icon_of_path.IconOrThumbSize.Jumbo)
            {
                sizePixelThumb = 256;
            }
            else if (size == c_icon_of_path.IconOrThumbSize.Large)
            {
                sizePixelThumb = 128;
            }
            else if (size == c_icon_of_path.IconOrThumbSize.Medium)
            {
                sizePixelThumb = 32;
            }
            else
            {
                sizePixelThumb = 18;
            }

            // Icon sizes are smaller than thumbnail sizes except for Small, where both are 18. For
            // example, Large requests a 128 thumbnail but a 48 icon.
            int sizePixelIcon;
            if (size == c_icon_of_path.IconOrThumbSize.Jumbo)
            {
                sizePixelIcon = 87;
            }
            else if (size == c_icon_of_path.IconOrThumbSize.Large)
            {
                sizePixelIcon = 48;
            }
            else if (size == c_icon_of_path.IconOrThumbSize.Medium)
            {
                sizePixelIcon = 24;
            }
            else
            {
                sizePixelIcon = 18;
            }

            // With thumbnails turned off, both the stored-thumbnail lookup and the shell lookup
            // are skipped, and only the icon pixel size matters.
            if (!userWantsToShowThumbnails)
            {
                return MiscBeforeDb.IconWithFlagFallback(FileInDb, sizePixelIcon);
            }

            // The thumbnail pixel size goes to the continuation for the shell request, and the
            // icon pixel size goes on to the selector.
            FSharpAsync<thumb_trovato> thumb = MiscBeforeDb.icon_of_file_from_thumb(FileInDb);
            FSharpFunc<thumb_trovato, FSharpAsync<Tuple<ImageSource, bool>>> continuation =
                new ThumbnailFoundContinuation(FileInDb, neverBuildThumbnailToAvoidLoop, sizePixelThumb, sizePixelIcon);
            // The bind is wrapped with MakeAsync, so nothing in the chain runs until the caller
            // starts the returned async.
            return AsyncPrimitives.MakeAsync<Tuple<ImageSource, bool>>(new BindThumbComputation(thumb, continuation));
        }
    }

    /// <summary>
    /// Two-case value: Tag 0 is TocLeaveAsIs, a case with no data held in one shared instance, and
    /// Tag 1 is TocUseTheseTabbles, which carries a ctInfo. Equality, comparison and hashing look
    /// at the case first and then at the item.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class 
        tabblesOfCt : IEquatable<tabblesOfCt>, System.Collections.IStructuralEquatable, IComparable<tabblesOfCt>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Always returns the same instance, so every TocLeaveAsIs value is reference-equal and
        /// getting one allocates nothing.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static MiscBeforeDb.tabblesOfCt TocLeaveAsIs
        {
            [DebuggerNonUserCode]
            get { return tabblesOfCt._unique_TocLeaveAsIs; }
        }

        /// <summary>
        /// Each call allocates a new case object; two of them are equal when their items are equal,
        /// even though they are different references.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static MiscBeforeDb.tabblesOfCt NewTocUseTheseTabbles(Tabbles_decl.ctInfo item)
        {
            return new tabblesOfCt.TocUseTheseTabbles(item);
        }

        /// <summary>
        /// The constructor is internal, so only types in this assembly, such as the nested case
        /// classes, can derive from tabblesOfCt.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(tabblesOfCt))]
        [DebuggerNonUserCode]
        internal tabblesOfCt()
        {
        }

        /// <summary>
        /// The single TocLeaveAsIs object, created once when the type is initialised.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MiscBeforeDb.tabblesOfCt _unique_TocLeaveAsIs = new tabblesOfCt._TocLeaveAsIs();

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(LeaveAsIsDebugView))]
        internal class _TocLeaveAsIs : 
            tabblesOfCt
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(tabblesOfCt))]
            [DebuggerNonUserCode]
            internal _TocLeaveAsIs()
            {
            }
        }

        /// <summary>
        /// Shown by the debugger in place of a TocLeaveAsIs value, through the DebuggerTypeProxy on
        /// that case.
        /// </summary>
        [SpecialName]
        internal class LeaveAsIsDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal tabblesOfCt._TocLeaveAsIs _obj;

            [DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MiscBeforeDb.tabblesOfCt))]
            [DebuggerNonUserCode]
            public LeaveAsIsDebugView(tabblesOfCt._TocLeaveAsIs obj)
            {
                _obj = obj;
            }
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(UseTheseTabblesDebugView))]
        public class TocUseTheseTabbles : tabblesOfCt
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Tabbles_decl.ctInfo item;

            [DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MiscBeforeDb.tabblesOfCt))]
            [DebuggerNonUserCode]
            internal TocUseTheseTabbles(Tabbles_decl.ctInfo item)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Tabbles_decl.ctInfo Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for TocUseTheseTabbles that shows only the carried ctInfo through Item.
        /// </summary>
        [SpecialName]
        internal class UseTheseTabblesDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal tabblesOfCt.TocUseTheseTabbles _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MiscBeforeDb.tabblesOfCt))]
            public UseTheseTabblesDebugView(tabblesOfCt.TocUseTheseTabbles obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Tabbles_decl.ctInfo Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Tested by runtime type, so it holds for the shared instance and for any other
        /// _TocLeaveAsIs object alike.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsTocLeaveAsIs
        {
            [DebuggerNonUserCode]
            get
            {
                return this is tabblesOfCt._TocLeaveAsIs;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsTocUseTheseTabbles
        {
            [DebuggerNonUserCode]
            get
            {
                return this is tabblesOfCt.TocUseTheseTabbles;
            }
        }

        /// <summary>
        /// Returns 1 only for TocUseTheseTabbles and 0 for everything else, matching the case
        /// numbers in the CompilationMapping attributes.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                if (this is tabblesOfCt.TocUseTheseTabbles)
                {
                    return 1;
                }
                return 0;
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Formats with the F# structured printer; the 0.8 precision limits how deep and how
            // much of the value the debugger display prints.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MiscBeforeDb.tabblesOfCt, string>>(new PrintfFormat<FSharpFunc<MiscBeforeDb.tabblesOfCt, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MiscBeforeDb.tabblesOfCt, string>>(new PrintfFormat<FSharpFunc<MiscBeforeDb.tabblesOfCt, string>, Unit, string, string, MiscBeforeDb.tabblesOfCt>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first, so TocLeaveAsIs sorts before TocUseTheseTabbles (0 minus 1 gives
        /// -1). Two TocUseTheseTabbles values compare their items with the generic comparer, and
        /// two TocLeaveAsIs values compare equal.
        /// </summary>
        public int CompareTo(MiscBeforeDb.tabblesOfCt obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = (!(this is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    int num2 = (!(obj is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is tabblesOfCt.TocUseTheseTabbles)
                        {
                            tabblesOfCt.TocUseTheseTabbles obj2 = (tabblesOfCt.TocUseTheseTabbles)this;
                            tabblesOfCt.TocUseTheseTabbles obj3 = (tabblesOfCt.TocUseTheseTabbles)obj;
                            return obj2.item.CompareTo(obj3.item, LanguagePrimitives.GenericComparer);
                        }
                        return 0;
                    }
                    return num - num2;
                }
                // A non-null value sorts after null.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            // Casts directly, so an argument of another type throws InvalidCastException, while
            // null becomes a null tabblesOfCt and gives 1.
            return this.CompareTo((tabblesOfCt)obj);
        }

        /// <summary>
        /// Same ordering as the typed CompareTo, except that the caller's comparer, not the generic
        /// one, is passed on to compare the items.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            MiscBeforeDb.tabblesOfCt obj2 = (tabblesOfCt)obj;
            if (this != null)
            {
                if ((tabblesOfCt)obj != null)
                {
                    int num = (!(this is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    int num2 = (!(obj2 is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is tabblesOfCt.TocUseTheseTabbles)
                        {
                            tabblesOfCt.TocUseTheseTabbles obj3 = (tabblesOfCt.TocUseTheseTabbles)this;
                            tabblesOfCt.TocUseTheseTabbles obj4 = (tabblesOfCt.TocUseTheseTabbles)obj2;
                            return obj3.item.CompareTo(obj4.item, comp);
                        }
                        return 0;
                    }
                    return num - num2;
                }
                return 1;
            }
            if ((tabblesOfCt)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Hashes the case and the item together. For TocUseTheseTabbles, num is 1, so (1 &lt;&lt;
        /// 6) + (1 &gt;&gt; 2) adds 64 to the item hash plus the fixed offset. TocLeaveAsIs always
        /// hashes to 0.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                tabblesOfCt.TocUseTheseTabbles nonNullValue;
                if (this is tabblesOfCt.TocUseTheseTabbles)
                {
                    nonNullValue = (tabblesOfCt.TocUseTheseTabbles)this;
                    num = 1;
                    return -1640531527 + (nonNullValue.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                }
                tabblesOfCt o = this;
                // Only a TocLeaveAsIs value reaches this line, so the expression yields 0.
                return (!(o is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
            }
            return 0;
        }

        [DebuggerNonUserCode]
        public sealed override int GetHashCode()
        {
            // Uses the generic equality comparer, so the item hash is taken structurally.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// An object that is not a tabblesOfCt is unequal. Within the same case, two TocLeaveAsIs
        /// values are equal, and two TocUseTheseTabbles values compare their items with the
        /// comparer supplied.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                MiscBeforeDb.tabblesOfCt tabblesOfCt = obj as tabblesOfCt;
                if (tabblesOfCt != null)
                {
                    int num = (!(this is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    int num2 = (!(tabblesOfCt is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is tabblesOfCt.TocUseTheseTabbles)
                        {
                            tabblesOfCt.TocUseTheseTabbles obj2 = (tabblesOfCt.TocUseTheseTabbles)this;
                            tabblesOfCt.TocUseTheseTabbles obj3 = (tabblesOfCt.TocUseTheseTabbles)tabblesOfCt;
                            return obj2.item.Equals(obj3.item, comp);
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
        /// Same case check as the comparer form, but the items are compared with their own typed
        /// Equals rather than through a comparer.
        /// </summary>
        public bool Equals(MiscBeforeDb.tabblesOfCt obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = (!(this is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    int num2 = (!(obj is tabblesOfCt.TocUseTheseTabbles)) ? 0 : 1;
                    if (num == num2)
                    {
                        if (this is tabblesOfCt.TocUseTheseTabbles)
                        {
                            tabblesOfCt.TocUseTheseTabbles tocUseTheseTabbles = (tabblesOfCt.TocUseTheseTabbles)this;
                            tabblesOfCt.TocUseTheseTabbles tocUseTheseTabbles2 = (tabblesOfCt.TocUseTheseTabbles)obj;
                            return tocUseTheseTabbles.item.Equals(tocUseTheseTabbles2.item);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        [DebuggerNonUserCode]
        public sealed override bool Equals(object obj)
        {
            // Null or any non-tabblesOfCt object gives false before the typed Equals runs.
            MiscBeforeDb.tabblesOfCt tabblesOfCt = obj as tabblesOfCt;
            if (tabblesOfCt != null)
            {
                return this.Equals(tabblesOfCt);
            }
            return false;
        }
    }

    /// <summary>
    /// Predicate that tests a string against the captured ext with an ordinal, case-sensitive
    /// comparison. For example, ".jpg" matches ".jpg" but not ".JPG", and a null input matches only
    /// a null ext.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionMatcher : FSharpFunc<string, bool>
    {
        public string ext;

        [DebuggerNonUserCode]
        internal ExtensionMatcher(string ext)
        {
            this.ext = ext;
        }

        public override bool Invoke(string es)
        {
            return string.Equals(es, ext);
        }
    }

    /// <summary>
    /// Async body that completes its context at once with true. It holds no state, so the single
    /// AlwaysTrue instance can be shared by every caller.
    /// </summary>
    [Serializable]
    internal sealed class ConstantTrueAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ConstantTrueAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }

        internal static readonly ConstantTrueAsync AlwaysTrue = new ConstantTrueAsync();
    }

    /// <summary>
    /// Counterpart of ConstantTrueAsync that completes at once with false; it holds no state, so
    /// the AlwaysFalse instance is shared.
    /// </summary>
    [Serializable]
    internal sealed class ConstantFalseAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ConstantFalseAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly ConstantFalseAsync AlwaysFalse = new ConstantFalseAsync();
    }
}
