/*
 * Loads the internet icons, then the quick-tag window's shared bitmaps and brushes, into global
 * fields as one chain of F# async steps. WndQuickTagGuard checks that the quick-tag window exists
 * and then starts JumboIconPipeline. That pipeline fetches the jumbo internet icon, then the
 * extra-large one, then a small icon taken from the default browser. Each loader stores its icon
 * and starts the next fetch through a bind continuation, so the steps run strictly in that order.
 * The last step reads named resources from Misc.gWndQuickTag, freezes them and stores them in
 * several global classes, so that window must be set before the chain runs.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class DefaultBrowserIconLoader : FSharpFunc<Unit, FSharpAsync<System.Windows.Media.Imaging.BitmapSource>>
    {
        /// <summary>
        /// The class holds no state, so this one shared instance serves every run;
        /// ExtraLargeIconLoader passes it to Delay so the browser lookup happens only when the
        /// chain reaches it.
        /// </summary>
        internal static readonly Tabbles_logic.DefaultBrowserIconLoader Instance = new Tabbles_logic.DefaultBrowserIconLoader();

        /// <summary>
        /// Picks the small internet icon in one of three ways: a fixed icon when no default browser
        /// is reported, the store-app icon for "launchwinapp" commands, and otherwise the icon read
        /// from the browser path. The first two wrap a ready bitmap in IconResult; the third
        /// returns an async that finishes only when the path lookup does.
        /// </summary>
        public override FSharpAsync<System.Windows.Media.Imaging.BitmapSource> Invoke(Unit unitVar)
        {
            FSharpOption<string> a = TaggerLibCSharp.CDefaultBrowser.getDefaultBrowser();
            System.Windows.Media.Imaging.BitmapSource b;
            // A null FSharpOption is None, so this branch runs when getDefaultBrowser reports no
            // browser.
            if (a == null)
            {
                b = Tabbles_logic.internetIconNoBrowser(null);
                return AsyncPrimitives.MakeAsync<System.Windows.Media.Imaging.BitmapSource>(new Tabbles_logic.IconResult(b));
            }
            FSharpOption<string> c = a;
            // Value cannot throw here, because the None case has already returned above.
            string d = c.Value;
            // The lowercase comparison makes the match case-insensitive. A browser command
            // containing "launchwinapp" gets the dedicated store-app icon, because it has no usable
            // executable path to read an icon from.
            if (d.ToLower().Contains("launchwinapp"))
            {
                b = Tabbles_logic.internetIconStoreAppBrowser(null);
                return AsyncPrimitives.MakeAsync<System.Windows.Media.Imaging.BitmapSource>(new Tabbles_logic.IconResult(b));
            }
            // This looks up the icon of the browser path. OptionIconUnwrapper turns the
            // optional result into a plain BitmapSource, so a failed lookup does not reach the
            // later steps as an option.
            FSharpAsync<FSharpOption<System.Windows.Media.Imaging.BitmapSource>> e = Misc0.iconOfPath(d, true, true, false);
            FSharpFunc<FSharpOption<System.Windows.Media.Imaging.BitmapSource>,FSharpAsync<System.Windows.Media.Imaging.BitmapSource>> f = Tabbles_logic.OptionIconUnwrapper.Instance;
            // OptionIconBindContinuation runs the path lookup and then the unwrapper on its
            // result, so the async returned here finishes only after both.
            return AsyncPrimitives.MakeAsync<System.Windows.Media.Imaging.BitmapSource>(new Tabbles_logic.OptionIconBindContinuation(e, f));
        }
    }

    /// <summary>
    /// Final link of the icon chain: receives the small internet icon, stores it, then fills the
    /// shared brushes and bitmaps from the quick-tag window's resources.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ResourceBitmapLoader : FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Set once by the static constructor; the class has no state, so this one instance is
        /// reused by every run of the chain.
        /// </summary>
        internal static readonly Tabbles_logic.ResourceBitmapLoader Instance;

        /// <summary>
        /// Each FindResource goes through Misc.gWndQuickTag, which WndQuickTagGuard checks before
        /// the chain starts. FindResource throws when a key is missing, and each cast throws when
        /// the resource is not of the cast type, so one bad entry stops the remaining assignments
        /// while earlier ones stay set.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(System.Windows.Media.Imaging.BitmapSource iconInternetSmall)
        {
            Globals.gIconInternetSmall = iconInternetSmall;
            // Every brush and bitmap is frozen before it is stored: a frozen Freezable cannot be
            // changed and can be read from threads other than the one that made it, which matters
            // for values kept in shared globals.
            SolidColorBrush a = new SolidColorBrush(Caching.UiStateHolder.HighlightColor);
            ((Freezable)a).Freeze();
            MiscAfterDb.gScbBgTreeItemMouseOver = a;
            a = new SolidColorBrush(Caching.UiStateHolder.TransparentColor);
            ((Freezable)a).Freeze();
            MiscAfterDb.gScbTransparent = a;
            System.Windows.Media.Imaging.BitmapImage b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_gear");
            ((Freezable)b).Freeze();
            Globals.gBitmapGear = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_cloud");
            ((Freezable)b).Freeze();
            Globals.gBitmapCloud = b;
            // Keys and fields are paired exactly as written here, e.g. "bitmapMergedTabble" goes
            // into gBitmapPeople32 and "bitmapPeople" into gBitmapPeople32alternate; renaming a
            // key means following these pairs.
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapMergedTabble");
            ((Freezable)b).Freeze();
            Globals.gBitmapPeople32 = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapPeople");
            ((Freezable)b).Freeze();
            Globals.gBitmapPeople32alternate = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapAutoTaggingBig");
            ((Freezable)b).Freeze();
            Globals.gBitmapAutoTaggingBig = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapQuickOpenTags");
            ((Freezable)b).Freeze();
            Globals.gBitmapQuickOpenTags = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapGlobalSearch");
            ((Freezable)b).Freeze();
            Globals.gBitmapGlobalSearch = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapPlus16");
            ((Freezable)b).Freeze();
            Globals.gBitmapPlus16 = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapComment16");
            ((Freezable)b).Freeze();
            Globals.gBitmapComment16 = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapAutoCreateTag16");
            ((Freezable)b).Freeze();
            Globals.gBitmapAutoCreateTag16 = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapHandShared");
            ((Freezable)b).Freeze();
            Globals.gBitmapHandSharing = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapMinus16");
            ((Freezable)b).Freeze();
            Globals.gBitmapMinus16 = b;
            System.Windows.Media.Imaging.BitmapImage e;
            // gBitmapTabblesLogo16 holds either the confidential icon or the logo, chosen by
            // gIsConfid, so callers read one field in both cases.
            if (Tabbles_decl.gIsConfid)
            {
                b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapConfidential16");
                ((Freezable)b).Freeze();
                e = b;
            }
            else
            {
                b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmapTabblesLogo16");
                ((Freezable)b).Freeze();
                e = b;
            }
            Globals.gBitmapTabblesLogo16 = e;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_icon_file_generic");
            ((Freezable)b).Freeze();
            Globals.g_generic_file_icon = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("gIconEmail");
            ((Freezable)b).Freeze();
            Globals.gIconEmail = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("gIconContact");
            ((Freezable)b).Freeze();
            Globals.gIconContact = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("tabbles_grey");
            ((Freezable)b).Freeze();
            // The grey bitmap is frozen first, which lets the ImageBrush that holds it be frozen
            // as well.
            ImageBrush c = new ImageBrush(b);
            ((Freezable)c).Freeze();
            Globals.gImageBrushTabblesLogoGrey = c;
            // This key is read as a general Brush rather than a BitmapImage, so any brush type
            // defined under it is accepted.
            System.Windows.Media.Brush d = (System.Windows.Media.Brush)((FrameworkElement)Misc.gWndQuickTag).FindResource("BrushBgDragEnterPanel");
            ((Freezable)d).Freeze();
            mainSplit1.g_lgb_drag_enter = d;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_maximize_maximize");
            ((Freezable)b).Freeze();
            mainSplit2.g_bi_maximize_maximize = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_maximize_restore");
            ((Freezable)b).Freeze();
            mainSplit2.g_bi_maximize_restore = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_combine");
            ((Freezable)b).Freeze();
            mainSplit2.g_bi_combine = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_open_tabble");
            ((Freezable)b).Freeze();
            mainSplit2.g_bi_open_tabble = b;
            b = (System.Windows.Media.Imaging.BitmapImage)((FrameworkElement)Misc.gWndQuickTag).FindResource("bitmap_desktop");
            ((Freezable)b).Freeze();
            mainSplit2.g_bi_desktop = b;
            // Zero completes with unit, which ends the whole icon chain.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        static ResourceBitmapLoader()
        {
            Tabbles_logic.ResourceBitmapLoader.Instance = new Tabbles_logic.ResourceBitmapLoader();
        }
    }

    /// <summary>
    /// Pairs the default-browser icon fetch with ResourceBitmapLoader: the fetched bitmap becomes
    /// the binder's argument.
    /// </summary>
    [Serializable]
    internal sealed class SmallIconBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<System.Windows.Media.Imaging.BitmapSource> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SmallIconBindContinuation(FSharpAsync<System.Windows.Media.Imaging.BitmapSource> computation, FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts computation in the caller's async context, waits for its bitmap, then calls
        /// binder with it and continues with the async the binder returns; if computation fails or
        /// is cancelled, the binder is not called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, System.Windows.Media.Imaging.BitmapSource>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second link of the chain: stores the extra-large icon, then sets up the small-icon fetch
    /// followed by ResourceBitmapLoader.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ExtraLargeIconLoader : FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>>
    {
        internal static readonly Tabbles_logic.ExtraLargeIconLoader Instance;

        public override FSharpAsync<Unit> Invoke(System.Windows.Media.Imaging.BitmapSource iconInternetExtraLarge)
        {
            Globals.gIconInternetExtraLarge = iconInternetExtraLarge;
            // Delay defers DefaultBrowserIconLoader until the bind starts it, so the browser
            // lookup happens after the extra-large icon is stored.
            FSharpAsync<System.Windows.Media.Imaging.BitmapSource> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Media.Imaging.BitmapSource>(Tabbles_logic.DefaultBrowserIconLoader.Instance);
            FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> b = Tabbles_logic.ResourceBitmapLoader.Instance;
            // MakeAsync only wraps the bind step; nothing runs until the enclosing async reaches
            // it.
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.SmallIconBindContinuation(a, b));
        }

        static ExtraLargeIconLoader()
        {
            Tabbles_logic.ExtraLargeIconLoader.Instance = new Tabbles_logic.ExtraLargeIconLoader();
        }
    }

    /// <summary>
    /// Same shape as SmallIconBindContinuation, pairing the extra-large icon fetch with
    /// ExtraLargeIconLoader.
    /// </summary>
    [Serializable]
    internal sealed class ExtraLargeIconBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<System.Windows.Media.Imaging.BitmapSource> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ExtraLargeIconBindContinuation(FSharpAsync<System.Windows.Media.Imaging.BitmapSource> computation, FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, System.Windows.Media.Imaging.BitmapSource>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// First link of the chain: stores the jumbo icon, then sets up the extra-large fetch followed
    /// by ExtraLargeIconLoader.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class JumboIconLoader : FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>>
    {
        internal static readonly Tabbles_logic.JumboIconLoader Instance;

        public override FSharpAsync<Unit> Invoke(System.Windows.Media.Imaging.BitmapSource iconInternetJumbo)
        {
            Globals.gIconInternetJumbo = iconInternetJumbo;
            // The extra-large icon is delayed, so it is fetched only after the jumbo icon has been
            // stored.
            FSharpAsync<System.Windows.Media.Imaging.BitmapSource> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Media.Imaging.BitmapSource>(Tabbles_logic.InternetIconOfSize.ExtraLarge);
            FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> b = Tabbles_logic.ExtraLargeIconLoader.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.ExtraLargeIconBindContinuation(a, b));
        }

        static JumboIconLoader()
        {
            Tabbles_logic.JumboIconLoader.Instance = new Tabbles_logic.JumboIconLoader();
        }
    }

    /// <summary>
    /// Same shape as the other bind continuations, pairing the jumbo icon fetch with
    /// JumboIconLoader.
    /// </summary>
    [Serializable]
    internal sealed class JumboIconBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<System.Windows.Media.Imaging.BitmapSource> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal JumboIconBindContinuation(FSharpAsync<System.Windows.Media.Imaging.BitmapSource> computation, FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, System.Windows.Media.Imaging.BitmapSource>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Starting point of the icon fetches, delayed by WndQuickTagGuard so it runs after the window
    /// check.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class JumboIconPipeline : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly Tabbles_logic.JumboIconPipeline Instance;

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // This step starts a fixed order: the jumbo internet icon is stored first, then the extra-large icon, then the
            // default-browser icon as the small icon. After that, the shared resources are frozen.
            // Each binder runs only after the previous icon is produced.
            FSharpAsync<System.Windows.Media.Imaging.BitmapSource> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Media.Imaging.BitmapSource>(Tabbles_logic.InternetIconOfSize.Jumbo);
            FSharpFunc<System.Windows.Media.Imaging.BitmapSource, FSharpAsync<Unit>> b = Tabbles_logic.JumboIconLoader.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.JumboIconBindContinuation(a, b));
        }

        static JumboIconPipeline()
        {
            Tabbles_logic.JumboIconPipeline.Instance = new Tabbles_logic.JumboIconPipeline();
        }
    }

    /// <summary>
    /// Wraps an already built async so it can serve as the second half of a bind; the unit argument
    /// is ignored.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ComputationProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        internal ComputationProvider(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the same async object on every call; since it was built with Delay, its body
        /// runs anew each time it is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            FSharpAsync<Unit> a = this.computation2;
            return a;
        }
    }

    /// <summary>
    /// Runs computation1, then passes its unit result to part2 and continues with the async part2
    /// returns; here it makes the icon pipeline start only after the guard step.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class SequentialAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequentialAsyncBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Entry point of the whole chain: checks the quick-tag window, then runs the icon pipeline.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class WndQuickTagGuard : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly Tabbles_logic.WndQuickTagGuard Instance;

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> d;
            // F# equality against null checks that the quick-tag window exists;
            // ResourceBitmapLoader later reads every resource from it.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<wnd_add_or_combine_tabbles>(Misc.gWndQuickTag, null))
            {
                // Reports the missing window through fail2; if that call returns, the chain goes
                // on as in the other branch, since both branches give the same Zero.
                Tabbles_decl.fail2<Unit>("gWndQuickTag = null ");
                d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> a = d;
            // Delay means building the pipeline here fetches no icon; it runs only when
            // SequentialAsyncBind reaches part2.
            FSharpAsync<Unit> b = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(Tabbles_logic.JumboIconPipeline.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> c = new Tabbles_logic.ComputationProvider(b);
            return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.SequentialAsyncBind(a, c));
        }

        static WndQuickTagGuard()
        {
            Tabbles_logic.WndQuickTagGuard.Instance = new Tabbles_logic.WndQuickTagGuard();
        }
    }

    /// <summary>
    /// Stores the captured user in Misc.gUid2 when invoked; the constructor only keeps the value,
    /// so the global changes at invoke time, not at construction.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class UserIdSetter : FSharpFunc<Unit, Unit>
    {
        public userData uid;

        internal UserIdSetter(userData uid)
        {
            this.uid = uid;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Misc.gUid2 = FSharpOption<userData>.Some(this.uid);
            // null is how F# represents unit, so returning it completes the call.
            return null;
        }
    }

    /// <summary>
    /// An async primitive that hands the captured int to the continuation right away, with nothing
    /// awaited.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ConstantIntAsync : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int value;

        internal ConstantIntAsync(int value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncActivation<int>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Gets a count from the database through shouldCreateExampleTags, using the user's name and
    /// password, and returns it as an async int. The database call runs when Invoke is called,
    /// before the returned async is started.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    internal sealed class ExampleTagCountProvider : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public userData uid;

        public tabblesEntities dd;

        internal ExampleTagCountProvider(userData uid, tabblesEntities dd)
        {
            this.uid = uid;
            this.dd = dd;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            // Both ref values start without a value; only the second one is used after the call.
            int? a = null;
            int? b = null;
            int c = this.dd.shouldCreateExampleTags(this.uid.udUserName, this.uid.udPassword, ref a, ref b);
            // The result comes from b, not from the call's return value; if the call leaves b
            // without a value, Value throws InvalidOperationException.
            c = b.Value;
            return AsyncPrimitives.MakeAsync<int>(new Tabbles_logic.ConstantIntAsync(c));
        }
    }
}
